/*
 * Loads two lookup tables from CSV files embedded in the assembly, nation-to-flag mappings and
 * integer-to-Guid target mappings, once per process through a lazily created singleton. The
 * private constructor runs both loads when Instance is first read; afterwards the lists are only
 * read, and the public getters hand out copies. A missing resource or a read error leaves the
 * affected table empty or partly filled rather than failing construction.
 */
using CsvHelper;
using ResourceServer.Common.Models.Resources;
using Serilog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ResourceServer.Common.Mappings
{
    public sealed class StaticResourceMappings
    {
        private readonly List<TargetIntIdsMapping> _targetIdentMapping;
        private readonly List<NationFlagMapping> _nationFlagMappings;

        /// <summary>
        /// Lazy&lt;T&gt; built from only a factory is thread-safe by default, so concurrent first
        /// reads of Instance still run the constructor once.
        /// </summary>
        private static readonly Lazy<StaticResourceMappings> Lazy =
            new Lazy<StaticResourceMappings>(() =>
            {
                return new StaticResourceMappings();
            });

        public static StaticResourceMappings Instance { get { return Lazy.Value; } }

        StaticResourceMappings()
        {
            _targetIdentMapping = LoadTargetIdentMappingsFromResource();
            _nationFlagMappings = LoadNationFlagMappingsFromResource();
        }

        public IEnumerable<NationFlagMapping> GetNationFlagMappings()
        {
            // Returning a fresh list keeps callers from adding to or removing from the shared
            // cache, though the mapping objects themselves are shared.
            return new List<NationFlagMapping>(_nationFlagMappings);
        }

        public NationFlagMapping GetNationFlagMappingsByNationId(Guid nationId)
        {
            // Gives the first row with a matching Id, or null when none matches.
            return _nationFlagMappings.FirstOrDefault(w => w.Id == nationId);
        }

        public IEnumerable<TargetIntIdsMapping> GetTargetIntIdsMappings()
        {
            return new List<TargetIntIdsMapping>(_targetIdentMapping);
        }

        #region GetMappings
        private List<NationFlagMapping> LoadNationFlagMappingsFromResource()
        {
            var mappings = new List<NationFlagMapping>();

            try
            {
                using (var stream = typeof(StaticResourceMappings).Assembly.GetManifestResourceStream("ResourceServer.Common.Mappings.nations_flags_mapping.Nations.csv"))
                {
                    if (stream == null)
                    {
                        Log.Error("Static mappings for nations and flags were not read.");
                        return mappings;
                    }
                
                    using (var sr = new StreamReader(stream))
                    using (var csv = new CsvReader(sr, CultureInfo.InvariantCulture, false))
                    {
                        // GetRecords enumerates lazily, so all rows must be consumed inside the
                        // using blocks before the reader is disposed.
                        var records = csv.GetRecords<NationFlagMapping>();

                        foreach (var rec in records)
                        {
                            // Rows without a flag id are dropped, so
                            // GetNationFlagMappingsByNationId returns null for those nations.
                            if (rec.StaticFlagMapping != null && rec.StaticFlagMapping != Guid.Empty)
                                mappings.Add(rec);
                        }

                    }
                
            }
            }catch (Exception e)
            {
            // Rows added before the failure stay in the returned list.
            Log.Error(e, "Static mappings for nations and flags were not read.");
 }
          return mappings;
        }

        private List<TargetIntIdsMapping> LoadTargetIdentMappingsFromResource()
        {
            var mappings = new List<TargetIntIdsMapping>();

            try
            {
                using (var stream = typeof(StaticResourceMappings).Assembly.GetManifestResourceStream("ResourceServer.Common.Mappings.targets_ids_mapping.createdmappingstargets.csv"))
                {
                    // Unlike the nation table, a missing resource here returns an empty list
                    // without logging.
                    if (stream == null)
                        return mappings;

                    using (var sr = new StreamReader(stream))
                    using (var csv = new CsvReader(sr, CultureInfo.InvariantCulture, false))
                    {
                        var records = csv.GetRecords<TargetIntIdsMapping>();

                        foreach (var rec in records)
                        {
                            mappings.Add(rec);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "Static mappings for legacy target idents were not read");
            }
            return mappings;
        }
        #endregion
    }
}
