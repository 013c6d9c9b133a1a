/*
 * Holds the file name suffixes for the usage JSON files: one for development, one for production,
 * plus _proUsage and _hybridUsage.
 */
using Newtonsoft.Json.Schema;

namespace Telvedor.Settings.Models
{
    public static class UsageFileAppendices
    {
        public const string Development = "_developmentUsage.json";
        public const string Production  = "_usage.json";
        public const string ProUsage    = "_proUsage.json";
        public const string HybridUsage = "_hybridUsage.json";
    }

}
