/*
 * Loads a vendor's style settings from JSON files and turns picture files into base64 strings for
 * the GUI. GetStylesPayload reads the style file chosen by VendorId and fills the shared
 * QmlStylesPayload section by section. Color names are resolved through the color definitions
 * file, which is read when the service is constructed. GetPictureBase64 reads the Pictures list
 * that GetStylesPayload fills, so it finds device entries only after that call. It writes the
 * loaded pictures and resolved colors into the public properties, and logs failures to read a
 * picture file instead of throwing them to the caller.
 */
using Framework.Json.SystemText;
using Telvedor.GuiComponents.Common.Interfaces;
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;
using Telvedor.GuiComponents.Common.Types;
using Telvedor.GuiComponents.Common.Types.Styles;
using Telvedor.Services.VendorTheme;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Telvedor.GuiComponents.Common
{
    public class StyleSettingsService : IStyleSettingsService
    {
        /// <summary>
        /// Created once and reused: GetStylesPayload writes sections into this same instance and
        /// returns it, so a section absent from the style file keeps whatever a previous call or
        /// the default left there.
        /// </summary>
        public QmlStylesPayload QmlStylesPayload { get; } = new QmlStylesPayload();
        /// <summary>
        /// These outputs are filled by GetPictureBase64. The lists and
        /// TargetPictureData.BackgroundPictureBase64 are only appended to in this class, so a
        /// second call adds to the first call's entries, while the string properties are
        /// overwritten.
        /// </summary>
        public List<string> BackgroundPicture { get; private set; } = new List<string>();
        public string BackgroundPictureColor { get; private set; } = string.Empty;
        public string SplashPicture { get; private set; } = string.Empty;
        public List<string> SpecificLogos { get; private set; } = new List<string>();
        public string SupportUrl { get; private set; } = string.Empty;
        public TargetPictureData TargetPictureData { get; private set; } = new TargetPictureData();

        /// <summary>
        /// Parsed once when the service is constructed; a missing or malformed definitions file
        /// makes construction throw. Keys are color names, and values are the text that replaces
        /// those names in GetRgbCode and MapColors.
        /// </summary>
        private readonly Dictionary<string, string> _colorDefinitions = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(VendorStyleConstants.ColorDefinitionsFile));
        /// <summary>
        /// Selects the vendor by its integer value, used as an index into
        /// VendorStyleConstants.StylePaths and VendorImageDirs.
        /// </summary>
        public Vendor VendorId { get; set; }
        /// <summary>
        /// Checked by GetPictureBase64 before loading the splash picture; when false, SplashPicture
        /// keeps its previous value.
        /// </summary>
        public bool LoadSplashPicture { get; set; }

        /// <summary>
        /// Dispatches each top-level property of the style file by exact name; names other than the
        /// four cases are ignored. Each section is turned back into raw JSON text with
        /// Value.ToString() and deserialized on its own with the shared options.
        /// </summary>
        public QmlStylesPayload GetStylesPayload()
        {
            var text = File.ReadAllText(VendorStyleConstants.StylePaths[(int)VendorId]);
            var document = JsonDocument.Parse(text);

            foreach (var settingsElement in document.RootElement.EnumerateObject())
            {
                var settings = settingsElement.Name;

                switch ( settings)
                {
                    case "Pictures":
                        QmlStylesPayload.Pictures = JsonSerializer.Deserialize<List<Picture>>(settingsElement.Value.ToString(), SystemTextOptions.Options);
                        break;
                    case "Colors":
                        // Colors are handled in two steps: the section is read into a
                        // name-to-string map, MapColors resolves the names, and the resulting JSON
                        // is then deserialized into Colors.
                        var colors = JsonSerializer.Deserialize<Dictionary<string, string>>(settingsElement.Value.ToString(), SystemTextOptions.Options);
                        QmlStylesPayload.Colors = JsonSerializer.Deserialize<Colors>(MapColors(colors), SystemTextOptions.Options);
                        break;
                    case "Styles":
                        QmlStylesPayload.Styles = JsonSerializer.Deserialize<Types.Styles.Styles>(settingsElement.Value.ToString(), SystemTextOptions.Options);
                        break;
                    case "PopupSettings":
                        QmlStylesPayload.PopupSettings = JsonSerializer.Deserialize<PopupSettings>(settingsElement.Value.ToString(), SystemTextOptions.Options);
                        break;
                }
            }

            // Runs after the loop, so SupportUrl reflects the PopupSettings section just read, or
            // the payload's existing PopupSettings when the file has none.
            SupportUrl = QmlStylesPayload.PopupSettings.QrCodeBaseUrl;

            return QmlStylesPayload;
        }

        /// <summary>
        /// Picks entries whose LimaniDevice matches both id and licence exactly, with licence
        /// defaulting to an empty string. If several match, the last one's values win because each
        /// iteration overwrites the locals. With no match the lists stay empty, nothing is loaded,
        /// both colors become "transparent" and the interval is 0.
        /// </summary>
        public void GetPictureBase64(string id, string licence = "", bool withContentType = false)
        {
            // Picture paths are built by plain concatenation with this directory, so the directory
            // string must end with a separator.
            var styleDirectory = VendorStyleConstants.VendorImageDirs[(int)VendorId];
            var backgroundPicture = new List<string>();
            var splashScreenPicture = string.Empty;
            var backgroundColor = string.Empty;
            var specificLogos = new List<string>();
            var targetPictureBackground = new List<string>();
            var targetPictureColor = string.Empty;
            var targetPictureInterval = 0;

            foreach (var device in QmlStylesPayload.Pictures.Where(elem => elem.LimaniDevice.Id == id && elem.LimaniDevice.Licence == licence))
            {
                backgroundPicture = device.LimaniDevice.BackgroundPicture;
                splashScreenPicture = device.LimaniDevice.SplashscreenPicture;
                backgroundColor = device.LimaniDevice.BackgroundPictureColor;
                specificLogos = device.LimaniDevice.SpecificLogos;
                targetPictureBackground = device.LimaniDevice.TargetPicture.BackgroundPicture;
                targetPictureColor = device.LimaniDevice.TargetPicture.BackgroundPictureColor;
                targetPictureInterval = device.LimaniDevice.TargetPicture.IntervalInMs;
            }

            // A failing LoadFile throws StyleSettingsException, which the catch below logs, and
            // every step after the failure is skipped. If the second of two background files
            // fails, the first stays in BackgroundPicture, but the splash, colors, logos and
            // target data are not updated.
            try
            {
                if (backgroundPicture.Count > 0)
                {
                    foreach (var backgroundPictureElement in backgroundPicture)
                    {
                        BackgroundPicture.Add(LoadFile(styleDirectory + backgroundPictureElement, withContentType, "background"));
                    }
                }

                // "none" is compared case-insensitively here through ToLower.
                if (!string.IsNullOrEmpty(splashScreenPicture) && splashScreenPicture.ToLower() != "none" && LoadSplashPicture)
                {
                    SplashPicture = LoadFile(styleDirectory + splashScreenPicture, withContentType, "splash screen");
                }

                // Here "none" must match exactly, so "None" goes through GetRgbCode instead of
                // giving "transparent".
                BackgroundPictureColor = backgroundColor == "none" || string.IsNullOrEmpty(backgroundColor) ? "transparent" : GetRgbCode(backgroundColor);

                if (specificLogos.Count > 0)
                {
                    foreach (var logoElement in specificLogos)
                    {
                        SpecificLogos.Add(LoadFile(styleDirectory + logoElement, withContentType, "logo"));
                    }
                }

                TargetPictureData.BackgroundPictureColor = targetPictureColor == "none" || string.IsNullOrEmpty(targetPictureColor) ? "transparent" : GetRgbCode(targetPictureColor);
                TargetPictureData.IntervalinMs = targetPictureInterval;

                // Target picture backgrounds are loaded from the listed path as given, without the
                // styleDirectory prefix used above.
                foreach (var element in targetPictureBackground)
                {
                    TargetPictureData.BackgroundPictureBase64.Add(LoadFile(element, withContentType, "target picture background"));
                }
            }
            catch (StyleSettingsException e)
            {
                Log.Error("{Message}", e.Message);
            }
        }

        /// <summary>
        /// Returns a "#"-prefixed value unchanged; otherwise it returns the definition for an exact
        /// key match. For example, "#00FF00" gives "#00FF00", and a name absent from
        /// _colorDefinitions gives an empty string.
        /// </summary>
        private string GetRgbCode(string colorText)
        {
            if (colorText.StartsWith("#"))
            {
                return colorText;
            }

            var rgbCode = string.Empty;

            foreach (var value in _colorDefinitions.Where(value => colorText == value.Key))
            {
                rgbCode = value.Value;
            }

            return rgbCode;
        }

        /// <summary>
        /// Reads the whole file and base64-encodes it. With withContent set, it prefixes a data URI
        /// built from the extension without its dot: "logo.png" gives "data:image/png;base64,…".
        /// Any exception is rethrown as StyleSettingsException naming the picture type and path.
        /// </summary>
        private static string LoadFile(string filePath, bool withContent, string pictureType)
        {
            string value;

            try
            {
                var base64Encoded = Convert.ToBase64String(File.ReadAllBytes(filePath));

                if (withContent)
                {
                    var fileInfo = new FileInfo(filePath);
                    var extension = fileInfo.Extension;
                    var imageType = string.Empty;
                    extension = extension.Replace(".", "");

                    // Case-sensitive: "icon.svg" gives "data:image/svg+xml;base64,…", but ".SVG"
                    // gets no "+xml".
                    if (extension == "svg")
                    {
                        imageType = "+xml";
                    }

                    var builder = new StringBuilder();
                    builder.Append("data:image/")
                        .Append(extension)
                        .Append(imageType)
                        .Append(";base64,");
                    builder.Append(base64Encoded);
                    value = builder.ToString();
                }
                else
                {
                    value = base64Encoded;
                }
            }
            catch (Exception e)
            {
                throw new StyleSettingsException(pictureType + " picture: " + filePath + " can not be loaded: " + e.Message);
            }

            return value;
        }

        /// <summary>
        /// A value that does not start with "#" and equals a definition key is replaced by that
        /// definition; other values stay as they are. The loop walks a ToList snapshot while
        /// writing replacements into colors. The map is then serialized back to JSON for
        /// deserialization into Colors.
        /// </summary>
        private string MapColors(Dictionary<string, string> colors)
        {
            foreach (var color in colors.ToList())
            {
                foreach (var colorDefinition in _colorDefinitions.Where(colorDefinition => color.Value == colorDefinition.Key && !color.Value.StartsWith("#")))
                {
                    colors[color.Key] = colorDefinition.Value;
                }
            }

            return JsonSerializer.Serialize(colors, SystemTextOptions.Options);
        }
    }
}
