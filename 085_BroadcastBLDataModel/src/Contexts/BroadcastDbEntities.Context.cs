namespace BroadcastBL.DataModel.Contexts
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.SqlServer;

    public partial class BroadcastDbEntities : DbContext
    {
        /// <summary>
        /// Uses the named connection from configuration; the factory uses the other constructor.
        /// </summary>
        public BroadcastDbEntities()
            : base("name=BroadcastDbEntities")
        {
            this.Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// The model comes from an EDMX mapping, so code-first model building is refused.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public BroadcastDbEntities(string conn_str)
            : base(conn_str)
        {
            // Must run before the context is first used so the SQL Server provider is loaded.
            FixEfProviderServicesProblem();

            // Related entities load only when explicitly included.
            this.Configuration.LazyLoadingEnabled = false;
            // Change tracking is not automatic: modified entities must be marked or DetectChanges
            // called before SaveChanges.
            this.Configuration.AutoDetectChangesEnabled = false;
        }

        //The Entity Framework provider type 'System.Data.Entity.SqlServer.SqlProviderServices' for the 'System.Data.SqlClient' ADO.NET provider could not be loaded. 
        //Make sure the provider assembly is available to the running application. 
        //See http://go.microsoft.com/fwlink/?LinkId=260882 for more information.
        private void FixEfProviderServicesProblem()
        {
            //The bug is caused when SqlProviderServices is never touched.
            //Let's touch it!
            var dummy = SqlProviderServices.Instance;
        }

        public virtual DbSet<BROADCAST_TEMPLATES> BROADCAST_TEMPLATES { get; set; }
        public virtual DbSet<BROADCASTS> BROADCASTS { get; set; }
        public virtual DbSet<GRID_BLOCKS> GRID_BLOCKS { get; set; }
        public virtual DbSet<GRID_CLOCK_POS> GRID_CLOCK_POS { get; set; }
        public virtual DbSet<GRID_CLOCKS> GRID_CLOCKS { get; set; }
        public virtual DbSet<GRID_DAYS> GRID_DAYS { get; set; }
        public virtual DbSet<GRIDS> GRIDS { get; set; }
        public virtual DbSet<NETWORKS> NETWORKS { get; set; }
        public virtual DbSet<PLAY_BLOCKS> PLAY_BLOCKS { get; set; }
        public virtual DbSet<BROADCAST_SIGNED_DAYS> BROADCAST_SIGNED_DAYS { get; set; }
        public virtual DbSet<BROADCAST_RELEASES> BROADCAST_RELEASES { get; set; }
    }
}
