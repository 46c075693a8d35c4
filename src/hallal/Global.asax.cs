/*
 * At application start, registers Web API routes and global MVC filters, then maps the default MVC
 * route.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace hallal
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            // A bare "/" resolves to Home/Index, and the id segment may be left out.
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
