/*
 * Turns shots, result headers and plain strings into text for a print stream, following the
 * settable Configuration.
 */
using Artemis.Common.DataModels;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults;
using Telvedor.Services.LanguagesAndTranslation;


namespace Artemis.ComponentLibrary.Common.Interfaces
{
    public interface IPrintStreamFormatter
    {
        public PrintStreamFormatterConfiguration Configuration { get; set; }
        /// <summary>
        /// score is optional and is null when omitted.
        /// </summary>
        string FormatShot(ArtemisShot shot, bool alignForPrintout, string score = null);
        string FormatHeader(ExerciseResultData exerciseData, ITranslationService translationService);
        string FormatString(string stringData);
    }
}
