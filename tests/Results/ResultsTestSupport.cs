/*
 * Gives the result tests a fixed culture and a German translation service whose missing keys fall
 * back to English, and removes the files again on disposal.
 */
using System.Globalization;
using Telvedor.Services.LanguagesAndTranslation;

namespace FsaDataRecorderStyx.Tests.Results;

/// <summary>
/// Writes i18n/en.json and i18n/de.json into the working directory, where LanguagesRepository reads
/// them, and builds the SimpleTranslationService for German over the English fallback. Classes that
/// use it join the working-directory collection so they do not meet other writers of i18n/.
/// </summary>
internal sealed class I18nFiles : IDisposable
{
    public SimpleTranslationService Translation { get; }

    public I18nFiles()
    {
        // The invariant culture makes numbers format with a dot, which is how the tests' expected
        // strings are written; it is set before any text is formatted.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory("i18n");
        File.WriteAllText(Path.Combine("i18n", "en.json"), """
            {
              "i18n.Generic.Parameter.MPI.Abbreviation": "MPI",
              "i18n.Generic.Parameter.Unit.Millimeter": "mm",
              "i18n.Generic.Parameter.Unit.Centimeter": "cm",
              "i18n.Generic.Parameter.Unit.Meter": "m",
              "i18n.Reporting.NumberOfShots.Abbreviation": "shots",
              "i18n.Generic.Parameter.Cloud": "Cloud",
              "i18n.Generic.Parameter.Diameter.Sign": "Ø",
              "i18n.Generic.Parameter.ES": "ES",
              "i18n.Generic.Parameter.BoundingBox": "Box",
              "i18n.Generic.Parameter.CenterX": "cx",
              "i18n.Generic.Parameter.CenterY": "cy",
              "i18n.Generic.Parameter.Width": "w",
              "i18n.Generic.Parameter.Height": "h",
              "i18n.Generic.Parameter.DistanceToCenter": "Distance to centre",
              "i18n.Generic.Parameter.X": "X",
              "i18n.Generic.Parameter.Y": "Y",
              "i18n.Generic.Wind": "Wind"
            }
            """);
        // Only three keys are in German, so every other key the tests use is read from en.json,
        // for example "Wind", "mm" and "cx".
        File.WriteAllText(Path.Combine("i18n", "de.json"), """
            {
              "i18n.Reporting.NumberOfShots.Abbreviation": "Schuss",
              "i18n.Generic.Parameter.DistanceToCenter": "Teiler",
              "i18n.Generic.Parameter.Cloud": "Streukreis"
            }
            """);
        // The range language is fixed at "de", so German is looked up first and English serves the
        // remaining keys.
        Translation = new SimpleTranslationService(new LanguagesRepository(), new RangeLanguage("de"));
    }

    public void Dispose()
    {
        // The service is disposed before the directory is deleted, and the delete is recursive so
        // the folder goes along with both files.
        Translation.Dispose();
        Directory.Delete("i18n", true);
    }

    private sealed class RangeLanguage(string identifier) : ILanguageIdentifierProvider
    {
        public string RangeLanguageIdentifier => identifier;

        /// <summary>
        /// The language never changes, so the event accessors do nothing and keep no subscribers.
        /// </summary>
        public event EventHandler<RangeLanguageChangedEventArgs> RangeLanguageChanged { add { } remove { } }
    }
}
