using Artemis.Common.TypeDefinitions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Artemis.Common.DataModels
{
    /// <summary>
    /// A ScoreMethod is a descriptor out of which a specific Artemis.Common.Interfaces.IScore object can be created
    /// </summary>
    public class ScoreMethod
    {
        /// <summary>
        /// Unique id of the Scoremethod descriptor
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Known name of the ScoreMethod
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Typename of the class to be instantiated that implements Artemis.Common.Interfaces.IScore)
        /// </summary>
        public string ScoringClass { get; set; } = string.Empty;

        /// <summary>
        /// Name of a static Method that will be called to create a specific score object
        /// </summary>
        public string MethodName { get; set; } = String.Empty;

        /// <summary>
        /// A JObject of parameters that will be passed to the score object creator method (MethodName)
        /// </summary>
        public JObject Parameters { get; set; } = new JObject();

        /// <summary>
        /// The default score format for live scores.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ScoreFormatEnum ScoreFormat { get; set; }
    }
}
