/*
 * Code-behind for a page that hosts a ChangePassword control. It holds no logic of its own and
 * only exposes that control, the request's profile and the application instance to the page.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Runtime.CompilerServices;

public class Account_ChangePassword : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    [global::System.Runtime.CompilerServices.AccessedThroughProperty("ChangeUserPassword")]
    private global::System.Web.UI.WebControls.ChangePassword _ChangeUserPassword;
    
    public Account_ChangePassword() {
    }
    
    /// <summary>
    /// The context's profile is cast here, so an InvalidCastException is thrown at this point if
    /// the configured profile is not a DefaultProfile.
    /// </summary>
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
    
    protected virtual global::System.Web.UI.WebControls.ChangePassword ChangeUserPassword {
        get {
            return this._ChangeUserPassword;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set {
            this._ChangeUserPassword = value;
        }
    }
}
