/*
 * A named practice made of StyxGroup entries with its own totals and display strings; its
 * parameter results are untyped objects, unlike StyxGroup's.
 */
namespace StyxModels
{
    public class StyxPractice
    {
        public string PracticeName { get; set; }
        public StyxGroup[] Groups { get; set; }
        public float[] Totals { get; set; }
        public string[] DisplayTotalStrings { get; set; }
        public object[] ParameterResults { get; set; }
    }
}
