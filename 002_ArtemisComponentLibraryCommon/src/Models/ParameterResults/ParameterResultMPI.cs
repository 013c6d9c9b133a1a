/*
 * Parameter result wrapping an X/Y point in metres plus a shot count. Both renderings convert X
 * and Y to millimetres with two decimals. The line form joins them with a slash and appends the
 * count, while the model form gives three rows. Clone copies the point into a new MpiResult
 * together with the count and validity flag.
 */
using Telvedor.Services.LanguagesAndTranslation;
using Artemis.Common.ShotAnalytics.Models;

namespace Artemis.ComponentLibrary.Common.Models.ParameterResults
{
    public class ParameterResultMPI : ParameterResultAbstract
    {
        /// <summary>
        /// Parameter result
        /// </summary>
        public MpiResult Result { get; set; } = new MpiResult();

        public ParameterResultMPI()
        {
            this.ParameterResultType = "MPI";
        }

        /// <summary>
        /// Number of shots
        /// </summary>
        public int NrOfShots { get; set; }

        public override string ToResultString(ITranslationService translationService)
        {
            // XInM 0.0015 and YInM -0.002 with 10 shots render as "1.50 / -2.00 (" followed by the
            // translated abbreviation and "10)".
            return $"{translationService.Translate("i18n.Generic.Parameter.MPI.Abbreviation", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Millimeter", false)}]: " +
                $"{this.Result.XInM * 1000:F2} / " +
                $"{this.Result.YInM * 1000:F2} ({translationService.Translate("i18n.Reporting.NumberOfShots.Abbreviation", false)} {this.NrOfShots})";
        }

        public override ParameterResultModel ToResultModel(ITranslationService translationService)
        {
            // Row order is X, Y, then shot count; the count is printed unconverted.
            var values = new List<ParameterResultValueItem>
            {
                new ParameterResultValueItem()
                {
                    // A null translation falls back to an empty row name.
                    Name = translationService.Translate("i18n.Generic.Parameter.X", false) ?? "",
                    Value = $"{(this.Result.XInM * 1000):F2}"
                },
                new ParameterResultValueItem()
                {
                    Name = translationService.Translate("i18n.Generic.Parameter.Y", false) ?? "",
                    Value = $"{(this.Result.YInM * 1000):F2}"
                },
                new ParameterResultValueItem()
                {
                    Name = translationService.Translate("i18n.Reporting.NumberOfShots.Abbreviation", false) ?? "",
                    Value = $"{this.NrOfShots}"
                }
            };

            return new ParameterResultModel()
            {
                Name = $"{translationService.Translate("i18n.Generic.Parameter.MPI.Abbreviation", false)} [{translationService.Translate("i18n.Generic.Parameter.Unit.Millimeter", false)}]",
                Values = values
            };
        }

        /// <summary>
        /// ParameterResultType is not copied; the constructor sets it again.
        /// </summary>
        public override ParameterResultAbstract Clone()
        {
            var copy = new ParameterResultMPI()
            {
                ResultValid = this.ResultValid,
                Result = new MpiResult()
                {
                    XInM = this.Result.XInM,
                    YInM = this.Result.YInM
                },
                NrOfShots = this.NrOfShots
            };

            return copy;
        }
    }
}
