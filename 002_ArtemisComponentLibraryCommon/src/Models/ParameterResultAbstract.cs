using Hephaistos.Common.ResultData;
using Telvedor.Services.LanguagesAndTranslation;

namespace Artemis.ComponentLibrary.Common.Models
{
    /// <summary>
    /// Base for quality parameter results; each subclass sets ParameterResultType in its
    /// constructor and overrides display and cloning.
    /// </summary>
    public abstract class ParameterResultAbstract : HephaistosResultData
    {
        /// <summary>
        /// Result type name
        /// </summary>
        public string ParameterResultType { get; set; }

        /// <summary>
        /// If quality parameter result is valid and shall be calculated
        /// </summary>
        public bool ResultValid { get; set; }

        /// <summary>
        /// Returns an empty string unless overridden, so a subclass without an override shows
        /// nothing.
        /// </summary>
        public virtual string ToResultString(ITranslationService translationService)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns null unless overridden; callers must handle a missing model.
        /// </summary>
        public virtual ParameterResultModel ToResultModel(ITranslationService translationService)
        {
            return null;
        }

        /// <summary>
        /// Returns null unless overridden, so a subclass that skips this override cannot be copied
        /// through the base type.
        /// </summary>
        public virtual ParameterResultAbstract Clone()
        {
            return null;
        }
    }
}
