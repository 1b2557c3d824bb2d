/*
 * Checks that the password-change success page answers 200 with its message without any sign-in,
 * and that the site root links to Login.aspx.
 */
using System.Net;
using System.Threading.Tasks;
using Xunit;

[Collection("Site")]
public class PageTests {
    
    private readonly Site site;
    
    public PageTests(Site site) {
        this.site = site;
    }
    
    [Fact]
    public async Task SuccessAndDefaultPagesAnswer() {
        var client = site.NewClient();
        var success = await client.GetAsync("ChangePasswordSuccess.aspx");
        Assert.Equal(HttpStatusCode.OK, success.StatusCode);
        Assert.Contains("Your password has been changed", await success.Content.ReadAsStringAsync());
        Assert.Contains("href=\"Login.aspx\"", await client.GetStringAsync("/"));
    }
}
