using Artemis.Common.TypeDefinitions;
using Newtonsoft.Json;

namespace Artemis.Common.DataModels
{
    /// <summary>
    /// Score object that can be used for live ranking or be persended in the store publicscore
    /// </summary>
    public class Score
    {
        /// <summary>
        /// The unique identifier of teh scoremethod used to generate this score
        /// </summary>
        public Guid ScoreMethodId { get; set; }

        /// <summary>
        /// The name of the scoremetjod,for display purpose only
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// when constructing a live score, a score can have property overwritting format. If not set it is ignored, when restoring a score it is used.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ScoreFormatEnum ScoreFormat { get; set; }

        /// <summary>
        /// The computed score (value)
        /// </summary>
        public decimal Value { get; set; }

        /// <summary>
        /// Sum of maximum points which can be achieved (MaximumScore) 
        /// </summary>
        public decimal? MaximumScore { get; set; }

        /// <summary>
        /// Some scores wish to return a literal value string (-M,-/, etc) then use this property to store that value.
        /// Within a shot skipmissedShots needs to be used to store this value too.
        /// </summary>
        public string StringValue { get; set; } = string.Empty;

        /// <summary>
        /// Format the score property value to a user friendly, display acceptable format.
        /// </summary>
        /// <returns>An display minimized value string that gives readers and overview of the score value</returns>
        public string ValueAsFormattedString()
        {
            // A non-empty StringValue takes priority over Value, so literal marks such as -M are
            // returned unchanged and ScoreFormat is not applied.
            if (!String.IsNullOrEmpty(this.StringValue))
            {
                return this.StringValue;
            }
            return ScoreFormater.FormatScore(this.Value, this.ScoreFormat);
        }

        /// <summary>
        /// Format the maximum score property value to a user friendly, display acceptable format with the same number of significant digits and decimals.
        /// </summary>
        /// <returns>an empty string when maximumscore is null or a formatted representation of the maximum score. If the value and maximum score are formatted the number of decimals are are formatted equally.</returns>
        public string MaximumScoreAsFormattedString()
        {
            // A missing maximum yields an empty string, not a formatted zero.
            if (!MaximumScore.HasValue)
            {
                return String.Empty;
            }
            // This uses the same ScoreFormat as Value, so both strings come out with the same
            // number of decimals.
            return ScoreFormater.FormatScore(MaximumScore.Value, this.ScoreFormat);
        }

        /// <summary>
        /// Return a user friendly, display acceptable format. Overrides the default to string call
        /// </summary>
        /// <returns> a formatted value string</returns>
        public override string ToString()
        {
            // Any display code that relies on ToString also gets the StringValue override.
            return ValueAsFormattedString();
        }
    }
}
