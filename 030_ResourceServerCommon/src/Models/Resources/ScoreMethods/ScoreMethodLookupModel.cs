/*
 * Describes one score method as a Text and Value string pair.
 */
namespace ResourceServer.Common.Models.Resources.ScoreMethods
{
    public class ScoreMethodLookupModel
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
