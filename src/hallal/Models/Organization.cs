namespace hallal.Models
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Lookup row for the organisation that declared a product halal.
    /// </summary>
    public class Organization
    {
        public Organization()
        {
            this.Products = new HashSet<Product>();
        }
    
        public int Did { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<Product> Products { get; set; }
    }
}
