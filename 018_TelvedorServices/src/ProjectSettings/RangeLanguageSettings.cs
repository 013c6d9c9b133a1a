/*
 * Settings holder for the range language, defaulting to the "en" fallback identifier.
 */
namespace Telvedor.Services.ProjectSettings
{
    public class RangeLanguageSettings
    {
        public string RangeLanguageIdentifier { get; set; } = "en";
    }
}
