/*
 * Score names kept as static fields, read at runtime rather than inlined like constants.
 */
namespace Artemis.ComponentLibrary.Common.Definitions
{
    public static class ArtemisStringDefinitions
    {
        public static string InnerTenScoreName = "InnerTen";
        public static string HitScoreName = "HitScore";
    }
}
