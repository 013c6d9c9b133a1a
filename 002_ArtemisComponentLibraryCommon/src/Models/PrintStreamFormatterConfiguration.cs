/*
 * Print formatting settings. Width and sighter printing have defaults, while the column format
 * takes its enum default.
 */
namespace Artemis.ComponentLibrary.Common.Models
{
    public class PrintStreamFormatterConfiguration
    {
        public ColumnFormatType ColumnFormat { get; set; }

        public int PrintWidth { get; set; } = 68;

        public bool PrintSighters { get; set; } = true;
    }
}
