/*
 * Maps service names to the name of an installation folder. One lazily created instance reflects
 * over the public constants of ServiceNames and stores each value against its text before the
 * first dot. Get first checks comma-separated names against fixed server lists, then this table,
 * and otherwise returns "other".
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using RangeConfigurator.Common.Exceptions.Service;
namespace RangeConfigurator.Common.ServiceNamingConventions
{
    /// <summary>
    /// For dynamic selection of a directory for installing packages.
    /// </summary>
    public sealed class ServiceNameMappingConvention
    {
        #region Constructor

        private ServiceNameMappingConvention() => LoadList();

        #endregion Constructor

        /// <summary>
        /// Lazy&lt;T&gt; built from a factory defaults to thread-safe execution, so LoadList runs
        /// only once even when the first access is concurrent.
        /// </summary>
        private static readonly Lazy<ServiceNameMappingConvention> Lazy =
           new Lazy<ServiceNameMappingConvention>(() => new ServiceNameMappingConvention());

        public static ServiceNameMappingConvention GetInstance => Lazy.Value;

        static string[] HardcodedServerServicesInfrastructure = {
            "rangesettings", "rangeupdate", "distributedconfigurationhost", "maintenance", "rangeconfigurator", "authorizationserver"
        };

        static string[] HardcodedServerServicesKanopus = {
            "watchtower", "lonrangeproxy", "rangeoperations", "graphics", "resourceserver", "scattwifiworker"
        };

        static string[] HardcodedServerServicesThemelia = {
        };

        #region Data

        /// <summary>
        /// Is a data collection of all applications and their directories in which they are installed.
        /// </summary>
        private Hashtable _mappings;

        #endregion Data

        /// <summary>
        /// Going by reflection in static class ServiceNames.
        /// </summary>
        private void LoadList()
        {
            // Keeps only const fields: literal and not init-only, so static readonly fields are
            // skipped.
            var constants =
              from fi in typeof(ServiceNames)
                  .GetFields(BindingFlags.FlattenHierarchy | BindingFlags.Static | BindingFlags.Public)
              where fi.IsLiteral && !fi.IsInitOnly
              select fi;

            var list = constants.ToList();
            _mappings = new Hashtable();

            foreach (var field in list)
            {
                // A value such as "x.y" is stored under key "x.y" with folder "x". Hashtable.Add
                // throws on a duplicate key, so two constants with equal values would stop
                // construction.
                _mappings.Add(field.GetRawConstantValue(), field.GetRawConstantValue().ToString().Split('.')[0]);
            }
        }

        /// <summary>
        /// Method for determining the folder where the update should be unpacked.
        /// </summary>
        public string Get(string name)
        {
            // Each comma-separated piece is matched exactly and case-sensitively; the lists are
            // checked in order, so a name with pieces from two lists gets the earlier label.
            if ((name.Split(',')).Any(n => HardcodedServerServicesInfrastructure.Contains(n)))
            {
                return "infrastructure server";
            }
            if ((name.Split(',')).Any(n => HardcodedServerServicesKanopus.Contains(n)))
            {
                return "kanopus server";
            }
            if ((name.Split(',')).Any(n => HardcodedServerServicesThemelia.Contains(n)))
            {
                return "themelia server";
            }
            // Keys are whole constant values, so a comma-joined name such as "a,b" never matches
            // here.
            if (_mappings.ContainsKey(name))
            {
                return _mappings[name].ToString();
            }
            return "other";
        }

    }
}
