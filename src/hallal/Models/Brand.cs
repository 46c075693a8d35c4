namespace hallal.Models
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Lookup row for a brand name; Brand1 holds the text.
    /// </summary>
    public class Brand
    {
        public Brand()
        {
            this.Products = new HashSet<Product>();
        }
    
        public int Bid { get; set; }
        public string Brand1 { get; set; }
    
        public virtual ICollection<Product> Products { get; set; }
    }
}
