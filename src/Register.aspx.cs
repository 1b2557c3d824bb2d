/*
 * Code-behind for the registration page. Page_Load copies the query string's ReturnUrl into the
 * CreateUserWizard's continue URL. When the wizard reports a created user, the page signs that
 * user in with a forms authentication cookie and redirects. It falls back to the site root unless
 * the stored URL passes IsLocalUrl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Runtime.CompilerServices;

public class Account_Register : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    [global::System.Runtime.CompilerServices.AccessedThroughProperty("RegisterUserWizardStep")]
    private global::System.Web.UI.WebControls.CreateUserWizardStep _RegisterUserWizardStep;
    
    [global::System.Runtime.CompilerServices.AccessedThroughProperty("RegisterUser")]
    private global::System.Web.UI.WebControls.CreateUserWizard _RegisterUser;
    
    public Account_Register() {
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
    
    protected virtual global::System.Web.UI.WebControls.CreateUserWizardStep RegisterUserWizardStep {
        get {
            return this._RegisterUserWizardStep;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set {
            this._RegisterUserWizardStep = value;
        }
    }
    
    protected virtual global::System.Web.UI.WebControls.CreateUserWizard RegisterUser {
        get {
            return this._RegisterUser;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set {
            // A new delegate still removes the old handler, because delegates with the same target
            // and method compare equal. Detaching from the old control and attaching to the new
            // one leaves one CreatedUser subscription per assigned control.
            EventHandler createUserWizardCreatedUser = new EventHandler(this.RegisterUser_CreatedUser);
            if ((this._RegisterUser != null)) {
                this._RegisterUser.CreatedUser -= createUserWizardCreatedUser;
            }
            this._RegisterUser = value;
            if ((this._RegisterUser != null)) {
                this._RegisterUser.CreatedUser += createUserWizardCreatedUser;
            }
        }
    }
    
    protected void Page_Load(object sender, EventArgs e) {
        RegisterUser.ContinueDestinationPageUrl = Request.QueryString["ReturnUrl"];
    }
    
    protected void RegisterUser_CreatedUser(object sender, EventArgs e) {
        // Passing false gives a session cookie rather than a persistent one.
        FormsAuthentication.SetAuthCookie(RegisterUser.UserName, false /* createPersistentCookie */);

        string continueUrl = RegisterUser.ContinueDestinationPageUrl;
        // Empty or non-local values fall back to the application root; for example, an absolute
        // "http:" URL fails IsLocalUrl and becomes "~/".
        if (String.IsNullOrEmpty(continueUrl) || !IsLocalUrl(continueUrl)) {
            continueUrl = "~/";
        }
        Response.Redirect(continueUrl);
    }
    
    /// <summary>
    /// Accepts only paths rooted at '/' or '~/' whose next character is not another slash or a
    /// backslash. For example, "/", "/a", "~/" and "~/a" pass, while "//x", "/\x", "~//x", "a/b"
    /// and "" fail.
    /// </summary>
    private static bool IsLocalUrl(string url) {
        if (String.IsNullOrEmpty(url)) {
            return false;
        }
        if (url[0] == '/') {
            return url.Length == 1 || (url[1] != '/' && url[1] != '\\');
        }
        if (url.Length > 1 && url[0] == '~' && url[1] == '/') {
            return url.Length == 2 || (url[2] != '/' && url[2] != '\\');
        }
        return false;
    }
}
