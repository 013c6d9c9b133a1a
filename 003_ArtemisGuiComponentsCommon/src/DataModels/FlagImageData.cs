/*
 * Pairs an image type with its image data string, which starts empty.
 */
using System.Text.Json.Serialization;

namespace Artemis.GuiComponents.Common.DataModels
{
    public class FlagImageData
    {
        public ImageType ImageType { get; set; }

        public string ImageData { get; set; } = string.Empty;
    }
}
