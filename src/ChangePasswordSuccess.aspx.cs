/*
 * Code-behind for the page shown after a password change. It adds no behaviour and only gives
 * typed access to the current profile and the application instance.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class Account_ChangePasswordSuccess : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    public Account_ChangePasswordSuccess() {
    }
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
