/*
 * Starts the site once for every test class in the Site collection and gives the tests helpers
 * that drive it like a browser. The constructor picks two free loopback ports, runs the start
 * script with them, and polls the root until it answers 200, so the site is up before any test
 * runs. Tests get isolated clients from NewClient and post WebForms pages through Submit, which
 * Register and SignIn wrap. AuthCookie reads the sign-in cookie from a response, and NewUserName
 * gives fresh names so tests sharing one site never collide on users.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Runs the site through ./start on free loopback ports for the tests of the "Site" collection,
/// and stops it (nginx and the FastCGI server) when they are done.
/// </summary>
public sealed class Site : IDisposable {
    
    /// <summary>
    /// The bash process running the start script; Dispose signals it and waits for it.
    /// </summary>
    private readonly Process start;
    
    /// <summary>
    /// Base address on the first port, ending in a slash so relative paths such as Login.aspx
    /// resolve under it.
    /// </summary>
    public readonly Uri Root;
    
    public Site() {
        // Binding to port 0 lets the OS pick a free port; both listeners are started before either
        // stops, so the two ports differ.
        var listeners = new[] { new TcpListener(IPAddress.Loopback, 0), new TcpListener(IPAddress.Loopback, 0) };
        foreach (var listener in listeners) {
            listener.Start();
        }
        int[] ports = listeners.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
        foreach (var listener in listeners) {
            listener.Stop();
        }
        var info = new ProcessStartInfo("bash", "start") {
            WorkingDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..")),
            UseShellExecute = false,
        };
        // PORT is the one tests reach through Root; FASTCGI_PORT is the second free port, handed
        // to the script.
        info.EnvironmentVariables["PORT"] = ports[0].ToString();
        info.EnvironmentVariables["FASTCGI_PORT"] = ports[1].ToString();
        start = Process.Start(info);
        Root = new Uri("http://127.0.0.1:" + ports[0] + "/");
        DateTime deadline = DateTime.UtcNow.AddMinutes(3);
        using (var client = new HttpClient()) {
            while (true) {
                try {
                    // .Result blocks because a constructor cannot await; a refused connection
                    // surfaces as AggregateException and is swallowed so polling goes on.
                    if (client.GetAsync(Root).Result.StatusCode == HttpStatusCode.OK) {
                        break;
                    }
                } catch (AggregateException) {
                }
                // Gives up when the script has exited or three minutes have passed, stopping
                // whatever was started before throwing.
                if (start.HasExited || DateTime.UtcNow > deadline) {
                    Dispose();
                    throw new InvalidOperationException("The site did not start.");
                }
                // Polls every half second.
                Thread.Sleep(500);
            }
        }
    }
    
    /// <summary>A browser of its own: its own cookies, redirects not followed.</summary>
    public HttpClient NewClient() {
        // Redirects are not followed so tests can check the 302 and its Location; each client has
        // its own cookie container, so sign-ins never carry over between clients.
        var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() };
        return new HttpClient(handler) { BaseAddress = Root };
    }
    
    /// <summary>
    /// Loads the page's form and posts it back with its hidden fields (view state, event
    /// validation) and the given name/value pairs.
    /// </summary>
    public static async Task<HttpResponseMessage> Submit(HttpClient client, string path, params string[] fields) {
        string page = await client.GetStringAsync(path);
        var form = new List<KeyValuePair<string, string>>();
        // Captures hidden inputs whose name comes before value; values are HTML-decoded here
        // because FormUrlEncodedContent encodes them again for the post.
        foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]* value=\"([^\"]*)\"")) {
            form.Add(new KeyValuePair<string, string>(hidden.Groups[1].Value, WebUtility.HtmlDecode(hidden.Groups[2].Value)));
        }
        // Fields alternate name and value: fields[0] is a name, fields[1] its value, and so on.
        for (int i = 0; i < fields.Length; i += 2) {
            form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
        }
        // Posts to the same path, query included, on the same client, so its cookies go with the
        // post.
        return await client.PostAsync(path, new FormUrlEncodedContent(form));
    }
    
    /// <summary>Posts Register.aspx (with the query, if any) for a new user with the given password.</summary>
    public static Task<HttpResponseMessage> Register(HttpClient client, string query, string user, string password) {
        return Submit(client, "Register.aspx" + query,
            "RegisterUser$ctl02$UserName", user,
            "RegisterUser$ctl02$Password", password,
            "RegisterUser$ctl02$ConfirmPassword", password,
            "RegisterUser$ctl02$Email", NewUserName() + "@example.com",
            "RegisterUser$CustomNavigationTemplateContainerID0$StepNextButtonButton", "Create User");
    }
    
    /// <summary>
    /// Posts Login.aspx, with the query if any, filling user name and password and pressing the Log
    /// In button.
    /// </summary>
    public static Task<HttpResponseMessage> SignIn(HttpClient client, string query, string user, string password) {
        return Submit(client, "Login.aspx" + query,
            "LoginUser$UserName", user, "LoginUser$Password", password, "LoginUser$LoginButton", "Log In");
    }
    
    /// <summary>The forms-authentication cookie the response sets, or null.</summary>
    public static string AuthCookie(HttpResponseMessage response) {
        IEnumerable<string> cookies;
        // Returns the first Set-Cookie value starting with .MONOAUTH=, whole with attributes such
        // as expires, which RegisterTests inspects.
        return response.Headers.TryGetValues("Set-Cookie", out cookies) ? cookies.FirstOrDefault(c => c.StartsWith(".MONOAUTH=")) : null;
    }
    
    public static string NewUserName() {
        // The letter u plus the first 12 hex digits of a GUID, 13 characters in all.
        return "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
    }
    
    public void Dispose() {
        if (!start.HasExited) {
            // Sends SIGTERM through the kill command, then waits up to 30 seconds for the script
            // to exit.
            Process.Start("kill", "-TERM " + start.Id).WaitForExit();
            start.WaitForExit(30000);
        }
    }
}

/// <summary>
/// Binds the name used in each [Collection("Site")] to a single Site instance shared by all those
/// classes.
/// </summary>
[CollectionDefinition("Site")]
public class SiteCollection : ICollectionFixture<Site> {
}
