/*
 * Collects product rows from a paged online list, pages 1 to 37, into a caller-supplied list. For
 * each page, fillData loads the HTML, finds the list_table table and reads every row after the
 * first. A failed load is logged, and only that page is skipped. The fields keep just the current
 * page and row between calls.
 */
using System;
using System.Collections.Generic;
using HtmlAgilityPack;
using Products;

namespace Scrapper
{
    public interface IMCG_Scrapper
    {
         void scrapData(List<Product>list);

    }
    class MCG_Scrapper: IMCG_Scrapper
    {
          HtmlWeb web;

      HtmlDocument doc;
      HtmlNodeCollection tables;
      HtmlNodeCollection rows;
      HtmlNodeCollection cols;
      Product p;
      public MCG_Scrapper()
      {
          web = new HtmlWeb();
          doc = null;
          tables = null;
          rows = null;
          cols = null;
          p = null;
      }
      private void fillData(List<Product> list, int pageNo)
      {
          try
          {
              doc = web.Load("http://muslimconsumergroup.com/products_list.html?panna=" + pageNo);
          }
          catch (Exception e)
          {
              Console.WriteLine("I am MCG:fill_Data with page No : " + pageNo + "\nException is " + e.Message);
              return;
          }
          // A page without the list_table table, such as an error page, is skipped too.
          tables = doc.DocumentNode.SelectNodes("//table[@id='list_table']");
          if (tables == null)
              return;
          rows = tables[0].SelectNodes(".//tr");
          for (int i = 1; i < rows.Count; i++)
          {
              p = new Product();
              // Unlike a td selection, ChildNodes lists every child node of the row, so the
              // indices 0, 1, 3 and 4 count nodes in document order.
              cols = rows[i].ChildNodes;
              HtmlNode status = cols[0].FirstChild;
              // Status text is read from the title attribute of the first cell's first child and
              // trimmed.
              p.status = status.Attributes["title"].Value.Trim();
              p.name = cols[1].InnerText.Trim();
              p.brand = cols[3].InnerText.Trim();
              p.comment = cols[4].InnerText.Trim();
              p.declaredBy = "Muslims Consumer Group ( Canada )";
              list.Add(p);

          }

      }

      public void scrapData(List<Product> list)
      {
          for (int i = 1; i <= 37; i++)
          {
              fillData(list, i);
          }
      }
    }
}
