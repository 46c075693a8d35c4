/*
 * Turns scraped products into database rows. runScrapper fills one in-memory list from the IFANCA
 * and MCG scrapers. For each product, it resolves the brand, organisation and status names to ids
 * through three get-or-create helpers, then inserts a hallal.Models.Product. Each helper opens its
 * own HallalScannerEntities4 context, separate from the one runScrapper uses for inserts. Index
 * only returns the default view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.Entity;
using hallal;
using Products;
using hallal.Models;

namespace hallal.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Looks the brand up by its exact name and returns the first match's Bid. When none
        /// exists, it inserts one, saves, and queries again so the key generated by the store is
        /// read back.
        /// </summary>
        private int getBrandId(string brand)
        {
            using (HallalScannerEntities4 db = new HallalScannerEntities4())
            {
                List<Brand> brands = db.Brands.Where(b => b.Brand1 == brand).ToList();
                if (brands.Count == 0)
                {
                    Brand newBrand = new Brand();
                    newBrand.Brand1 = brand;
                    db.Brands.Add(newBrand);
                    db.SaveChanges();
                    brands = db.Brands.Where(b => b.Brand1 == brand).ToList();
                    return brands[0].Bid;
                }
                return brands[0].Bid;
            }
            
        }

        /// <summary>
        /// Same get-or-create lookup as getBrandId, keyed on the organisation Name and returning
        /// Did.
        /// </summary>
        private int getDid(string declaredBy)
        {
            using (HallalScannerEntities4 db = new HallalScannerEntities4())
            {
                List<Organization> orgs = db.Organizations.Where(o => o.Name == declaredBy).ToList();
                if (orgs.Count == 0)
                {
                    Organization newOrganization = new Organization();
                    newOrganization.Name = declaredBy;
                    db.Organizations.Add(newOrganization);
                    db.SaveChanges();
                    orgs = db.Organizations.Where(o => o.Name == declaredBy).ToList();
                    return orgs[0].Did;
                }
                return orgs[0].Did;
            }
            
        }
        /// <summary>
        /// Same get-or-create lookup for status text, returning Sid. For example, the first IFANCA
        /// row inserts the status halal, and later rows reuse its Sid.
        /// </summary>
        private int getSid(string status)
        {
            using (HallalScannerEntities4 db = new HallalScannerEntities4())
            {
                List<status> statuses = db.status.Where(s => s.status1 == status).ToList();
                if (statuses.Count == 0)
                {
                    status newStatus = new status();
                    newStatus.status1 = status;
                    db.status.Add(newStatus);
                    db.SaveChanges();
                    statuses = db.status.Where(s => s.status1 == status).ToList();
                    return statuses[0].Sid;
                }
                return statuses[0].Sid;
            }
            
        }

        /// <summary>
        /// Scrapes every IFANCA and MCG page into memory first, then stores each product, resolving
        /// brand, organisation and status ids per row.
        /// </summary>
        public void runScrapper()
        {
            List<Products.Product> productList = new List<Products.Product>();
            Scrapper.IIFANCA_Scrapper ifanca = new Scrapper.IFANCA_Scrapper();
            ifanca.scrapData(productList);
            Scrapper.IMCG_Scrapper mcg = new Scrapper.MCG_Scrapper();
            mcg.scrapData(productList);
            hallal.Models.Product storedProduct = null;
            using (HallalScannerEntities4 db = new HallalScannerEntities4())
            {

                foreach (Products.Product product in productList)
                {
                    storedProduct = new hallal.Models.Product();
                    storedProduct.Name = product.name;
                    storedProduct.Comment = product.comment;
                    // Each id lookup runs in its own context and saves any new row before the
                    // product is added here.
                    storedProduct.Bid = this.getBrandId(product.brand);
                    storedProduct.Did = this.getDid(product.declaredBy);
                    storedProduct.Sid = this.getSid(product.status);
                    db.Products.Add(storedProduct);
                    // Saving once per product means rows already written stay stored if a later
                    // row throws.
                    db.SaveChanges();
                }

                db.SaveChanges();
            }

        }
        public ActionResult Index()
        {
            return View();
        }

       }
    }
