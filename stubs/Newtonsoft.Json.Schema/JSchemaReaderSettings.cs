// Stands in for JSchemaReaderSettings of the Newtonsoft.Json.Schema package (not used, AGPL):
// the resolver and base URI that JSchema.Load uses for "$ref"s.

namespace Newtonsoft.Json.Schema;

public class JSchemaReaderSettings
{
    public JSchemaResolver? Resolver { get; set; }

    public Uri? BaseUri { get; set; }
}
