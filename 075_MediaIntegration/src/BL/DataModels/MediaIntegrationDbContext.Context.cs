/*
 * Sets up Entity Framework 6 for this database: a migrations configuration plus a code-first
 * context with one DbSet per table. The static constructor turns off database initialization
 * before any instance exists. Each instance is pointed at the database by the connection string
 * passed to its constructor. OnModelCreating declares the keys and delete rules between the
 * entities, which EF reads once when it first builds the model.
 */
using System.Data.Entity;
using System.Data.Entity.Migrations;

namespace MediaIntegration.BL.DataModels
{
    /// <summary>
    /// Migrations configuration for this context; with automatic migrations off, schema changes are
    /// applied only through explicit migration classes.
    /// </summary>
    internal sealed class Configuration : DbMigrationsConfiguration<MediaIntegrationDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            // EF stores this key with each row in the migrations history table to tell this
            // context's migrations apart; changing it leaves earlier history rows unmatched.
            ContextKey = "MediaIntegration.MediaIntegrationDbContext.3A500114-47D9-49BC-AD4C-17EA72A845A8";
        }
    }


    public class MediaIntegrationDbContext : DbContext
    {
        static MediaIntegrationDbContext()
        {
            // A null initializer means EF never creates, checks or alters the schema, so the
            // database must already exist with matching tables.
            Database.SetInitializer<MediaIntegrationDbContext>(null);
        }

        public MediaIntegrationDbContext(string connection_string)
        {
            // The base parameterless constructor runs first; this line then replaces its
            // connection string before any query opens the connection.
            Database.Connection.ConnectionString = connection_string;
        }

        public virtual DbSet<ApiUser_Schedules> ApiUser_Schedules { get; set; }
        public virtual DbSet<ApiUser_AttribVals> ApiUser_AttribVals { get; set; }
        public virtual DbSet<ApiUserHooks> ApiUserHooks { get; set; }
        public virtual DbSet<ApiUsers> ApiUsers { get; set; }
        public virtual DbSet<mp_covenantees> mp_covenantees { get; set; }
        public virtual DbSet<mp_tariff_scales> mp_tariff_scales { get; set; }
        public virtual DbSet<NETWORKS> NETWORKS { get; set; }
        public virtual DbSet<SCHEDULES> SCHEDULES { get; set; }
        public virtual DbSet<USERS> USERS { get; set; }
        public virtual DbSet<ATTRIB_VALS> ATTRIB_VALS { get; set; }
        public virtual DbSet<GRIDS> GRIDS { get; set; }
        public virtual DbSet<GRID_BLOCKS> GRID_BLOCKS { get; set; }
        public virtual DbSet<GRID_CLOCKS> GRID_CLOCKS { get; set; }
        public virtual DbSet<GRID_CLOCK_POS> GRID_CLOCK_POS { get; set; }
        public virtual DbSet<GRID_DAYS> GRID_DAYS { get; set; }
        public virtual DbSet<PLAY_BLOCKS> PLAY_BLOCKS { get; set; }

        protected override void OnModelCreating(DbModelBuilder model_builder)
        {
            model_builder.Entity<ApiUsers>()
                .Property(e => e.name);

            // Required one-to-many: every ApiUser_Schedules row must carry an apiUserId, and by EF
            // convention deleting an ApiUsers row cascades to these rows.
            model_builder.Entity<ApiUsers>()
                .HasMany(e => e.ApiUser_Schedules)
                .WithRequired(e => e.ApiUsers)
                .HasForeignKey(e => e.apiUserId);

            model_builder.Entity<ApiUsers>()
                .HasMany(e => e.ApiUsers_PlayBlocks)
                .WithRequired(e => e.ApiUsers)
                .HasForeignKey(e => e.api_user_id);

            model_builder.Entity<ApiUsers>()
                .HasMany(e => e.ApiUserHooks)
                .WithRequired(e => e.ApiUsers)
                .HasForeignKey(e => e.apiUserId);

            // Optional reference with no inverse navigation declared, so a covenantee has no
            // collection of API users.
            model_builder.Entity<ApiUsers>()
                .HasOptional(e => e.covenantee);

            // Optional side: network_id is nullable, so a tariff scale may exist with no network,
            // and deleting a network does not cascade to it.
            model_builder.Entity<NETWORKS>()
                .HasMany(e => e.mp_tariff_scales)
                .WithOptional(e => e.NETWORKS)
                .HasForeignKey(e => e.network_id);

            model_builder.Entity<NETWORKS>()
                .HasMany(e => e.SCHEDULES)
                .WithOptional(e => e.NETWORKS)
                .HasForeignKey(e => e.network_id);

            // ApiUsers point to an ATTRIB_VALS row through the optional phCategoryId; cascade is
            // off, so deleting that row never deletes the API users that refer to it.
            model_builder.Entity<ATTRIB_VALS>()
                .HasMany(e => e.ApiUsers)
                .WithOptional(e => e.ATTRIB_VALS)
                .HasForeignKey(e => e.phCategoryId)
                .WillCascadeOnDelete(false);

            // ApiUser_AttribVals is an explicit link entity: each row needs both an API user and
            // an attribute value, giving a many-to-many between them.
            model_builder.Entity<ApiUser_AttribVals>()
                .HasRequired(e => e.apiUser)
                .WithMany(e => e.ApiUser_AttribVals)
                .HasForeignKey(e => e.apiUserId);

            model_builder.Entity<ApiUser_AttribVals>()
                .HasRequired(e => e.attribVals)
                .WithMany(e => e.ApiUser_AttribVals)
                .HasForeignKey(e => e.attribValsId);

            // ApiUser_Schedules rows need a schedule as well as an API user and a tariff scale, so
            // each row ties all three together.
            model_builder.Entity<SCHEDULES>()
                .HasMany(e => e.ApiUser_Schedules)
                .WithRequired(e => e.SCHEDULES)
                .HasForeignKey(e => e.scheduleId);

            model_builder.Entity<mp_tariff_scales>()
                .HasMany(e => e.ApiUser_Schedules)
                .WithRequired(e => e.mp_tariff_scales)
                .HasForeignKey(e => e.tariffScaleId);

            // Each covenantee needs a user, but cascade is off, so deleting a user does not delete
            // its covenantees.
            model_builder.Entity<USERS>()
                .HasMany(e => e.mp_covenantees)
                .WithRequired(e => e.USERS)
                .HasForeignKey(e => e.users_id)
                .WillCascadeOnDelete(false);
        }
    }
}
