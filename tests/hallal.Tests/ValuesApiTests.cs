using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Xunit;

namespace hallal.Tests
{
    public class ValuesApiTests
    {
        [Fact]
        public void ValuesAnswerJsonThroughTheSiteRoutes()
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            using (var client = new HttpClient(new HttpServer(config)))
            {
                var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/api/values/get");
                request.Headers.Accept.ParseAdd("application/xml");
                var response = client.SendAsync(request).Result;
                Assert.Equal("application/json", response.Content.Headers.ContentType.MediaType);
                Assert.Equal("[\"hi\",\"hello\"]", response.Content.ReadAsStringAsync().Result);
                Assert.Equal("\"value\"", client.GetStringAsync("http://localhost/api/values/get?id=5").Result);
                foreach (var verb in new[] { "post", "put", "delete" })
                {
                    request = new HttpRequestMessage(new HttpMethod(verb.ToUpper()), "http://localhost/api/values/" + verb + "?id=1");
                    request.Content = new StringContent("\"x\"", Encoding.UTF8, "application/json");
                    response = client.SendAsync(request).Result;
                    // Web API 1 answers a void action with 200 and no content.
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    Assert.Null(response.Content);
                }
            }
        }
    }
}
