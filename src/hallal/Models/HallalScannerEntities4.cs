/*
 * Entity Framework context that reads brands, organisations, products and statuses through the
 * connection string named HallalScannerEntities4, mapping the three lookup types by explicit keys.
 */
namespace hallal.Models
{
    using System.Data.Entity;
    
    /// <summary>
    /// Context over the tables of App_Data/schema.sql; the database is made from that file, so no
    /// initialiser runs.
    /// </summary>
    public class HallalScannerEntities4 : DbContext
    {
        static HallalScannerEntities4()
        {
            Database.SetInitializer<HallalScannerEntities4>(null);
        }
    
        public HallalScannerEntities4()
            : base("name=HallalScannerEntities4")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Convention only treats Id or the type name plus Id as a key, so Bid, Did and Sid
            // must be named here or model building fails.
            modelBuilder.Entity<Brand>().HasKey(b => b.Bid);
            modelBuilder.Entity<Organization>().HasKey(o => o.Did);
            modelBuilder.Entity<status>().HasKey(s => s.Sid);
        }
    
        public virtual DbSet<Brand> Brands { get; set; }
        public virtual DbSet<Organization> Organizations { get; set; }
        public virtual DbSet<Product> Products { get; set; }
        public virtual DbSet<status> status { get; set; }
    }
}
