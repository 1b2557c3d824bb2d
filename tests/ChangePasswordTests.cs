/*
 * Exercises the password change page end to end against the shared running site. An anonymous
 * request must be redirected to the login page, and a signed-in user's password must change only
 * when the right current password is given. Each test registers a fresh user on the client it then
 * uses, so that client's cookie is what lets the change form be posted. Success is checked by
 * signing in again on separate clients.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

[Collection("Site")]
public class ChangePasswordTests {
    
    private readonly Site site;
    
    public ChangePasswordTests(Site site) {
        this.site = site;
    }
    
    /// <summary>
    /// Fills the current, new and confirm fields, with new and confirm always equal, and presses
    /// the change button through Site.Submit, which loads the page first so its hidden fields go
    /// back with the post.
    /// </summary>
    private static Task<HttpResponseMessage> Change(HttpClient client, string current, string changed) {
        return Site.Submit(client, "ChangePassword.aspx",
            "ChangeUserPassword$ChangePasswordContainerID$CurrentPassword", current,
            "ChangeUserPassword$ChangePasswordContainerID$NewPassword", changed,
            "ChangeUserPassword$ChangePasswordContainerID$ConfirmNewPassword", changed,
            "ChangeUserPassword$ChangePasswordContainerID$ChangePasswordPushButton", "Change Password");
    }
    
    /// <summary>
    /// Signs in on a brand new client so the caller's cookies play no part; true only when the
    /// login response sets the authentication cookie.
    /// </summary>
    private async Task<bool> SignsIn(string user, string password) {
        return Site.AuthCookie(await Site.SignIn(site.NewClient(), "", user, password)) != null;
    }
    
    [Fact]
    public async Task AnonymousUserIsSentToLogin() {
        var response = await site.NewClient().GetAsync("ChangePassword.aspx");
        // Without a sign-in the page answers 302 rather than the form.
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        // The pattern is anchored at the end, so ReturnUrl must point back to this page.
        Assert.Matches("Login\\.aspx\\?ReturnUrl=.*ChangePassword\\.aspx$", response.Headers.Location.OriginalString);
    }
    
    [Fact]
    public async Task OnlyTheRightCurrentPasswordChangesIt() {
        var client = site.NewClient();
        string user = Site.NewUserName();
        // Registering on this same client leaves its authentication cookie in the client's
        // container, so the Change calls below are posted as this user.
        await Site.Register(client, "", user, "secret!123");
        
        var refused = await Change(client, "wrong!123", "changed!456");
        Assert.Contains("Password incorrect or New Password invalid.", await refused.Content.ReadAsStringAsync());
        // The refused attempt must leave the old password working.
        Assert.True(await SignsIn(user, "secret!123"));
        
        var changed = await Change(client, "secret!123", "changed!456");
        Assert.Contains("Your password has been changed!", await changed.Content.ReadAsStringAsync());
        Assert.True(await SignsIn(user, "changed!456"));
        // After the change the old password must stop working, not only the new one start.
        Assert.False(await SignsIn(user, "secret!123"));
    }
}
