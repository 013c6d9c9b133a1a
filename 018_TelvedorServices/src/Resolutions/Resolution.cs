/*
 * Describes screen resolutions as width and height strings plus an identifier, with
 * Resolutions.Defaults as the table of built-in sizes. The identifier-only constructor and
 * DefaultString both index that list with the identifier's integer value, so each identifier's
 * number must equal its position in the list.
 */
using Newtonsoft.Json;
using System.Text;

namespace Telvedor.Services.Resolutions
{
    public class Resolution : IResolution
    {
        public ResolutionIdentifier ResolutionIdentifier { get; set; }
        public string WinPx { get; set; }
        public string HinPx { get; set; }

        /// <summary>
        /// Joins the raw strings, e.g. Svga gives "800x600"; excluded from JSON because it is
        /// derived.
        /// </summary>
        [JsonIgnore] public string ResolutionString => WinPx + "x" + HinPx;

        [JsonConstructor]
        public Resolution()
        {
        }

        public Resolution(ResolutionIdentifier resolutionIdentifier, string widthInPixel, string heightInPixel)
        {
            ResolutionIdentifier = resolutionIdentifier;
            WinPx = widthInPixel;
            HinPx = heightInPixel;
        }

        /// <summary>
        /// Leaves ResolutionIdentifier at the enum's default value.
        /// </summary>
        public Resolution(string widthInPixel, string heightInPixel)
        {
            WinPx = widthInPixel;
            HinPx = heightInPixel;
        }

        public Resolution(ResolutionIdentifier id)
        {
            ResolutionIdentifier = id;
            // Copies the values, so later edits to this instance leave the table entry unchanged.
            WinPx = Resolutions.Defaults[(int)id].WinPx;
            HinPx = Resolutions.Defaults[(int)id].HinPx;
        }
    }

    public static class Resolutions
    {
        /// <summary>
        /// DefaultString(Hd720, ":") yields "1280:720".
        /// </summary>
        public static string DefaultString(ResolutionIdentifier id, string spacer = "x")
        {
            StringBuilder s = new StringBuilder();
            s.Append(Defaults[(int) id].WinPx).Append(spacer).Append(Defaults[(int) id].HinPx);
            return s.ToString();
        }
        public static System.Collections.Generic.List<Resolution> Defaults { get; } = new System.Collections.Generic.List<Resolution>
        {
            new Resolution(ResolutionIdentifier.None, "0", "0"),
            new Resolution(ResolutionIdentifier.Svga, "800", "600"),
            new Resolution(ResolutionIdentifier.Hd720, "1280", "720"),
            new Resolution(ResolutionIdentifier.Wxga, "1280", "800"),
            new Resolution(ResolutionIdentifier.FullHd, "1920", "1080"),
            new Resolution(ResolutionIdentifier.Wuxga, "1920", "1200"),
        };
    }
}
