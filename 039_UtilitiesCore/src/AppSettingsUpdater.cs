using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using FsaLibrary;

namespace UtilitiesCore
{
    /// <summary>
    /// Writes single values into the recorder's appsettings.json, the file the program reads at
    /// start; a running configuration sees the new value only after a restart.
    /// </summary>
    public static class AppSettingsUpdater
    {
        /// <summary>
        /// The key uses the configuration form "Section:Key"; missing sections are created on the
        /// way down, and the value is stored as a JSON string, which the configuration reads for
        /// any type.
        /// </summary>
        public static void SetValue(string key, string value)
        {
            var filePath = Path.Combine(FsaConstants.GetRecorderDataFolderStyx(), "appsettings.json");
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));

            var json = File.Exists(filePath) ? File.ReadAllText(filePath) : "{}";
            var root = JsonNode.Parse(json, documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }) as JsonObject ?? new JsonObject();

            var sections = key.Split(':');
            var current = root;
            for (int i = 0; i < sections.Length - 1; i++)
            {
                // A value that is no object is replaced, so the path can always be written.
                if (current[sections[i]] is not JsonObject child)
                {
                    child = new JsonObject();
                    current[sections[i]] = child;
                }
                current = child;
            }
            current[sections[^1]] = value;

            File.WriteAllText(filePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
