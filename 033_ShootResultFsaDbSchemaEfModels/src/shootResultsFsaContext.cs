/*
 * Maps a relational database, whose collation and column types follow SQL Server, onto Entity
 * Framework Core entities. It sets the key, length, Unicode, precision, index and foreign-key
 * settings that naming conventions alone would not produce. Each DbSet exposes one table.
 * OnModelCreating shapes all of them when EF Core first builds the model, not on each query. Most
 * tables hang off tb_Event through a required EventID of up to 20 characters, and tb_Result fans
 * out into series, shots, subtotals and one-to-one shot side tables. Relationships set to
 * ClientSetNull never cascade in the database, so dependents must be removed or reassigned before
 * their principal is deleted.
 */
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    /// <summary>
    /// A DbContext instance tracks the entities it loads for one unit of work. Like any DbContext,
    /// it must not be used from several threads at once; give each request or operation its own
    /// instance.
    /// </summary>
    public class shootResultsFsaContext : DbContext
    {
        /// <summary>
        /// Builds a context with no options. This class does not override OnConfiguring, so a
        /// context made this way has no provider or connection unless a derived class supplies
        /// them.
        /// </summary>
        public shootResultsFsaContext()
        {
        }

        /// <summary>
        /// The options are typed to this context, so a registration such as
        /// AddDbContext&lt;shootResultsFsaContext&gt; can supply the provider and connection
        /// string. They are handed to DbContext unchanged.
        /// </summary>
        public shootResultsFsaContext(DbContextOptions<shootResultsFsaContext> options)
            : base(options)
        {
        }

        /// <summary>
        /// By EF Core convention each table takes its name from its DbSet property, so renaming one
        /// of these properties renames the mapped table unless ToTable is added. The properties are
        /// virtual so a derived class or a mocking library can replace them.
        /// </summary>
        public virtual DbSet<tb_AgeCategory> tb_AgeCategory { get; set; }
        public virtual DbSet<tb_AgeCategory_Disziplin> tb_AgeCategory_Disziplin { get; set; }
        public virtual DbSet<tb_Ammo> tb_Ammo { get; set; }
        public virtual DbSet<tb_AmmoAccounting> tb_AmmoAccounting { get; set; }
        public virtual DbSet<tb_Barcode> tb_Barcode { get; set; }
        public virtual DbSet<tb_Barcode2Send> tb_Barcode2Send { get; set; }
        public virtual DbSet<tb_Competition> tb_Competition { get; set; }
        public virtual DbSet<tb_CompetitionBravorio> tb_CompetitionBravorio { get; set; }
        public virtual DbSet<tb_CompetitionTyp> tb_CompetitionTyp { get; set; }
        public virtual DbSet<tb_Configuration> tb_Configuration { get; set; }
        public virtual DbSet<tb_ControlUnitTyp> tb_ControlUnitTyp { get; set; }
        public virtual DbSet<tb_Disziplin> tb_Disziplin { get; set; }
        public virtual DbSet<tb_Event> tb_Event { get; set; }
        public virtual DbSet<tb_EventAmmo> tb_EventAmmo { get; set; }
        public virtual DbSet<tb_Geschlecht> tb_Geschlecht { get; set; }
        public virtual DbSet<tb_Lokalisierung> tb_Lokalisierung { get; set; }
        public virtual DbSet<tb_LokalisierungGlobal> tb_LokalisierungGlobal { get; set; }
        /// <summary>
        /// tb_NumGenShooterFsa has no configuration block in OnModelCreating, so its key, column
        /// types and lengths come from conventions alone: unconfigured strings map to nvarchar(max)
        /// and may hold null.
        /// </summary>
        public virtual DbSet<tb_NumGenShooterFsa> tb_NumGenShooterFsa { get; set; }
        public virtual DbSet<tb_PrintQueue> tb_PrintQueue { get; set; }
        public virtual DbSet<tb_Result> tb_Result { get; set; }
        public virtual DbSet<tb_SatDeletionLog> tb_SatDeletionLog { get; set; }
        public virtual DbSet<tb_SatDeletionLogEntry> tb_SatDeletionLogEntry { get; set; }
        public virtual DbSet<tb_SatUploadLog> tb_SatUploadLog { get; set; }
        public virtual DbSet<tb_Serie> tb_Serie { get; set; }
        public virtual DbSet<tb_Shooter> tb_Shooter { get; set; }
        public virtual DbSet<tb_ShooterQuery> tb_ShooterQuery { get; set; }
        public virtual DbSet<tb_ShooterQueryPtcp> tb_ShooterQueryPtcp { get; set; }
        public virtual DbSet<tb_Shooter_Disziplin> tb_Shooter_Disziplin { get; set; }
        /// <summary>
        /// tb_Shooter_DisziplinDelete is configured with the same column lengths as
        /// tb_Shooter_Disziplin, so values copied from one table to the other fit without
        /// truncation.
        /// </summary>
        public virtual DbSet<tb_Shooter_DisziplinDelete> tb_Shooter_DisziplinDelete { get; set; }
        public virtual DbSet<tb_ShootingRange> tb_ShootingRange { get; set; }
        public virtual DbSet<tb_Shot> tb_Shot { get; set; }
        public virtual DbSet<tb_ShotBravorio> tb_ShotBravorio { get; set; }
        public virtual DbSet<tb_ShotTablet> tb_ShotTablet { get; set; }
        public virtual DbSet<tb_Sportgeraet> tb_Sportgeraet { get; set; }
        public virtual DbSet<tb_Sprache> tb_Sprache { get; set; }
        public virtual DbSet<tb_Stellung> tb_Stellung { get; set; }
        public virtual DbSet<tb_SubTotal> tb_SubTotal { get; set; }
        public virtual DbSet<tb_SubTotalDefinition> tb_SubTotalDefinition { get; set; }
        public virtual DbSet<tb_TargetInitCommand> tb_TargetInitCommand { get; set; }
        public virtual DbSet<tb_TargetInitCommandLog> tb_TargetInitCommandLog { get; set; }
        public virtual DbSet<tb_TargetInitCommandTyp> tb_TargetInitCommandTyp { get; set; }
        public virtual DbSet<tb_TargetStatus> tb_TargetStatus { get; set; }
        public virtual DbSet<tb_TargetTyp> tb_TargetTyp { get; set; }
        public virtual DbSet<tb_Verein> tb_Verein { get; set; }
        public virtual DbSet<tb_VereinFsaZuweisung> tb_VereinFsaZuweisung { get; set; }
        public virtual DbSet<tb_Version> tb_Version { get; set; }
        public virtual DbSet<tb_Wertung> tb_Wertung { get; set; }
        public virtual DbSet<tb_WertungScoretyp> tb_WertungScoretyp { get; set; }
        public virtual DbSet<tb_ZipCodes> tb_ZipCodes { get; set; }

        /// <summary>
        /// Each Entity&lt;T&gt; block below only adds to what conventions infer from the entity
        /// classes. A property not mentioned keeps its conventional mapping: a property named ID
        /// becomes the key, and an int key becomes an identity column. Because #nullable is
        /// disabled, any string not marked IsRequired maps to a nullable column.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Sets the database default collation, which applies when EF Core creates the
            // database. Latin1_General_CI_AS compares text case-insensitively, so the database
            // treats key "AB" and "ab" as equal. The EF change tracker compares string keys
            // case-sensitively, so tracking both as separate new entities ends in a primary-key
            // violation at SaveChanges. In varchar columns this collation also limits stored
            // characters to its Latin1 code page.
            modelBuilder.HasAnnotation("Relational:Collation", "Latin1_General_CI_AS");

            // The ID property becomes the key by convention. Its length of 5 has to match every
            // AgeCategoryID column below (tb_AgeCategory_Disziplin, tb_Shooter_Disziplin and
            // tb_Shooter_DisziplinDelete), so change them together.
            modelBuilder.Entity<tb_AgeCategory>(entity =>
            {
                // IsUnicode(false) with HasMaxLength(5) yields varchar(5). EF Core does not check
                // the length itself; a six-character ID is rejected by the database when
                // SaveChanges runs.
                entity.Property(e => e.ID)
                    .HasMaxLength(5)
                    .IsUnicode(false);

                // Neither description is IsRequired, so both columns accept null and code reading
                // them must handle that.
                entity.Property(e => e.Bezeichnung)
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.BezeichnungKurz)
                    .HasMaxLength(50)
                    .IsUnicode(false);
            });

            // A join row that links one age category to one discipline within one event. It
            // carries its own navigations to all three principals.
            modelBuilder.Entity<tb_AgeCategory_Disziplin>(entity =>
            {
                // The three foreign keys together form the primary key, so a given event,
                // age-category and discipline combination can exist only once. Adding the same
                // triple twice fails, either in the change tracker or as a key violation in the
                // database.
                entity.HasKey(e => new { e.EventID, e.AgeCategoryID, e.DisziplinID });

                entity.Property(e => e.EventID)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.AgeCategoryID)
                    .HasMaxLength(5)
                    .IsUnicode(false);

                entity.Property(e => e.DisziplinID)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                // ClientSetNull means the database constraint does not cascade. When the principal
                // is deleted, EF only nulls the foreign key in dependents it is already tracking.
                // Here the foreign key is part of the primary key and cannot be null, so these
                // rows must be deleted before their age category, discipline or event, or
                // SaveChanges fails.
                entity.HasOne(d => d.AgeCategory)
                    .WithMany(p => p.tb_AgeCategory_Disziplin)
                    .HasForeignKey(d => d.AgeCategoryID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_AgeCategory_Disziplin_tb_AgeCategory");

                entity.HasOne(d => d.Disziplin)
                    .WithMany(p => p.tb_AgeCategory_Disziplin)
                    .HasForeignKey(d => d.DisziplinID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_AgeCategory_Disziplin_tb_Disziplin");

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_AgeCategory_Disziplin)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_AgeCategory_Disziplin_tb_Event");
            });

            // The key property is named Key rather than ID, so the convention cannot find it and
            // HasKey is required.
            modelBuilder.Entity<tb_Ammo>(entity =>
            {
                entity.HasKey(e => e.Key);

                // Key has no IsUnicode(false), so it maps to nvarchar(10). The AmmoKey columns in
                // tb_AmmoAccounting, tb_EventAmmo and tb_Sportgeraet use the same nvarchar(10)
                // shape.
                entity.Property(e => e.Key).HasMaxLength(10);

                // decimal(18, 2) keeps two digits after the point and sixteen before it; the
                // largest value it holds is 9999999999999999.99.
                entity.Property(e => e.Caliber).HasColumnType("decimal(18, 2)");

                // IsRequired makes the column NOT NULL. Without it, a string property would be
                // nullable, because nullable reference types are disabled in this file.
                entity.Property(e => e.Name)
                    .IsRequired()
                    .HasMaxLength(20);
            });

            // Links an event to an amount in Income, with optional links to an ammo row and a
            // shooter. The row also records who created it and when.
            modelBuilder.Entity<tb_AmmoAccounting>(entity =>
            {
                entity.Property(e => e.AccountType)
                    .IsRequired()
                    .HasMaxLength(20);

                // AmmoKey is not IsRequired, so the relationship to tb_Ammo is optional and a row
                // may have no ammo at all.
                entity.Property(e => e.AmmoKey).HasMaxLength(10);

                // datetime has a narrower range than .NET DateTime, so DateTime.MinValue cannot be
                // saved. It also rounds to steps of about 3 ms, so a value read back can differ
                // slightly from the one written.
                entity.Property(e => e.CreateTime).HasColumnType("datetime");

                entity.Property(e => e.CreateUser)
                    .IsRequired()
                    .HasMaxLength(50);

                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Income).HasColumnType("decimal(18, 2)");

                // No OnDelete is given here or for the shooter link. EF Core's default therefore
                // applies: ClientSetNull when the foreign key is nullable, Cascade when it is
                // required.
                entity.HasOne(d => d.AmmoKeyNavigation)
                    .WithMany(p => p.tb_AmmoAccounting)
                    .HasForeignKey(d => d.AmmoKey)
                    .HasConstraintName("FK_tb_AmmoAccounting_tb_Ammo");

                // EventID is required, so an accounting row must belong to an event. With
                // ClientSetNull, that event cannot be deleted while such rows exist.
                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_AmmoAccounting)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_AmmoAccounting_tb_Event");

                entity.HasOne(d => d.Shooter)
                    .WithMany(p => p.tb_AmmoAccounting)
                    .HasForeignKey(d => d.ShooterID)
                    .HasConstraintName("FK_tb_AmmoAccounting_tb_Shooter");
            });

            modelBuilder.Entity<tb_Barcode>(entity =>
            {
                // Explicit key, because the property is named Key. It is a varchar(50) string, so
                // the application supplies it; the database does not generate it.
                entity.HasKey(e => e.Key);

                entity.Property(e => e.Key)
                    .HasMaxLength(50)
                    .IsUnicode(false);

                // Barcode is required but has no length limit here, so it maps to the provider's
                // unbounded column type.
                entity.Property(e => e.Barcode).IsRequired();

                entity.Property(e => e.Bezeichnung).HasMaxLength(150);
            });

            // Holds two datetime columns, Erfasst and Gesendet, and a required link to one
            // shooting range. The key comes from convention.
            modelBuilder.Entity<tb_Barcode2Send>(entity =>
            {
                entity.Property(e => e.Erfasst).HasColumnType("datetime");

                entity.Property(e => e.Gesendet).HasColumnType("datetime");

                // With ClientSetNull, a shooting range cannot be deleted while rows here still
                // point at it.
                entity.HasOne(d => d.ShootingRange)
                    .WithMany(p => p.tb_Barcode2Send)
                    .HasForeignKey(d => d.ShootingRangeID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Barcode2Send_tb_ShootingRange");
            });

            // A competition row ties together an event, a discipline, a competition type and a
            // tb_Wertung row. All four are configured as required relationships without cascading
            // deletes.
            modelBuilder.Entity<tb_Competition>(entity =>
            {
                // DisziplinID and EventID repeat the key lengths of tb_Disziplin (10) and tb_Event
                // (20); the foreign-key column types must match the principal keys.
                entity.Property(e => e.DisziplinID)
                    .IsRequired()
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Name)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                // The four relationships below all use ClientSetNull. None of these principals can
                // be removed while a competition references it, and in turn a competition cannot
                // be removed while results, subtotal definitions or join rows reference it.
                entity.HasOne(d => d.CompetitionTyp)
                    .WithMany(p => p.tb_Competition)
                    .HasForeignKey(d => d.CompetitionTypID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Competition_tb_CompetitionTyp");

                entity.HasOne(d => d.Disziplin)
                    .WithMany(p => p.tb_Competition)
                    .HasForeignKey(d => d.DisziplinID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Competition_tb_Disziplin");

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_Competition)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Competition_tb_Event");

                entity.HasOne(d => d.Wertung)
                    .WithMany(p => p.tb_Competition)
                    .HasForeignKey(d => d.WertungID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Competition_tb_Wertung");
            });

            // A one-to-one extension of tb_Competition that shares its primary key: CompetitionID
            // is both this table's key and its foreign key.
            modelBuilder.Entity<tb_CompetitionBravorio>(entity =>
            {
                entity.HasKey(e => e.CompetitionID);

                // ValueGeneratedNever stops EF from treating the key as an identity column. The
                // value must be the ID of an existing competition, so create the competition first
                // and copy its ID.
                entity.Property(e => e.CompetitionID).ValueGeneratedNever();

                // HasForeignKey<tb_CompetitionBravorio> marks this side as the dependent of the
                // one-to-one pair; without the type argument EF could not tell which end holds the
                // foreign key. Each competition has at most one such row.
                entity.HasOne(d => d.Competition)
                    .WithOne(p => p.tb_CompetitionBravorio)
                    .HasForeignKey<tb_CompetitionBravorio>(d => d.CompetitionID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_CompetitionBravorio_tb_Competition");
            });

            modelBuilder.Entity<tb_CompetitionTyp>(entity =>
            {
                // ValueGeneratedNever turns off the identity convention, so callers must set ID
                // themselves. Inserting an ID that already exists violates the primary key.
                entity.Property(e => e.ID).ValueGeneratedNever();

                entity.Property(e => e.Bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.BezeichnungKurz)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);
            });

            // Name is the only required value. ValueDec and ValueStr hold the setting, and the
            // optional EventID and DisziplinID narrow its scope. No relationships are configured
            // here, so the database does not check these IDs against tb_Event or tb_Disziplin.
            modelBuilder.Entity<tb_Configuration>(entity =>
            {
                entity.Property(e => e.Description).HasMaxLength(100);

                entity.Property(e => e.DisziplinID)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.EventID)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Name)
                    .IsRequired()
                    .HasMaxLength(50);

                // Decimal settings keep two places after the point; a value needing more precision
                // has to use ValueStr instead.
                entity.Property(e => e.ValueDec).HasColumnType("decimal(18, 2)");

                entity.Property(e => e.ValueStr).HasMaxLength(100);
            });

            // tb_ControlUnitTyp and tb_TargetTyp below have the same shape. Their optional links
            // from tb_ShootingRange are configured in that entity's block.
            modelBuilder.Entity<tb_ControlUnitTyp>(entity =>
            {
                entity.Property(e => e.Bezeichnung).HasMaxLength(50);

                entity.Property(e => e.Manufacter).HasMaxLength(50);
            });

            // ID is the key by convention. Its varchar(10) shape is repeated by every DisziplinID,
            // Discipline and DisziplinKey column that references it.
            modelBuilder.Entity<tb_Disziplin>(entity =>
            {
                entity.Property(e => e.ID)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.Bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.BezeichnungKurz)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);
            });

            // tb_Event is the principal for most tables in this model, and every EventID column
            // repeats its varchar(20) key. Because those relationships do not cascade, an event
            // can only be deleted after its dependent rows are gone.
            modelBuilder.Entity<tb_Event>(entity =>
            {
                entity.Property(e => e.ID)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.BezeichnungKurz)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                // URL is nvarchar(500) and optional, unlike the varchar descriptions above it.
                entity.Property(e => e.URL).HasMaxLength(500);
            });

            // Ties an ammo row and a tb_Sportgeraet row to an event, with a Price of two decimal
            // places. All three foreign keys are required and none cascades.
            modelBuilder.Entity<tb_EventAmmo>(entity =>
            {
                entity.Property(e => e.AmmoKey)
                    .IsRequired()
                    .HasMaxLength(10);

                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Price).HasColumnType("decimal(18, 2)");

                entity.Property(e => e.SportgeraetKey)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.HasOne(d => d.AmmoKeyNavigation)
                    .WithMany(p => p.tb_EventAmmo)
                    .HasForeignKey(d => d.AmmoKey)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_EventAmmo_tb_Ammo");

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_EventAmmo)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_EventAmmo_tb_Event");

                // SportgeraetKey matches the varchar(20) key of tb_Sportgeraet; the two column
                // definitions must stay aligned.
                entity.HasOne(d => d.SportgeraetKeyNavigation)
                    .WithMany(p => p.tb_EventAmmo)
                    .HasForeignKey(d => d.SportgeraetKey)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_EventAmmo_tb_Sportgeraet");
            });

            // A single-character varchar key, referenced by the Geschlecht column of tb_Shooter.
            modelBuilder.Entity<tb_Geschlecht>(entity =>
            {
                entity.HasKey(e => e.Key);

                entity.Property(e => e.Key)
                    .HasMaxLength(1)
                    .IsUnicode(false);

                entity.Property(e => e.Bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);
            });

            // Each row holds a text under Loc_Key for one two-letter language from tb_Sprache. The
            // primary key comes from convention; the unique index is an extra constraint, not the
            // key.
            modelBuilder.Entity<tb_Lokalisierung>(entity =>
            {
                // The unique index allows each Loc_Key only once per language. Under the
                // case-insensitive collation, inserting Loc_Key "Title" and then "title" for the
                // same Sprache fails as a duplicate.
                entity.HasIndex(e => new { e.Loc_Key, e.Sprache }, "IX_tb_localization")
                    .IsUnique();

                entity.Property(e => e.Loc_Key)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.Sprache)
                    .IsRequired()
                    .HasMaxLength(2)
                    .IsUnicode(false);

                // Sprache must name an existing tb_Sprache row. The relationship does not cascade,
                // so a language cannot be deleted while texts use it.
                entity.HasOne(d => d.SpracheNavigation)
                    .WithMany(p => p.tb_Lokalisierung)
                    .HasForeignKey(d => d.Sprache)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_localization_tb_language");
            });

            // Configured the same way as tb_Lokalisierung, with its own unique index on Loc_Key
            // and Sprache. The two tables do not share uniqueness, so the same key can appear in
            // both.
            modelBuilder.Entity<tb_LokalisierungGlobal>(entity =>
            {
                entity.HasIndex(e => new { e.Loc_Key, e.Sprache }, "IX_tb_LocalizationGlobal")
                    .IsUnique();

                entity.Property(e => e.Loc_Key)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.Sprache)
                    .IsRequired()
                    .HasMaxLength(2)
                    .IsUnicode(false);

                entity.HasOne(d => d.SpracheNavigation)
                    .WithMany(p => p.tb_LokalisierungGlobal)
                    .HasForeignKey(d => d.Sprache)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_LocalizationGlobal_tb_Language");
            });

            // Only ErfUser is required. EventID, DisziplinID, CompetitionID and ShooterID are all
            // optional, so a row may point at any subset of them.
            modelBuilder.Entity<tb_PrintQueue>(entity =>
            {
                entity.Property(e => e.DisziplinID)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.ErfDate).HasColumnType("datetime");

                entity.Property(e => e.ErfUser)
                    .IsRequired()
                    .HasMaxLength(50);

                entity.Property(e => e.EventID)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.PrintDate).HasColumnType("datetime");

                entity.Property(e => e.PrintUser).HasMaxLength(50);

                entity.Property(e => e.Product).HasMaxLength(50);

                // None of the four relationships here sets OnDelete, so EF Core's default for each
                // is decided by whether its foreign key property is nullable.
                entity.HasOne(d => d.Competition)
                    .WithMany(p => p.tb_PrintQueue)
                    .HasForeignKey(d => d.CompetitionID)
                    .HasConstraintName("FK_tb_PrintQueue_tb_Competition");

                entity.HasOne(d => d.Disziplin)
                    .WithMany(p => p.tb_PrintQueue)
                    .HasForeignKey(d => d.DisziplinID)
                    .HasConstraintName("FK_tb_PrintQueue_tb_Disziplin");

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_PrintQueue)
                    .HasForeignKey(d => d.EventID)
                    .HasConstraintName("FK_tb_PrintQueue_tb_Event");

                entity.HasOne(d => d.Shooter)
                    .WithMany(p => p.tb_PrintQueue)
                    .HasForeignKey(d => d.ShooterID)
                    .HasConstraintName("FK_tb_PrintQueue_tb_Shooter");
            });

            // Belongs to one competition, shooter, shooting range, tb_Sportgeraet row and
            // tb_Stellung row, and is the parent of series, shots and subtotals. Deleting a result
            // requires deleting those children first, because none of their links cascade.
            modelBuilder.Entity<tb_Result>(entity =>
            {
                entity.Property(e => e.AnerkKartePrintDate).HasColumnType("datetime");

                entity.Property(e => e.RangeurStartZeit).HasColumnType("datetime");

                entity.Property(e => e.SatPublishedAt).HasColumnType("datetime");

                // Sequenz is required varchar(50); an empty string is accepted but null is not.
                entity.Property(e => e.Sequenz)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.SportgeraetKey)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.SolvevikFsPublishedAt).HasColumnType("datetime");

                // Total and TotalOrigFsP50 have scale 0, so they store whole numbers only; a value
                // such as 95.5 cannot be stored with its fraction. By contrast, tb_Shot values
                // keep one decimal place.
                entity.Property(e => e.Total).HasColumnType("decimal(18, 0)");

                entity.Property(e => e.TotalOrigFsP50).HasColumnType("decimal(18, 0)");

                entity.Property(e => e.er_date).HasColumnType("datetime");

                // er_user is required and limited to 20 characters, whereas mut_user may be null
                // until it is set.
                entity.Property(e => e.er_user)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.mut_date).HasColumnType("datetime");

                entity.Property(e => e.mut_user)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                // sync_timestamp uses the same datetime type, so its 3 ms rounding applies to any
                // comparison made against it.
                entity.Property(e => e.sync_timestamp).HasColumnType("datetime");

                // All five relationships below are required and use ClientSetNull.
                entity.HasOne(d => d.Competition)
                    .WithMany(p => p.tb_Result)
                    .HasForeignKey(d => d.CompetitionID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Result_tb_Competition");

                entity.HasOne(d => d.Shooter)
                    .WithMany(p => p.tb_Result)
                    .HasForeignKey(d => d.ShooterID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Result_tb_Shooter");

                entity.HasOne(d => d.ShootingRange)
                    .WithMany(p => p.tb_Result)
                    .HasForeignKey(d => d.ShootingRangeID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Result_tb_ShootingRange");

                entity.HasOne(d => d.SportgeraetKeyNavigation)
                    .WithMany(p => p.tb_Result)
                    .HasForeignKey(d => d.SportgeraetKey)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Result_tb_Sportgeraet");

                entity.HasOne(d => d.Stellung)
                    .WithMany(p => p.tb_Result)
                    .HasForeignKey(d => d.StellungID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Result_tb_Stellung");
            });

            // A header row tied to one event, with CreatedAt and a required User of up to 20
            // characters. Its messages are stored as tb_SatDeletionLogEntry rows.
            modelBuilder.Entity<tb_SatDeletionLog>(entity =>
            {
                entity.Property(e => e.CreatedAt).HasColumnType("datetime");

                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.User)
                    .IsRequired()
                    .HasMaxLength(20);

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_SatDeletionLog)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_SatDeletionLog_tb_Event");
            });

            // Each entry belongs to one deletion log through DeletionLogID. Because the link does
            // not cascade, entries must be removed before their log.
            modelBuilder.Entity<tb_SatDeletionLogEntry>(entity =>
            {
                entity.Property(e => e.CreatedAt).HasColumnType("datetime");

                // Message is capped at 100 characters, and EF does not trim the text. A longer
                // text is rejected by the database when SaveChanges runs, so callers must shorten
                // it themselves.
                entity.Property(e => e.Message)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.HasOne(d => d.DeletionLog)
                    .WithMany(p => p.tb_SatDeletionLogEntry)
                    .HasForeignKey(d => d.DeletionLogID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_SatDeletionLogEntry_tb_SatDeletionLog");
            });

            // Has the same shape as tb_SatDeletionLog but keeps its message inline instead of in
            // child rows.
            modelBuilder.Entity<tb_SatUploadLog>(entity =>
            {
                entity.Property(e => e.CreatedAt).HasColumnType("datetime");

                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Message)
                    .IsRequired()
                    .HasMaxLength(100);

                // HasConstraintName only sets the constraint name the database uses in DDL and
                // error messages; EF matches the relationship through the navigation and the
                // foreign key, not this name.
                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_SatUploadLog)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_VvaExportLog_tb_Event");
            });

            // A child of tb_Result, and the parent that tb_ShotTablet rows attach to. ModDate is
            // the only column configured here.
            modelBuilder.Entity<tb_Serie>(entity =>
            {
                entity.Property(e => e.ModDate).HasColumnType("datetime");

                // The result link is required and does not cascade, so a result with series cannot
                // be deleted until its series are gone.
                entity.HasOne(d => d.Result)
                    .WithMany(p => p.tb_Serie)
                    .HasForeignKey(d => d.ResultID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Serie_tb_Result");
            });

            // Names, place and postal code are varchar, which limits them to the collation's code
            // page. Address, e-mail and phone fields are nvarchar. Only EventID and
            // last_update_user are required.
            modelBuilder.Entity<tb_Shooter>(entity =>
            {
                entity.Property(e => e.Adresse1).HasMaxLength(150);

                entity.Property(e => e.Adresse2).HasMaxLength(150);

                entity.Property(e => e.AhvNr).HasMaxLength(20);

                entity.Property(e => e.Anrede).HasMaxLength(50);

                entity.Property(e => e.EMail).HasMaxLength(150);

                // A shooter belongs to exactly one event; the same person entered in two events
                // becomes two rows.
                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Geburtsdatum).HasColumnType("datetime");

                // Geschlecht and Sprache hold the foreign keys themselves. Their navigations carry
                // a Navigation suffix because the plain names are already taken by these columns.
                entity.Property(e => e.Geschlecht)
                    .HasMaxLength(1)
                    .IsUnicode(false);

                entity.Property(e => e.Kanton).HasMaxLength(3);

                entity.Property(e => e.Nachname)
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.Nation)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.Ort)
                    .HasMaxLength(30)
                    .IsUnicode(false);

                entity.Property(e => e.PLZ)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                // SatDeletedAt is an optional datetime; null means no value has been set.
                entity.Property(e => e.SatDeletedAt).HasColumnType("datetime");

                entity.Property(e => e.Sprache)
                    .HasMaxLength(2)
                    .IsUnicode(false);

                entity.Property(e => e.Telefon).HasMaxLength(150);

                entity.Property(e => e.Vorname)
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.last_update_time).HasColumnType("datetime");

                entity.Property(e => e.last_update_user)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.sync_timestamp).HasColumnType("datetime");

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_Shooter)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Shooter_tb_Event");

                // The links to tb_Geschlecht and tb_Sprache have no OnDelete and nullable string
                // keys, so they fall to EF Core's ClientSetNull default.
                entity.HasOne(d => d.GeschlechtNavigation)
                    .WithMany(p => p.tb_Shooter)
                    .HasForeignKey(d => d.Geschlecht)
                    .HasConstraintName("FK_tb_Shooter_tb_Geschlecht");

                entity.HasOne(d => d.SpracheNavigation)
                    .WithMany(p => p.tb_Shooter)
                    .HasForeignKey(d => d.Sprache)
                    .HasConstraintName("FK_tb_Shooter_tb_Sprache");
            });

            // Repeats a subset of tb_Shooter's personal columns with matching lengths, plus its
            // own er_time and er_user, and belongs to one event.
            modelBuilder.Entity<tb_ShooterQuery>(entity =>
            {
                entity.Property(e => e.AhvNr).HasMaxLength(20);

                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.Geburtsdatum).HasColumnType("datetime");

                entity.Property(e => e.Nachname)
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.Ort)
                    .HasMaxLength(30)
                    .IsUnicode(false);

                entity.Property(e => e.PLZ)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.SatDeletedAt).HasColumnType("datetime");

                entity.Property(e => e.Vorname)
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.er_time).HasColumnType("datetime");

                entity.Property(e => e.er_user)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_ShooterQuery)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_ShooterQuery_tb_Event");
            });

            modelBuilder.Entity<tb_ShooterQueryPtcp>(entity =>
            {
                // ClubSolvevikNr allows 15 characters, while tb_Verein.verein_solvevikNr allows 20. Longer
                // club numbers cannot be carried over.
                entity.Property(e => e.ClubSolvevikNr)
                    .IsRequired()
                    .HasMaxLength(15)
                    .IsUnicode(false);

                // Discipline matches the varchar(10) key of tb_Disziplin and is required.
                entity.Property(e => e.Discipline)
                    .IsRequired()
                    .HasMaxLength(10)
                    .IsUnicode(false);

                // Program is a required varchar(5); no relationship is configured for it here.
                entity.Property(e => e.Program)
                    .IsRequired()
                    .HasMaxLength(5)
                    .IsUnicode(false);

                entity.HasOne(d => d.DisciplineNavigation)
                    .WithMany(p => p.tb_ShooterQueryPtcp)
                    .HasForeignKey(d => d.Discipline)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_ShooterQueryPtcp_tb_Disziplin");

                // Each participation row belongs to one tb_ShooterQuery through ShooterQueryId.
                // That query cannot be deleted while its rows remain.
                entity.HasOne(d => d.ShooterQuery)
                    .WithMany(p => p.tb_ShooterQueryPtcp)
                    .HasForeignKey(d => d.ShooterQueryId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_ShooterQueryPtcp_tb_ShooterQuery");
            });

            // Links a shooter to a competition, discipline, tb_Verein row and tb_Sportgeraet row
            // within one event. The extra columns record Standblatt data and an optional age
            // category.
            modelBuilder.Entity<tb_Shooter_Disziplin>(entity =>
            {
                // The six-part key is named CK_tb_Shooter_Disziplin_Unique in the database.
                // AgeCategoryID, EventSubType and SportgeraetNummer are not part of it. For
                // example, a shooter with the same event, competition, discipline, club and
                // Sportgeraet can have only one row, even if the age category differs.
                entity.HasKey(e => new { e.EventID, e.ShooterID, e.CompetitionID, e.DisziplinID, e.VereinID, e.SportgeraetKey })
                    .HasName("CK_tb_Shooter_Disziplin_Unique");

                entity.Property(e => e.EventID)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.DisziplinID)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.SportgeraetKey)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                // AgeCategoryID is optional, unlike the six key columns.
                entity.Property(e => e.AgeCategoryID)
                    .HasMaxLength(5)
                    .IsUnicode(false);

                entity.Property(e => e.EventSubType)
                    .IsRequired()
                    .HasMaxLength(10);

                entity.Property(e => e.SportgeraetNummer).HasMaxLength(20);

                entity.Property(e => e.Standblatt_ErfDate).HasColumnType("datetime");

                entity.Property(e => e.Standblatt_ErfUser)
                    .IsRequired()
                    .HasMaxLength(50);

                // The age-category link sets no OnDelete and has an optional key, so EF Core's
                // ClientSetNull default applies.
                entity.HasOne(d => d.AgeCategory)
                    .WithMany(p => p.tb_Shooter_Disziplin)
                    .HasForeignKey(d => d.AgeCategoryID)
                    .HasConstraintName("FK_tb_Shooter_Disziplin_tb_AgeCategory");

                entity.HasOne(d => d.Competition)
                    .WithMany(p => p.tb_Shooter_Disziplin)
                    .HasForeignKey(d => d.CompetitionID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Shooter_Disziplin_tb_Competition");

                entity.HasOne(d => d.Disziplin)
                    .WithMany(p => p.tb_Shooter_Disziplin)
                    .HasForeignKey(d => d.DisziplinID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Shooter_Disziplin_tb_Disziplin");

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_Shooter_Disziplin)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Shooter_Disziplin_tb_Event");

                entity.HasOne(d => d.Shooter)
                    .WithMany(p => p.tb_Shooter_Disziplin)
                    .HasForeignKey(d => d.ShooterID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Shooter_Disziplin_tb_Shooter");

                entity.HasOne(d => d.SportgeraetKeyNavigation)
                    .WithMany(p => p.tb_Shooter_Disziplin)
                    .HasForeignKey(d => d.SportgeraetKey)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Shooter_Disziplin_tb_Sportgeraet");

                entity.HasOne(d => d.Verein)
                    .WithMany(p => p.tb_Shooter_Disziplin)
                    .HasForeignKey(d => d.VereinID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Shooter_Disziplin_tb_Verein");
            });

            // No relationships are configured for this table, so rows stay in place when the
            // referenced event, shooter or discipline is deleted. DeletedAt and DeletedBy are
            // optional and sit alongside the copied columns.
            modelBuilder.Entity<tb_Shooter_DisziplinDelete>(entity =>
            {
                entity.Property(e => e.AgeCategoryID)
                    .HasMaxLength(5)
                    .IsUnicode(false);

                entity.Property(e => e.DeletedAt).HasColumnType("datetime");

                entity.Property(e => e.DeletedBy).HasMaxLength(50);

                entity.Property(e => e.DisziplinID)
                    .IsRequired()
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.EventSubType)
                    .IsRequired()
                    .HasMaxLength(10);

                entity.Property(e => e.SportgeraetKey)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.SportgeraetNummer).HasMaxLength(20);

                entity.Property(e => e.Standblatt_ErfDate).HasColumnType("datetime");

                entity.Property(e => e.Standblatt_ErfUser)
                    .IsRequired()
                    .HasMaxLength(50);
            });

            // A shooting range belongs to one event and one discipline, and optionally references
            // a control unit type and a target type. Results, barcode rows, target status, init
            // commands and their logs all point back to it without cascading.
            modelBuilder.Entity<tb_ShootingRange>(entity =>
            {
                entity.Property(e => e.Bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.DisziplinID)
                    .IsRequired()
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                // StyxMacAddr is optional varchar(20).
                entity.Property(e => e.StyxMacAddr)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                // ControlUnitTyp and TargetTyp are optional links without OnDelete, so the default
                // for their nullable keys applies.
                entity.HasOne(d => d.ControlUnitTyp)
                    .WithMany(p => p.tb_ShootingRange)
                    .HasForeignKey(d => d.ControlUnitTypID)
                    .HasConstraintName("FK_tb_ShootingRange_tb_ControlUnitTyp");

                entity.HasOne(d => d.Disziplin)
                    .WithMany(p => p.tb_ShootingRange)
                    .HasForeignKey(d => d.DisziplinID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_ShootingRange_tb_Disziplin");

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_ShootingRange)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_ShootingRange_tb_Event");

                entity.HasOne(d => d.TargetTyp)
                    .WithMany(p => p.tb_ShootingRange)
                    .HasForeignKey(d => d.TargetTypID)
                    .HasConstraintName("FK_tb_ShootingRange_tb_TargetTyp");
            });

            // Primary and Secondary keep one decimal place, for example 10.4; a value like 10.45
            // cannot be stored with two decimals.
            modelBuilder.Entity<tb_Shot>(entity =>
            {
                entity.Property(e => e.Primary).HasColumnType("decimal(18, 1)");

                entity.Property(e => e.Secondary).HasColumnType("decimal(18, 1)");

                entity.Property(e => e.TimeStamp).HasColumnType("datetime");

                entity.Property(e => e.er_date).HasColumnType("datetime");

                entity.Property(e => e.er_user)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                // Shots link to tb_Result through ResultatID, not ResultID. Each shot needs a
                // result, and a result cannot be deleted while shots reference it.
                entity.HasOne(d => d.Resultat)
                    .WithMany(p => p.tb_Shot)
                    .HasForeignKey(d => d.ResultatID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Shot_tb_Result");
            });

            // A one-to-one side table for tb_Shot that shares its key: ShotID is both the primary
            // key and the foreign key, and is never generated.
            modelBuilder.Entity<tb_ShotBravorio>(entity =>
            {
                entity.HasKey(e => e.ShotID);

                entity.Property(e => e.ShotID).ValueGeneratedNever();

                entity.Property(e => e.er_date).HasColumnType("datetime");

                // er_user and mut_user here are optional and capped at 10 characters, while
                // tb_Shot.er_user is required and allows 20.
                entity.Property(e => e.er_user)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.mut_date).HasColumnType("datetime");

                entity.Property(e => e.mut_user)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.HasOne(d => d.Shot)
                    .WithOne(p => p.tb_ShotBravorio)
                    .HasForeignKey<tb_ShotBravorio>(d => d.ShotID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_ShotBravorio_tb_Shot");
            });

            // Shares ShotID with tb_Shot one-to-one, like tb_ShotBravorio, and also belongs to one
            // tb_Serie. A shot therefore has at most one tablet row, and that row ties it to a
            // series.
            modelBuilder.Entity<tb_ShotTablet>(entity =>
            {
                entity.HasKey(e => e.ShotID);

                entity.Property(e => e.ShotID).ValueGeneratedNever();

                entity.HasOne(d => d.Serie)
                    .WithMany(p => p.tb_ShotTablet)
                    .HasForeignKey(d => d.SerieID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_ShotTablet_tb_Serie");

                entity.HasOne(d => d.Shot)
                    .WithOne(p => p.tb_ShotTablet)
                    .HasForeignKey<tb_ShotTablet>(d => d.ShotID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_ShotTablet_tb_Shot");
            });

            // Keyed by a varchar(20) Key that is supplied by the application. AmmoKey and
            // DisziplinID are plain columns here, with no relationships configured.
            modelBuilder.Entity<tb_Sportgeraet>(entity =>
            {
                entity.HasKey(e => e.Key);

                entity.Property(e => e.Key)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.AmmoKey).HasMaxLength(10);

                entity.Property(e => e.Bezeichnung).HasMaxLength(50);

                entity.Property(e => e.BezeichnungKurz).HasMaxLength(50);

                entity.Property(e => e.BezeichnungSpg).HasMaxLength(50);

                // Color is limited to 6 characters.
                entity.Property(e => e.Color).HasMaxLength(6);

                entity.Property(e => e.DisziplinID)
                    .HasMaxLength(10)
                    .IsUnicode(false);
            });

            // ID is the two-character varchar key that every Sprache and verein_sprache column
            // references. Sprache holds the language's name and is required.
            modelBuilder.Entity<tb_Sprache>(entity =>
            {
                entity.Property(e => e.ID)
                    .HasMaxLength(2)
                    .IsUnicode(false);

                entity.Property(e => e.OracleKey)
                    .HasMaxLength(2)
                    .IsUnicode(false);

                entity.Property(e => e.Sprache)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);
            });

            // Key by convention. Both descriptions are optional varchar(50). tb_Result rows must
            // reference a row here.
            modelBuilder.Entity<tb_Stellung>(entity =>
            {
                entity.Property(e => e.Bezeichnung)
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.BezeichnungKurz)
                    .HasMaxLength(50)
                    .IsUnicode(false);
            });

            // A whole-number Value (scale 0) for one result and one subtotal definition. Both
            // links are required and do not cascade.
            modelBuilder.Entity<tb_SubTotal>(entity =>
            {
                entity.Property(e => e.Value).HasColumnType("decimal(18, 0)");

                entity.Property(e => e.er_date).HasColumnType("datetime");

                entity.Property(e => e.er_user)
                    .IsRequired()
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.mut_date).HasColumnType("datetime");

                entity.Property(e => e.mut_user)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.HasOne(d => d.Resultat)
                    .WithMany(p => p.tb_SubTotal)
                    .HasForeignKey(d => d.ResultatID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_SubTotal_tb_Result");

                // A subtotal definition cannot be deleted while subtotals still use it.
                entity.HasOne(d => d.SubTotalDefinition)
                    .WithMany(p => p.tb_SubTotal)
                    .HasForeignKey(d => d.SubTotalDefinitionID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_SubTotal_tb_SubTotalDefinition");
            });

            // Each definition belongs to one competition. Deleting a competition therefore
            // requires removing its definitions, and first their subtotals.
            modelBuilder.Entity<tb_SubTotalDefinition>(entity =>
            {
                entity.HasOne(d => d.Competition)
                    .WithMany(p => p.tb_SubTotalDefinition)
                    .HasForeignKey(d => d.CompetitionID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_SubtDefinition_tb_Competition");
            });

            // Links a shooting range to a command type. Both links are required and do not
            // cascade.
            modelBuilder.Entity<tb_TargetInitCommand>(entity =>
            {
                entity.HasOne(d => d.ShootingRange)
                    .WithMany(p => p.tb_TargetInitCommand)
                    .HasForeignKey(d => d.ShootingRangeID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_targetInitCommand_tb_shootingRange");

                entity.HasOne(d => d.TargetInitCommandTyp)
                    .WithMany(p => p.tb_TargetInitCommand)
                    .HasForeignKey(d => d.TargetInitCommandTypID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_targetInitCommand_tb_targetInitCommandTyp");
            });

            // Holds SendTime and AckTime and belongs to one shooting range. It has no link to
            // tb_TargetInitCommand or its type.
            modelBuilder.Entity<tb_TargetInitCommandLog>(entity =>
            {
                entity.Property(e => e.AckTime).HasColumnType("datetime");

                entity.Property(e => e.SendTime).HasColumnType("datetime");

                entity.HasOne(d => d.ShootingRange)
                    .WithMany(p => p.tb_TargetInitCommandLog)
                    .HasForeignKey(d => d.ShootingRangeID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_targetInitCommandLog_tb_shootingRange");
            });

            modelBuilder.Entity<tb_TargetInitCommandTyp>(entity =>
            {
                entity.Property(e => e.Bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50);
            });

            // The key (ShootingRangeID, Scheibe) allows one status row per target on each range,
            // so new status for that target updates the row rather than adding one.
            modelBuilder.Entity<tb_TargetStatus>(entity =>
            {
                entity.HasKey(e => new { e.ShootingRangeID, e.Scheibe });

                entity.Property(e => e.LastIdleMsg).HasColumnType("datetime");

                entity.Property(e => e.LastModified).HasColumnType("datetime");

                // SequenceNumber is stored as optional nvarchar(50), not as a number.
                entity.Property(e => e.SequenceNumber).HasMaxLength(50);

                entity.HasOne(d => d.ShootingRange)
                    .WithMany(p => p.tb_TargetStatus)
                    .HasForeignKey(d => d.ShootingRangeID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_TargetStatus_tb_ShootingRange");
            });

            modelBuilder.Entity<tb_TargetTyp>(entity =>
            {
                entity.Property(e => e.Bezeichnung).HasMaxLength(50);

                entity.Property(e => e.Manufacter).HasMaxLength(50);
            });

            // A tb_Verein row belongs to one event and one language. Most name and place fields
            // are required, and er_user/mut_user follow the same required/optional pattern as
            // tb_Result but allow 50 characters.
            modelBuilder.Entity<tb_Verein>(entity =>
            {
                entity.Property(e => e.EventID)
                    .IsRequired()
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.er_date).HasColumnType("datetime");

                entity.Property(e => e.er_user)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.mut_date).HasColumnType("datetime");

                entity.Property(e => e.mut_user)
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.verein_bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.verein_email).HasMaxLength(50);

                entity.Property(e => e.verein_email_mut_date).HasColumnType("datetime");

                entity.Property(e => e.verein_email_mut_user).HasMaxLength(20);

                // verein_land is a required nvarchar(2), unrelated to the two-character language
                // key.
                entity.Property(e => e.verein_land)
                    .IsRequired()
                    .HasMaxLength(2);

                entity.Property(e => e.verein_name)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.verein_nameKurz)
                    .IsRequired()
                    .HasMaxLength(50);

                entity.Property(e => e.verein_ort)
                    .IsRequired()
                    .HasMaxLength(50);

                entity.Property(e => e.verein_plz).HasMaxLength(20);

                entity.Property(e => e.verein_postfach).HasMaxLength(50);

                entity.Property(e => e.verein_schiesskreis).HasMaxLength(10);

                entity.Property(e => e.verein_sprache)
                    .IsRequired()
                    .HasMaxLength(2)
                    .IsUnicode(false);

                entity.Property(e => e.verein_solvevikName)
                    .IsRequired()
                    .HasMaxLength(100);

                // verein_solvevikNr has the same nvarchar(20) shape as VereinSolvevikNr in
                // tb_VereinFsaZuweisung.
                entity.Property(e => e.verein_solvevikNr)
                    .IsRequired()
                    .HasMaxLength(20);

                entity.Property(e => e.verein_strasse).HasMaxLength(50);

                // A club with rows in tb_Shooter_Disziplin cannot be deleted, since that link is
                // required and does not cascade.
                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_Verein)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_verein_tb_event");

                entity.HasOne(d => d.verein_spracheNavigation)
                    .WithMany(p => p.tb_Verein)
                    .HasForeignKey(d => d.verein_sprache)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_verein_tb_sprache");
            });

            // Keyed by event, EventSubType, discipline and club number. Only the event and
            // discipline have configured relationships; VereinSolvevikNr is not tied to tb_Verein
            // by any constraint configured here.
            modelBuilder.Entity<tb_VereinFsaZuweisung>(entity =>
            {
                // Each event, EventSubType, discipline and club-number combination appears once;
                // assigning it a second time fails as a key violation.
                entity.HasKey(e => new { e.EventID, e.EventSubType, e.DisziplinKey, e.VereinSolvevikNr });

                entity.Property(e => e.EventID)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.EventSubType).HasMaxLength(10);

                entity.Property(e => e.DisziplinKey)
                    .HasMaxLength(10)
                    .IsUnicode(false);

                entity.Property(e => e.VereinSolvevikNr).HasMaxLength(20);

                // ID is not the key, but ValueGeneratedOnAdd has the database generate it on
                // insert. EF reads the value back after SaveChanges, so it is only known after
                // saving.
                entity.Property(e => e.ID).ValueGeneratedOnAdd();

                entity.HasOne(d => d.DisziplinKeyNavigation)
                    .WithMany(p => p.tb_VereinFsaZuweisung)
                    .HasForeignKey(d => d.DisziplinKey)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_vereinFsaZuweisung_tb_Disziplin");

                entity.HasOne(d => d.Event)
                    .WithMany(p => p.tb_VereinFsaZuweisung)
                    .HasForeignKey(d => d.EventID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_vereinFsaZuweisung_tb_Event");
            });

            modelBuilder.Entity<tb_Version>(entity =>
            {
                // Comment is required and limited to 50 characters; no relationships are
                // configured.
                entity.Property(e => e.Comment)
                    .IsRequired()
                    .HasMaxLength(50);
            });

            // Each tb_Wertung row belongs to one discipline and references tb_WertungScoretyp
            // twice, once for the primary and once for the secondary type. Competitions reference
            // it in turn.
            modelBuilder.Entity<tb_Wertung>(entity =>
            {
                // ValueGeneratedNever means callers choose the ID, as with tb_CompetitionTyp.
                entity.Property(e => e.ID).ValueGeneratedNever();

                entity.Property(e => e.Bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.BezeichnungKurz)
                    .IsRequired()
                    .HasMaxLength(50)
                    .IsUnicode(false);

                entity.Property(e => e.DisziplinID)
                    .IsRequired()
                    .HasMaxLength(10)
                    .IsUnicode(false);

                // These numeric settings keep four decimal places, for example 0.0125, within 18
                // digits in total.
                entity.Property(e => e.FarbeGelbAb).HasColumnType("decimal(18, 4)");

                entity.Property(e => e.FarbeRotAb).HasColumnType("decimal(18, 4)");

                entity.Property(e => e.Kaliber).HasColumnType("decimal(18, 4)");

                entity.Property(e => e.MaxWert).HasColumnType("decimal(18, 4)");

                entity.Property(e => e.MinWert).HasColumnType("decimal(18, 4)");

                entity.Property(e => e.Primaer)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                // PrimaerBezeichnung and the other label columns are required, while Primaer and
                // Sekundaer themselves may be null.
                entity.Property(e => e.PrimaerBezeichnung)
                    .IsRequired()
                    .HasMaxLength(20);

                entity.Property(e => e.PrimaerTyp)
                    .IsRequired()
                    .HasMaxLength(20);

                entity.Property(e => e.Sekundaer)
                    .HasMaxLength(20)
                    .IsUnicode(false);

                entity.Property(e => e.SekundaerBezeichnung)
                    .IsRequired()
                    .HasMaxLength(20);

                entity.Property(e => e.SekundaerTyp)
                    .IsRequired()
                    .HasMaxLength(20);

                entity.Property(e => e.TargetLineOffset).HasColumnType("decimal(18, 4)");

                entity.Property(e => e.TargetWidth).HasColumnType("decimal(18, 4)");

                entity.HasOne(d => d.Disziplin)
                    .WithMany(p => p.tb_Wertung)
                    .HasForeignKey(d => d.DisziplinID)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Wertung_tb_Disziplin");

                // Two relationships join the same pair of tables. Each needs its own navigation on
                // both sides, tb_WertungPrimaerTypNavigation and tb_WertungSekundaerTypNavigation,
                // so EF can tell them apart; by convention it could not pair them. Both are
                // required, so a score type in use cannot be deleted.
                entity.HasOne(d => d.PrimaerTypNavigation)
                    .WithMany(p => p.tb_WertungPrimaerTypNavigation)
                    .HasForeignKey(d => d.PrimaerTyp)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Wertung_tb_WertungScoretyp_Prim");

                entity.HasOne(d => d.SekundaerTypNavigation)
                    .WithMany(p => p.tb_WertungSekundaerTypNavigation)
                    .HasForeignKey(d => d.SekundaerTyp)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_tb_Wertung_tb_WertungScoretyp_Sek");
            });

            modelBuilder.Entity<tb_WertungScoretyp>(entity =>
            {
                // ID is nvarchar(20), matching the PrimaerTyp and SekundaerTyp columns that
                // reference it.
                entity.Property(e => e.ID).HasMaxLength(20);

                entity.Property(e => e.Bezeichnung)
                    .IsRequired()
                    .HasMaxLength(50);

                entity.Property(e => e.BezeichnungKurz)
                    .IsRequired()
                    .HasMaxLength(50);
            });

            // A standalone table with no relationships. City and Kanton are optional.
            modelBuilder.Entity<tb_ZipCodes>(entity =>
            {
                entity.Property(e => e.City).HasMaxLength(50);

                entity.Property(e => e.Kanton).HasMaxLength(5);

                // ZipCode is required nvarchar(20). No unique index is configured, so the same
                // code may appear on several rows, for example once per city it covers.
                entity.Property(e => e.ZipCode)
                    .IsRequired()
                    .HasMaxLength(20);
            });
        }
    }
}
