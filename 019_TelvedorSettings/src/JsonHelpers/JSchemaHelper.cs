/*
 * Loads a JSON Schema from a file path through a URL resolver, so that references to other schema
 * files can be followed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Telvedor.Settings.JsonHelpers
{
    public class JSchemaHelper
    {
        public static JSchema LoadSchemaFromFile(string schemaFile)
        {
            var reader = new JsonTextReader(File.OpenText(schemaFile));
            var resolver = new JSchemaUrlResolver();

            var schema = JSchema.Load(reader, new JSchemaReaderSettings
            {
                Resolver = resolver,
                BaseUri = new Uri(string.Concat("file://", schemaFile))
            });

            return schema;
        }
    }
}
