/*
 * Checks the site's own configuration in process: Web API routing and formatting through an
 * in-memory HttpServer, and the registered global MVC exception filter against a fake HttpContext
 * standing in for a remote browser.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using hallal.Controllers;
using Xunit;

namespace hallal.Tests
{
    public class SiteTests
    {
        [Fact]
        public async Task ValuesAnswerJsonThroughTheSiteRoutes()
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            // Using HttpServer as the client's handler sends requests straight into the Web API
            // pipeline with no network.
            using (var client = new HttpClient(new HttpServer(config)))
            {
                var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/api/values/get");
                // Asking for XML yet receiving JSON shows the registered configuration answers
                // JSON regardless of the Accept header.
                request.Headers.Accept.ParseAdd("application/xml");
                var response = await client.SendAsync(request);
                Assert.Equal("application/json", response.Content.Headers.ContentType.MediaType);
                Assert.Equal("[\"hi\",\"hello\"]", await response.Content.ReadAsStringAsync());
                // Adding an id yields a different response from the same route.
                Assert.Equal("\"value\"", await client.GetStringAsync("http://localhost/api/values/get?id=5"));
                foreach (var verb in new[] { "post", "put", "delete" })
                {
                    // Each verb name is also the action segment of the URL.
                    request = new HttpRequestMessage(new HttpMethod(verb.ToUpper()), "http://localhost/api/values/" + verb + "?id=1");
                    request.Content = new StringContent("\"x\"", Encoding.UTF8, "application/json");
                    response = await client.SendAsync(request);
                    // Web API 1 answers a void action with 200 and no content.
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    Assert.Null(response.Content);
                }
            }
        }

        [Fact]
        public void ActionExceptionShowsTheErrorViewToARemoteClient()
        {
            var filters = new GlobalFilterCollection();
            // A fresh collection keeps the test off the application's static GlobalFilters, and
            // Single requires exactly one registered filter.
            FilterConfig.RegisterGlobalFilters(filters);
            var routeData = new RouteData();
            routeData.Values["controller"] = "Home";
            routeData.Values["action"] = "runScrapper";
            var context = new ExceptionContext(new ControllerContext(new RemoteClientContext(), routeData, new HomeController()),
                new InvalidOperationException());
            ((IExceptionFilter)filters.Single().Instance).OnException(context);
            // The filter must replace the result with the Error view and set status 500.
            Assert.Equal("Error", Assert.IsType<ViewResult>(context.Result).ViewName);
            Assert.Equal(500, context.HttpContext.Response.StatusCode);
        }

        /// <summary>
        /// A request from another machine: ASP.NET's default custom errors (RemoteOnly) are on.
        /// </summary>
        class RemoteClientContext : HttpContextBase
        {
            /// <summary>
            /// The response writes to TextWriter.Null, so nothing written to the body is kept.
            /// </summary>
            readonly HttpResponseBase response = new HttpResponseWrapper(new HttpResponse(TextWriter.Null));

            /// <summary>
            /// Returning true makes the filter treat the request as one that must see the custom
            /// error view.
            /// </summary>
            public override bool IsCustomErrorEnabled { get { return true; } }

            public override HttpResponseBase Response { get { return response; } }
        }
    }
}
