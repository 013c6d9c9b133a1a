/*
 * Converts a WPF binding into translated text: the binding's ConverterParameter is the translation
 * key and the bound value is ignored. The language is read from configuration on every call, and
 * conversion works in one direction only.
 */
using Localisation.Interface;
using Microsoft.Extensions.Configuration;
using System;
using System.Windows;

namespace FsaDataRecorderStyx.Helpers
{
    public class XamlTranslator : System.Windows.Data.IValueConverter
    {
        private readonly IConfiguration _config;
        private readonly ILocalisation _loc;

        public XamlTranslator(
            IConfiguration config,
            ILocalisation loc)
        {
            _config = config;
            _loc = loc;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Get language from appsettings.json
            string language = "de";
            // Uses the configured AppSettings:FallbackLanguage when it is set and non-empty, and
            // otherwise keeps "de".
            string fallbackLanguage = _config.GetValue<string>("AppSettings:FallbackLanguage");
            if (!string.IsNullOrEmpty(fallbackLanguage)){
                language = fallbackLanguage;
            }

            // A null or non-string parameter yields an empty string rather than an error.
            if (parameter == null)
            {
                return string.Empty;
            }
            else if (parameter is string)
            {
                return _loc.Translate(language, (string)parameter);
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
