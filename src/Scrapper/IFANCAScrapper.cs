/*
 * Collects product rows from a paged online catalogue into a caller-supplied list. scrapData
 * requests pages 1 to 221 in order and passes each page number to fillData. fillData loads the
 * page and finds the first tablebg table. It turns each data row into a Product whose status is
 * always halal. A page that fails to load is logged and skipped, so the remaining pages are still
 * read. The HTML fields hold only the current page and row, and each call overwrites them.
 */
using System;
using System.Collections.Generic;
using HtmlAgilityPack;
using Products;



namespace Scrapper
{
    public interface IIFANCA_Scrapper{
        void scrapData(List<Product> list);
    }
    class IFANCA_Scrapper : IIFANCA_Scrapper

    {
        HtmlWeb web;

      HtmlDocument doc;
      HtmlNodeCollection tables;
      HtmlNodeCollection rows;
      HtmlNodeCollection cols;
      Product p;
      public IFANCA_Scrapper()
      {
          web = new HtmlWeb();
          doc = null;
          tables = null;
          rows = null;
          cols = null;
          p = null;
      }
      private void fillData(List<Product>list,int pageNo)
      {
          try
          {
              doc = web.Load("http://www.ifanca.org/product/products/catalog/page:"+pageNo);
          }
          catch(Exception e)
          {
              Console.WriteLine("I am IFANCA:fill_Data with page No : "+ pageNo+"\nException is "+e.Message);
              return;
          }
          // A page without the tablebg table, such as an error page, is skipped too.
          tables = doc.DocumentNode.SelectNodes("//table[@class='tablebg']");
          if (tables == null)
              return;
          rows = tables[0].SelectNodes(".//tr");
          // Row 0 is not read; rows from index 1 on are taken as products.
          for (int i = 1; i<rows.Count; i++ )
          {
              p = new Product();
              cols = rows[i].SelectNodes(".//td");
              p.status = "halal";
              // Name and brand come from the text inside each cell's nested first child. The
              // numeric entities for the trademark sign and the comma are removed before trimming.
              p.name = cols[0].ChildNodes[0].ChildNodes[0].InnerHtml.Replace("&#8482;", "").Trim();
              p.brand = cols[1].ChildNodes[0].ChildNodes[0].InnerHtml.Replace("&#44;", "").Trim();
              p.comment = null;
              p.declaredBy = "Islamic Food And Nutrition Council of America";
              
              list.Add(p);

          }
          
      }

      public void scrapData(List<Product> list)
      {
          for (int i = 1; i <= 221; i++)
          {
              fillData(list,i);
          }
      }
    }
}
