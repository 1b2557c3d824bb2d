/*
 * Code-behind for the login page. The constructor hooks up Page_Load, and on each load the page
 * points the registration link at the register page. The link carries along the ReturnUrl this
 * page received, so a user who registers can return to where they started.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Runtime.CompilerServices;

public class Account_Login : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    [global::System.Runtime.CompilerServices.AccessedThroughProperty("RegisterHyperLink")]
    private global::System.Web.UI.WebControls.HyperLink _RegisterHyperLink;
    
    [global::System.Runtime.CompilerServices.AccessedThroughProperty("LoginUser")]
    private global::System.Web.UI.WebControls.Login _LoginUser;
    
    public Account_Login() {
        this.Load += new EventHandler(this.Page_Load);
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
    
    protected virtual global::System.Web.UI.WebControls.HyperLink RegisterHyperLink {
        get {
            return this._RegisterHyperLink;
        }
        // Synchronized makes the setter lock on this page instance while it assigns the control.
        [MethodImpl(MethodImplOptions.Synchronized)]
        set {
            this._RegisterHyperLink = value;
        }
    }
    
    protected virtual global::System.Web.UI.WebControls.Login LoginUser {
        get {
            return this._LoginUser;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set {
            this._LoginUser = value;
        }
    }
    
    protected void Page_Load(object sender, EventArgs e) {
        // Example: a ReturnUrl of "/Orders/List.aspx" becomes
        // "Register.aspx?ReturnUrl=%2fOrders%2fList.aspx", and the encoding stops any '&' or '?'
        // in it from splitting the link's own query string. When ReturnUrl is absent, UrlEncode
        // gets null and the link ends in an empty "ReturnUrl=".
        RegisterHyperLink.NavigateUrl = "Register.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.QueryString["ReturnUrl"]);
    }
}
