/*
 * Registers the Web API route, which maps api/{controller}/{action} URLs, and removes
 * application/xml from the XML formatter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace hallal
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}",
                defaults: new { id = RouteParameter.Optional }
            );

            // With that media type removed, requests accepting application/xml can no longer
            // select the XML formatter, so the JSON formatter answers them.
            var appXmlType = config.Formatters.XmlFormatter.SupportedMediaTypes.FirstOrDefault(t => t.MediaType == "application/xml");
            config.Formatters.XmlFormatter.SupportedMediaTypes.Remove(appXmlType);
        }
    }
}
