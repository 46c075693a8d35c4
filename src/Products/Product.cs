/*
 * Plain record of one scraped product row, filled by both scrapers.
 */
namespace Products
{
    public class Product
    {
        public string barcode;
        public string status;
        public string name;
        public string brand;
        public string comment;
        public string declaredBy;
    }
}
