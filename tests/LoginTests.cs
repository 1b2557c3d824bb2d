/*
 * Checks the login page. Its register link must carry the incoming ReturnUrl still encoded. A
 * right password must redirect to the decoded ReturnUrl and set the authentication cookie. A wrong
 * one must stay on the page with an error and no cookie.
 */
using System.Net;
using System.Threading.Tasks;
using Xunit;

[Collection("Site")]
public class LoginTests {
    
    private readonly Site site;
    
    public LoginTests(Site site) {
        this.site = site;
    }
    
    [Theory]
    [InlineData("Login.aspx?ReturnUrl=%2fa%3fb%3d1%26c%3d2", "Register.aspx?ReturnUrl=%2fa%3fb%3d1%26c%3d2")]
    [InlineData("Login.aspx", "Register.aspx?ReturnUrl=")]
    public async Task RegisterLinkCarriesTheReturnUrl(string page, string link) {
        Assert.Contains("id=\"RegisterHyperLink\" href=\"" + link + "\"", await site.NewClient().GetStringAsync(page));
    }
    
    [Fact]
    public async Task RightPasswordSignsInAndReturnsWrongOneFails() {
        string user = Site.NewUserName();
        await Site.Register(site.NewClient(), "", user, "secret!123");
        
        var signedIn = await Site.SignIn(site.NewClient(), "?ReturnUrl=%2fa%3fb%3d1%26c%3d2", user, "secret!123");
        Assert.Equal(HttpStatusCode.Found, signedIn.StatusCode);
        // The encoded %2fa%3fb%3d1%26c%3d2 comes back decoded as /a?b=1&c=2, with its query
        // intact.
        Assert.Equal("/a?b=1&c=2", signedIn.Headers.Location.OriginalString);
        Assert.NotNull(Site.AuthCookie(signedIn));
        
        var failed = await Site.SignIn(site.NewClient(), "", user, "wrong!123");
        // A failed login answers 200 with the form again instead of redirecting.
        Assert.Equal(HttpStatusCode.OK, failed.StatusCode);
        Assert.Contains("Your login attempt was not successful.", await failed.Content.ReadAsStringAsync());
        Assert.Null(Site.AuthCookie(failed));
    }
}
