/*
 * One score under a named method, kept both as text and as a float.
 */
namespace StyxModels
{
    public class StyxScoreobject
    {
        public string ScoreMethodId { get; set; }
        public string Name { get; set; }
        public string ScoreFormat { get; set; }
        public string StringValue { get; set; }
        public float Value { get; set; }
        /// <summary>
        /// Nullable, so a score may have no maximum, while Value, a plain float, can't be null.
        /// </summary>
        public float? MaximumScore { get; set; }
    }
}
