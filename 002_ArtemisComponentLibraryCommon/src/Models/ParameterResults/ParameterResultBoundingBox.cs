/*
 * Parameter result wrapping a bounding box given by minimum and maximum X and Y in metres.
 * ToResultString and ToResultModel both derive the centre, width and height from those four bounds
 * in the same way. Both format the results in metres with two decimals, using labels from the
 * translation service. Clone builds a new box from the four bounds, so the copy does not share the
 * Result object with the source.
 */
using Telvedor.Services.LanguagesAndTranslation;
using Artemis.Common.ShotAnalytics.Models;

namespace Artemis.ComponentLibrary.Common.Models.ParameterResults
{
    public class ParameterResultBoundingBox : ParameterResultAbstract
    {
        /// <summary>
        /// Parameter result
        /// </summary>
        public BoundingBoxResult Result { get; set; } = new BoundingBoxResult();

        public ParameterResultBoundingBox()
        {
            this.ParameterResultType = "BoundingBox";
        }

        public override string ToResultString(ITranslationService translationService)
        {
            // The centre is the midpoint of the bounds: MinXInM -0.02 and MaxXInM 0.04 give
            // centerX 0.01.
            var centerX = (this.Result.MaxXInM + this.Result.MinXInM) / 2;
            var centerY = (this.Result.MaxYInM + this.Result.MinYInM) / 2;
            // Width and height are max minus min, 0.06 in the example above; bounds given the
            // other way round produce a negative size.
            var width = this.Result.MaxXInM - this.Result.MinXInM;
            var height = this.Result.MaxYInM - this.Result.MinYInM;

            // Values stay in metres at two decimals, so a width of 0.004 m shows as 0.00.
            return $"{translationService.Translate("i18n.Generic.Parameter.BoundingBox", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Meter", false)}]:" +
               $" {translationService.Translate("i18n.Generic.Parameter.CenterX", false)} {centerX:F2}" +
               $" {translationService.Translate("i18n.Generic.Parameter.CenterY", false)} {centerY:F2}" +
               $" {translationService.Translate("i18n.Generic.Parameter.Width", false)} {width:F2}" +
               $" {translationService.Translate("i18n.Generic.Parameter.Height", false)} {height:F2}";
        }

        public override ParameterResultModel ToResultModel(ITranslationService translationService)
        {
            // Same derivation as in ToResultString; the two must be changed together to keep line
            // and model consistent.
            var centerX = (this.Result.MaxXInM + this.Result.MinXInM) / 2;
            var centerY = (this.Result.MaxYInM + this.Result.MinYInM) / 2;
            var width = this.Result.MaxXInM - this.Result.MinXInM;
            var height = this.Result.MaxYInM - this.Result.MinYInM;

            var values = new List<ParameterResultValueItem>
            {
                new ParameterResultValueItem()
                {
                    // A null translation becomes an empty name, so rows never carry null.
                    Name = translationService.Translate("i18n.Generic.Parameter.CenterX", false) ?? "",
                    Value = $"{centerX:F2}"
                },
                new ParameterResultValueItem()
                {
                    Name = translationService.Translate("i18n.Generic.Parameter.CenterY", false) ?? "",
                    Value = $"{centerY:F2}"
                },
                new ParameterResultValueItem()
                {
                    Name = translationService.Translate("i18n.Generic.Parameter.Width", false) ?? "",
                    Value = $"{width:F2}"
                },
                new ParameterResultValueItem()
                {
                    Name = translationService.Translate("i18n.Generic.Parameter.Height", false) ?? "",
                    Value = $"{height:F2}"
                }
            };

            return new ParameterResultModel()
            {
                Name = $"{translationService.Translate("i18n.Generic.Parameter.BoundingBox", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Meter", false)}]",
                Values = values
            };
        }

        /// <summary>
        /// ParameterResultType is not copied because the constructor sets it.
        /// </summary>
        public override ParameterResultAbstract Clone()
        {
            var copy = new ParameterResultBoundingBox()
            {
                ResultValid = this.ResultValid,
                Result = new BoundingBoxResult()
                {
                    MinXInM = this.Result.MinXInM,
                    MinYInM = this.Result.MinYInM,
                    MaxXInM = this.Result.MaxXInM,
                    MaxYInM = this.Result.MaxYInM
                }
            };

            return copy;
        }
    }
}
