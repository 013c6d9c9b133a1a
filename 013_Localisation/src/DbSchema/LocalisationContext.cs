/*
 * Entity Framework Core context for the localisation table. It is built either from injected
 * options or from a raw connection string, and the string's content chooses the provider:
 * PostgreSQL through Npgsql when it holds ";port=", SQL Server otherwise. SaveChanges runs change
 * detection before calling the base save.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;


namespace Localisation.DbSchema
{
    public class LocalisationContext : DbContext
    {
        /// <summary>
        /// Over Dependency Injection
        /// </summary>
        /// <param name="options"></param>
        public LocalisationContext(DbContextOptions<LocalisationContext> options)
            : base(options)
        {
        }

        /// <summary>
        /// Over connectionstring
        /// </summary>
        /// <param name="connString">Connectionstring</param>
        public LocalisationContext(string connString)
            : base(GetOptions(connString))
        {
        }

        private static DbContextOptions GetOptions(string connString)
        {
            // The check ignores case, so "Host=db;Port=5432" counts as PostgreSQL. A string that
            // starts with "Port=5432;Host=db" has no semicolon before port, so it goes to SQL
            // Server.
            if (connString.ToLower().Contains(";port="))
            {
                return new DbContextOptionsBuilder().UseNpgsql(connString).Options;
            }
            else
            {
                return new DbContextOptionsBuilder().UseSqlServer(connString).Options;
            }
        }

        public DbSet<tb_Lokalisierung> tb_Lokalisierung { get; set; }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            base.OnModelCreating(builder);
        }

        public override int SaveChanges()
        {
            ChangeTracker.DetectChanges();

            return base.SaveChanges();
        }

        private void updateUpdatedProperty<T>() where T : class
        {
            var modifiedSourceInfo =
                ChangeTracker.Entries<T>()
                    .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified);

            foreach (var entry in modifiedSourceInfo)
            {
                entry.Property("UpdatedTimestamp").CurrentValue = DateTime.UtcNow;
            }
        }
    }
}
