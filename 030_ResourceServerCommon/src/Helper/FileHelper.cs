/*
 * Decodes a memory stream's full contents into a string and leaves the caller's stream rewound to
 * position zero.
 */
using System;
using System.IO;
using System.Text;

namespace ResourceServer.Common.Helper
{
    public static class FileHelper
    {
        public static string ReadStringFromStream(MemoryStream stream)
        {
            stream.Position = 0;
            // The reader disposes only this copy, so the caller's stream stays open.
            var newStream = new MemoryStream(stream.ToArray());
            string result = null;

            try
            {
                using (var sr = new StreamReader(newStream, Encoding.Default))
                {
                    result = sr.ReadToEnd();
                }
                stream.Position = 0;
            }
            catch (Exception)
            {
            }

            return result;
        }
    }
}
