/*
 * Parameter result wrapping a shot cloud given as centre and radius in metres. The line form shows
 * only the diameter, while the model form adds the centre coordinates; both convert to
 * centimetres. Clone creates a new CloudResult with the three values, so the copy shares nothing
 * mutable with the source.
 */
using Telvedor.Services.LanguagesAndTranslation;
using Artemis.Common.ShotAnalytics.Models;

namespace Artemis.ComponentLibrary.Common.Models.ParameterResults
{
    public class ParameterResultCloud : ParameterResultAbstract
    {
        /// <summary>
        /// Parameter result
        /// </summary>
        public CloudResult Result { get; set; } = new CloudResult();

        public ParameterResultCloud()
        {
            this.ParameterResultType = "Cloud";
        }

        public override string ToResultString(ITranslationService translationService)
        {
            // The diameter is twice the radius times 100, with one decimal: a radius of 0.0125 m
            // gives 2.5.
            return $"{translationService.Translate("i18n.Generic.Parameter.Cloud", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Centimeter", false)}]: " +
                $"{translationService.Translate("i18n.Generic.Parameter.Diameter.Sign", false)}{(2 * this.Result.RadiusInM * 100):F1}";
        }

        public override ParameterResultModel ToResultModel(ITranslationService translationService)
        {
            // Rows are ordered centre X, centre Y, then diameter. The centre uses two decimals and
            // the diameter one, so CenterXInM 0.003 shows as 0.30.
            var values = new List<ParameterResultValueItem>
            {
                new ParameterResultValueItem()
                {
                    // A null translation falls back to an empty row name.
                    Name = translationService.Translate("i18n.Generic.Parameter.CenterX", false) ?? "",
                    Value = $"{(this.Result.CenterXInM * 100):F2}"
                },
                new ParameterResultValueItem()
                {
                    Name = translationService.Translate("i18n.Generic.Parameter.CenterY", false) ?? "",
                    Value = $"{(this.Result.CenterYInM * 100):F2}"
                },
                new ParameterResultValueItem()
                {
                    Name = translationService.Translate("i18n.Generic.Parameter.Diameter", false) ?? "",
                    Value = $"{(2 * this.Result.RadiusInM * 100):F1}"
                }
            };

            return new ParameterResultModel()
            {
                Name = $"{translationService.Translate("i18n.Generic.Parameter.Cloud", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Centimeter", false)}]",
                Values = values
            };
        }

        /// <summary>
        /// The validity flag and all three cloud values are copied; the type label comes from the
        /// constructor.
        /// </summary>
        public override ParameterResultAbstract Clone()
        {
            var copy = new ParameterResultCloud()
            {
                ResultValid = this.ResultValid,
                Result = new CloudResult()
                {
                    CenterXInM = this.Result.CenterXInM,
                    CenterYInM = this.Result.CenterYInM,
                    RadiusInM = this.Result.RadiusInM
                }
            };

            return copy;
        }
    }
}
