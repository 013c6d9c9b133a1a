/*
 * Free-form parameter result whose Title is used as a translation key and whose Value is shown as
 * given, with no conversion. Clone copies the title, value and validity flag.
 */
using Telvedor.Services.LanguagesAndTranslation;

namespace Artemis.ComponentLibrary.Common.Models.ParameterResults
{
    public class ParameterResultGeneric : ParameterResultAbstract
    {
        public ParameterResultGeneric()
        {
            this.ParameterResultType = "Generic";
            // Unlike the other shown results, this one starts valid; Clone still copies the
            // source's flag.
            ResultValid = true;
        }

        /// <summary>
        /// Title of quality parameter result
        /// </summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Value of quality parameter result
        /// </summary>
        public string Value { get; set; } = string.Empty;

        public override string ToResultString(ITranslationService translationService)
        {
            // A null translation interpolates as empty text, giving " : value".
            return $"{translationService.Translate(this.Title, false)} : {this.Value}";
        }

        public override ParameterResultModel ToResultModel(ITranslationService translationService)
        {
            var values = new List<ParameterResultValueItem>();
            values.Add(new ParameterResultValueItem()
            {
                Name = translationService.Translate(this.Title, false) ?? "",
                Value = this.Value
            });

            // The heading and its single row carry the same translated title.
            return new ParameterResultModel()
            {
                Name = translationService.Translate(this.Title, false) ?? "",
                Values = values
            };
        }

        public override ParameterResultAbstract Clone()
        {
            var copy = new ParameterResultGeneric()
            {
                ResultValid = this.ResultValid,
                Title = this.Title,
                Value = this.Value
            };

            return copy;
        }
    }
}
