/*
 * Holds a firer id, with display name and nation typed as object, so their values need checking
 * before use.
 */
namespace StyxModels
{
    public class StyxLegacyfirerinformation
    {
        public int FirerId { get; set; }
        public object DisplayName { get; set; }
        public object DisplayNation { get; set; }
    }
}
