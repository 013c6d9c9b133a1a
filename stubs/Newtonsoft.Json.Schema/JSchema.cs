// Stands in for JSchema and JSchema.Load of the Newtonsoft.Json.Schema package, which is not used
// (AGPL). The schema is read and validated by NJsonSchema; referenced schema files are fetched
// through the resolver given in the reader settings.

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NJsonSchema;
using NJsonSchemaDocument = NJsonSchema.JsonSchema;

namespace Newtonsoft.Json.Schema;

public class JSchema
{
    internal JSchema(NJsonSchemaDocument schema)
    {
        Inner = schema;
    }

    internal NJsonSchemaDocument Inner { get; }

    /// <summary>
    /// The "default" of the schema (for a "$ref" the one of the referenced schema), as a new token
    /// on each call, or null when it has none.
    /// </summary>
    public JToken? Default => Inner.ActualSchema.Default is { } value ? JToken.FromObject(value) : null;

    /// <summary>
    /// Reads a schema from the reader. Relative "$ref" files are taken relative to settings.BaseUri
    /// and fetched with settings.Resolver; without a resolver an external reference fails to load.
    /// </summary>
    public static JSchema Load(JsonReader reader, JSchemaReaderSettings settings)
    {
        var json = JToken.ReadFrom(reader).ToString(Formatting.None);
        var baseUri = settings.BaseUri;
        var documentPath = baseUri is null ? null : baseUri.IsFile ? baseUri.LocalPath : baseUri.ToString();
        var schema = NJsonSchemaDocument.FromJsonAsync(json, documentPath, root => new ResolverReferenceResolver(root, settings.Resolver))
            .GetAwaiter().GetResult();
        return new JSchema(schema);
    }

    /// <summary>
    /// Hands NJsonSchema's file and URL references to the JSchemaResolver.
    /// </summary>
    private sealed class ResolverReferenceResolver : JsonReferenceResolver
    {
        private readonly JSchemaResolver? _resolver;

        public ResolverReferenceResolver(NJsonSchemaDocument root, JSchemaResolver? resolver)
            : base(new JsonSchemaAppender(root, new DefaultTypeNameGenerator()))
        {
            _resolver = resolver;
        }

        public override Task<NJsonSchema.References.IJsonReference> ResolveFileReferenceAsync(string filePath, CancellationToken cancellationToken = default)
        {
            return LoadAsync(new Uri(Path.GetFullPath(filePath)), filePath, cancellationToken);
        }

        public override Task<NJsonSchema.References.IJsonReference> ResolveUrlReferenceAsync(string url, CancellationToken cancellationToken = default)
        {
            return LoadAsync(new Uri(url), url, cancellationToken);
        }

        private async Task<NJsonSchema.References.IJsonReference> LoadAsync(Uri uri, string documentPath, CancellationToken cancellationToken)
        {
            if (_resolver is null)
            {
                throw new JsonException($"Could not resolve schema reference '{uri}'.");
            }

            var text = await _resolver.GetSchemaTextAsync(uri, cancellationToken).ConfigureAwait(false);
            return await NJsonSchemaDocument.FromJsonAsync(text, documentPath, _ => this, cancellationToken).ConfigureAwait(false);
        }
    }
}
