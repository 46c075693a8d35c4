/*
 * Web API controller whose actions return fixed values. Get gives two fixed strings, Get with an
 * id returns value, and Post, Put and Delete do nothing. It holds one HallalScannerEntities4
 * context per controller instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Mvc;
using System.Data;
using System.Data.Entity;
using hallal.Models;

namespace hallal.Controllers
{
    public class ValuesController : ApiController
    {
        private HallalScannerEntities4 db = new HallalScannerEntities4();

        void search(string name){
            var products =db.Products.Where(c=>c.Name==name);

        }
        public IEnumerable<string> Get()
        {

            return new string[] { "hi", "hello" };

        }

        public string Get(int id)
        {
            return "value";
        }

        public void Post([FromBody]string value)
        {
        }

        public void Put(int id, [FromBody]string value)
        {
        }

        public void Delete(int id)
        {
        }
    }
}
