/*
 * Checks the translation cache twice: once with no connection strings, where Add fills the cache
 * and Save has no database to write to, and once against two freshly created PostgreSQL databases,
 * where saved values and missing keys land in the first database and Reload refills the cache from
 * both. Both tests call Reload on their instance before their first lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Localisation;
using Localisation.DbSchema;
using Localisation.Interface;
using Localisation.Options;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;
using MatchType = Localisation.MatchType;

namespace FsaDataRecorderStyx.Tests.FsaData
{
    /// <summary>
    /// The translation cache, without a database and on PostgreSQL. The cache is static in
    /// Localisation, so these tests share one collection and run one after the other.
    /// </summary>
    [Collection("Localisation")]
    public class LocalisationTests
    {
        /// <summary>
        /// PostgreSQL on this machine (.ci/run starts it); LOCALISATION_TEST_PG overrides it. The
        /// ";Port=" part makes the context choose Npgsql.
        /// </summary>
        private static string PgConnectionString(string database) =>
            (Environment.GetEnvironmentVariable("LOCALISATION_TEST_PG") ?? "Host=127.0.0.1;Port=5432;Username=fsatest;Password=fsatest")
            + ";Database=" + database;

        /// <summary>
        /// Drops and recreates the named database from the context's model, so every run starts
        /// with empty tables; the returned connection string is reused for seeding, for the options
        /// and for reading back.
        /// </summary>
        private static string NewDatabase(string name)
        {
            string connStr = PgConnectionString(name);
            using var context = new LocalisationContext(connStr);
            context.Database.EnsureDeleted();
            context.Database.EnsureCreated();
            return connStr;
        }

        [Fact]
        public void WithoutDatabase_TranslatesFromTheCacheFilledByAdd()
        {
            // The configure action sets nothing, so no connection string is given and the service
            // works on the cache alone.
            var loc = new ServiceCollection().AddLocalization((LocalisationDbOptions o) => { }).BuildServiceProvider().GetRequiredService<ILocalisation>();
            loc.Reload();

            Assert.True(loc.Add("de", "Menu.Start", "Start {0}"));
            // A second Add for an existing language and key returns false and keeps the first
            // value, as the Translate check below shows.
            Assert.False(loc.Add("de", "Menu.Start", "Anders"));
            Assert.True(loc.Add("fr", "Menu.Start", "Démarrer {0}"));
            Assert.True(loc.Add("de", "Menu.Stop", "Stopp"));
            Assert.True(loc.Add("de", "Lane.description", "Bahn"));

            Assert.Equal("Start {0}", loc.Translate("de", "Menu.Start"));
            // TranslateFmt fills the stored format: "Démarrer {0}" with 3 gives "Démarrer 3".
            Assert.Equal("Démarrer 3", loc.TranslateFmt("fr", "Menu.Start", 3));
            // A missing key comes back bare and Save has nowhere to write.
            Assert.Equal("Menu.Help", loc.Translate("de", "Menu.Help"));
            Assert.False(loc.Save("de", "Menu.Help", "Hilfe"));
            Assert.True(loc.Exists("fr", "Menu.Start"));
            Assert.False(loc.Exists("it", "Menu.Start"));

            // By default the search is a prefix match that ignores case: "menu." finds both Menu
            // keys of "de" and not Lane.description.
            Assert.Equal(new Dictionary<string, string> { ["Menu.Start"] = "Start {0}", ["Menu.Stop"] = "Stopp" }, loc.SearchTranslations("de", "menu."));
            Assert.Equal(new[] { "Menu.Stop" }, loc.SearchTranslations("de", "Menu.Sto", MatchType.StartsWith, StringComparison.Ordinal).Keys);
            // With ordinal comparison the lower-case "menu." no longer matches the stored "Menu."
            // keys.
            Assert.Empty(loc.SearchTranslations("de", "menu.", MatchType.Contains, StringComparison.Ordinal));
            // Equals and EndsWith see the key without its language suffix, and only that suffix goes.
            Assert.Equal(new[] { "Menu.Stop" }, loc.SearchTranslations("de", "menu.stop", MatchType.Equals).Keys);
            Assert.Equal(new[] { "Lane.description" }, loc.SearchTranslations("de", "description", MatchType.EndsWith).Keys);

            // CurrentCulture is changed for this thread and put back in finally, so code run after
            // the test sees the old culture even if the assertion fails.
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("fr-CH");
                // The indexer takes the language from the current culture; with fr-CH the "fr"
                // entry is expected, unformatted.
                Assert.Equal("Démarrer {0}", loc["Menu.Start"]);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OnPostgreSql_SaveReloadAndMissingKeysRecorded()
        {
            string db1 = NewDatabase("fsa_localisation_test1");
            string db2 = NewDatabase("fsa_localisation_test2");
            using (var context = new LocalisationContext(db2))
            {
                // Only database 2 is seeded: its "de" title is later shadowed by database 1, and
                // its "it" title stays the only one.
                context.tb_Lokalisierung.AddRange(
                    new tb_Lokalisierung { Sprache = "de", Loc_Key = "Title", Loc_Value = "Titel aus DB2" },
                    new tb_Lokalisierung { Sprache = "it", Loc_Key = "Title", Loc_Value = "Titolo" });
                context.SaveChanges();
            }
            var options = Options.Create(new LocalisationDbOptions { DbConnectionString1 = db1, DbConnectionString2 = db2 });
            var loc = new global::Localisation.Localisation(options);
            loc.Reload();

            // Database 1 is still empty, so the "de" title comes from database 2.
            Assert.Equal("Titel aus DB2", loc.Translate("de", "Title"));
            Assert.True(loc.Save("de", "Title", "Titel"));
            // Saving an existing key again also returns true and overwrites the value.
            Assert.True(loc.Save("de", "Title", "Überschrift"));
            Assert.Equal("Überschrift", loc.Translate("de", "Title"));
            // A missing key returns the language, a colon and the key between ## marks, and that
            // value is stored in database 1, as the final table shows.
            Assert.Equal("de:##Missing##", loc.Translate("de", "Missing"));
            Assert.True(loc.Add("de", "CacheOnly", "nur im Speicher"));

            loc.Reload();

            // Database 1 wins over database 2; Add never reached a database.
            Assert.Equal("Überschrift", loc.Translate("de", "Title"));
            Assert.Equal("Titolo", loc.Translate("it", "Title"));
            Assert.Equal("de:##Missing##", loc.Translate("de", "Missing"));
            Assert.False(loc.Exists("de", "CacheOnly"));
            // An instance created after the cache was filled records a missing key as well, and
            // concurrent lookups record each missing key once.
            Assert.Equal("de:##Other##", new global::Localisation.Localisation(options).Translate("de", "Other"));
            // Forty lookups over two keys, twenty each, run in parallel; the table below must
            // still hold one row per key.
            Parallel.For(0, 40, i => loc.Translate("fr", "Parallel" + (i % 2)));
            using (var context = new LocalisationContext(db1))
            {
                // Database 1, sorted by key, holds the saved title and one marker row per missing
                // key, while the rows seeded into database 2 are absent.
                Assert.Equal(new[] { "Missing=de:##Missing##", "Other=de:##Other##", "Parallel0=fr:##Parallel0##", "Parallel1=fr:##Parallel1##", "Title=Überschrift" },
                    context.tb_Lokalisierung.OrderBy(l => l.Loc_Key).Select(l => l.Loc_Key + "=" + l.Loc_Value).ToArray());
            }
        }
    }
}
