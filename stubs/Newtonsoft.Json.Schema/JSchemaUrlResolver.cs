// Stands in for JSchemaResolver and JSchemaUrlResolver of the Newtonsoft.Json.Schema package (not
// used, AGPL): fetch the text of a referenced schema from a file or web address.

namespace Newtonsoft.Json.Schema;

public abstract class JSchemaResolver
{
    internal abstract Task<string> GetSchemaTextAsync(Uri uri, CancellationToken cancellationToken);
}

public class JSchemaUrlResolver : JSchemaResolver
{
    private static readonly HttpClient HttpClient = new();

    internal override Task<string> GetSchemaTextAsync(Uri uri, CancellationToken cancellationToken)
    {
        return uri.IsFile
            ? File.ReadAllTextAsync(uri.LocalPath, cancellationToken)
            : HttpClient.GetStringAsync(uri, cancellationToken);
    }
}
