/*
 * Checks registration. A new user must be signed in with a session cookie and redirected only to a
 * local ReturnUrl. A taken user name must keep the form with an error and set no cookie.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Xunit;

[Collection("Site")]
public class RegisterTests {
    
    private readonly Site site;
    
    public RegisterTests(Site site) {
        this.site = site;
    }
    
    /// <summary>
    /// Plain and app-relative local paths are kept, with ~/x becoming /x. Protocol-relative //host
    /// and /\host, an absolute URL, or no ReturnUrl at all fall back to the root /.
    /// </summary>
    [Theory]
    [InlineData("/x", "/x")]
    [InlineData("~/x", "/x")]
    [InlineData("//host", "/")]
    [InlineData("/\\host", "/")]
    [InlineData("http://host/", "/")]
    [InlineData(null, "/")]
    public async Task NewUserIsSignedInAndSentToALocalReturnUrlOnly(string returnUrl, string expected) {
        // EscapeDataString encodes the slashes, backslash and colon so the whole value reaches the
        // page as one ReturnUrl parameter.
        string query = returnUrl == null ? "" : "?ReturnUrl=" + Uri.EscapeDataString(returnUrl);
        var response = await Site.Register(site.NewClient(), query, Site.NewUserName(), "secret!123");
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        Assert.Equal(expected, response.Headers.Location.OriginalString);
        string cookie = Site.AuthCookie(response);
        Assert.NotNull(cookie);
        // No expires attribute means a session cookie rather than a persistent one.
        Assert.DoesNotContain("expires", cookie, StringComparison.OrdinalIgnoreCase);
    }
    
    [Fact]
    public async Task TakenUserNameShowsTheErrorAndRedirectsNowhere() {
        string user = Site.NewUserName();
        await Site.Register(site.NewClient(), "", user, "secret!123");
        // A second registration under the same name, even with a ReturnUrl, must not redirect.
        var response = await Site.Register(site.NewClient(), "?ReturnUrl=%2fx", user, "secret!123");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("Please enter a different user name.", await response.Content.ReadAsStringAsync());
        Assert.Null(Site.AuthCookie(response));
    }
}
