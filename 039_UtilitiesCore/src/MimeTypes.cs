/*
 * Maps a file name to a content type by its extension, covering only a fixed list of document and
 * image formats.
 */
using System;
using System.IO;

namespace UtilitiesCore
{
    public class MimeTypes
    {
        public static string GetMimeType(string name)
        {
            // The extension includes its leading dot and is lower-cased, so "Report.PDF" matches
            // ".pdf".
            var extension = Path.GetExtension(name).ToLower();

            switch (extension)
            {
                case ".doc": return "application/msword";
                case ".docx": return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                case ".xls": return "application/vnd.ms-excel";
                case ".xlsx": return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                case ".accdb": return "application/msaccess";
                case ".pdf": return "application/pdf";
                case ".png": return "image/png";
                case ".jpg": return "image/jpeg";
                case ".jpeg": return "image/jpeg";
                case ".gif": return "image/gif";
                // Any other extension, including a name without one, throws rather than returning
                // a generic type.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
