/*
 * One parameter result: an X/Y position in metres, the number of shots it covers, its type, a
 * validity flag, and data type and version strings.
 */
namespace StyxModels
{
    public class StyxParameterresult
    {
        public float XInM { get; set; }
        public float YInM { get; set; }
        public int NrOfShots { get; set; }
        public string ParameterResultType { get; set; }
        public bool ResultValid { get; set; }
        public string ResultDataType { get; set; }
        public string ProductVersion { get; set; }
    }
}
