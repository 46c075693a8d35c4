/*
 * Entity for one status name, keyed by Sid, listing the products that use it.
 */
namespace hallal.Models
{
    using System.Collections.Generic;
    
    public class status
    {
        public status()
        {
            // Starts as an empty set, so Products is not null on new instances.
            this.Products = new HashSet<Product>();
        }
    
        public int Sid { get; set; }
        public string status1 { get; set; }
    
        public virtual ICollection<Product> Products { get; set; }
    }
}
