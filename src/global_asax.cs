namespace ASP {
    
    /// <summary>
    /// The site's application class. bin/App_global.asax.compiled names it, so ASP.NET creates it
    /// as Context.ApplicationInstance.
    /// </summary>
    public class global_asax : System.Web.HttpApplication {
    }
}
