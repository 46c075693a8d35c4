/*
 * Entity for a stored product row, with nullable Sid, Bid and Did keys pointing to status, Brand
 * and Organization.
 */
namespace hallal.Models
{
    using System;
    
    public class Product
    {
        public int Id { get; set; }
        public string Barcode { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public Nullable<int> Sid { get; set; }
        public Nullable<int> Bid { get; set; }
        public Nullable<int> Did { get; set; }
    
        /// <summary>
        /// Virtual navigation properties let Entity Framework proxies lazy-load the related row.
        /// </summary>
        public virtual Brand Brand { get; set; }
        public virtual Organization Organization { get; set; }
        public virtual status status { get; set; }
    }
}
