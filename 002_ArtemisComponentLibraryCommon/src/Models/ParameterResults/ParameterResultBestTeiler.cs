/*
 * Parameter result holding a list of distances in metres. They are shown in millimetres with two
 * decimals, either as one translated line or as a model with one unnamed row per entry. Clone
 * copies the list into a new one, so later changes to the copy leave the source untouched.
 */
using Telvedor.Services.LanguagesAndTranslation;

namespace Artemis.ComponentLibrary.Common.Models.ParameterResults
{
    public class ParameterResultBestTeiler : ParameterResultAbstract
    {
        /// <summary>
        /// Teiler list
        /// </summary>
        public List<double> Teilers { get; set; } = new List<double>();

        public ParameterResultBestTeiler()
        {
            // Clone never copies ParameterResultType; it relies on this constructor to set it
            // again.
            this.ParameterResultType = "Bester Teiler";
        }

        public override string ToResultString(ITranslationService translationService)
        {
            // Each value is multiplied by 1000 with two decimals and the values are joined by
            // commas, so 0.00125 and 0.0031 give "1.25, 3.10". An empty list leaves only the label
            // and the colon.
            return $"{translationService.Translate("i18n.Generic.Parameter.DistanceToCenter", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Millimeter", false)}]: " +
                string.Join(", ", Teilers.Select(x => $"{(x * 1000):F2}").ToArray());
        }

        public override ParameterResultModel ToResultModel(ITranslationService translationService)
        {
            var values = new List<ParameterResultValueItem>();
            foreach (var teiler in Teilers)
            {
                // Rows have empty names because the model's Name already carries the label and
                // unit.
                values.Add(new ParameterResultValueItem()
                {
                    Name = string.Empty,
                    Value = $"{(teiler * 1000):F2}"
                });
            }

            return new ParameterResultModel()
            {
                Name = $"{translationService.Translate("i18n.Generic.Parameter.DistanceToCenter", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Millimeter", false)}]",
                Values = values
            };
        }

        /// <summary>
        /// The validity flag and a new list of the same values are copied.
        /// </summary>
        public override ParameterResultAbstract Clone()
        {
            var copy = new ParameterResultBestTeiler()
            {
                ResultValid = this.ResultValid,
                Teilers = new List<double>(this.Teilers)
            };

            return copy;
        }
    }
}
