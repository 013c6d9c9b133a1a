/*
 * Parameter result for the distance between the two extreme shots, stored in metres along with the
 * shot count. The distance is shown in millimetres with two decimals, either inline with the count
 * in parentheses or as two model rows. Clone copies both values and the validity flag.
 */
using Telvedor.Services.LanguagesAndTranslation;

namespace Artemis.ComponentLibrary.Common.Models.ParameterResults
{
    public class ParameterResultExtremeSpread : ParameterResultAbstract
    {
        public ParameterResultExtremeSpread()
        {
            this.ParameterResultType = "ExtremeSpread";
        }

        /// <summary>
        /// Distance of both extreme shots
        /// </summary>
        public double DistanceInM { get; set; }

        /// <summary>
        /// Number of shots
        /// </summary>
        public int NrOfShots { get; set; }

        public override string ToResultString(ITranslationService translationService)
        {
            // DistanceInM 0.0342 with 5 shots yields "34.20 (" followed by the translated
            // abbreviation and "5)".
            return $"{translationService.Translate("i18n.Generic.Parameter.ES", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Millimeter", false)}]:" +
                   $" {DistanceInM * 1000:F2} ({translationService.Translate("i18n.Reporting.NumberOfShots.Abbreviation", false)} {NrOfShots})";
        }

        public override ParameterResultModel ToResultModel(ITranslationService translationService)
        {
            var values = new List<ParameterResultValueItem>
            {
                new ParameterResultValueItem()
                {
                    // The first row holds the distance, the second the shot count; null
                    // translations become empty names.
                    Name = translationService.Translate("i18n.Generic.Parameter.Distance", false) ?? "",
                    Value = $"{(DistanceInM * 1000):F2}"
                },
                new ParameterResultValueItem()
                {
                    Name = translationService.Translate("i18n.Reporting.NumberOfShots.Abbreviation", false) ?? "",
                    Value = $"{NrOfShots}"
                }
            };

            return new ParameterResultModel()
            {
                Name = $"{translationService.Translate("i18n.Generic.Parameter.ES", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Millimeter", false)}]",
                Values = values
            };
        }

        /// <summary>
        /// ParameterResultType is not copied; the constructor sets it again.
        /// </summary>
        public override ParameterResultAbstract Clone()
        {
            var copy = new ParameterResultExtremeSpread()
            {
                ResultValid = this.ResultValid,
                DistanceInM = this.DistanceInM,
                NrOfShots = this.NrOfShots
            };

            return copy;
        }
    }
}
