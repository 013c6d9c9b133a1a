/*
 * Flattens a settings JSON string into configuration key/value pairs by running it through the
 * standard JSON configuration provider, then exposes the resulting Data dictionary.
 */
using Microsoft.Extensions.Configuration.Json;
using System.Collections.Generic;
using System.IO;

namespace Telvedor.Settings.JsonHelpers
{
    public class TelvedorSettingsJsonConfigurationProvider : JsonConfigurationProvider
    {
        public TelvedorSettingsJsonConfigurationProvider(string telvedorSettings) : base(new JsonConfigurationSource())
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(telvedorSettings);
            writer.Flush();
            // Flush moves the text into the stream and rewinding to 0 lets Load read it from the
            // start; without these steps Load would see no content.
            stream.Position = 0;

            Load(stream);
        }

        public override sealed void Load(Stream stream)
        {
            base.Load(stream);
        }

        public IDictionary<string, string> GetData() => Data;
    }
}
