// Stands in for ValidationError and the JToken.IsValid extension of the Newtonsoft.Json.Schema
// package (not used, AGPL). Validation is done by NJsonSchema; its errors are given the shape the
// callers read: Path is the JSON path of the failing token (for a missing required property the
// object that lacks it), Schema the schema that failed.

using Newtonsoft.Json.Linq;
using NJsonSchema.Validation;
using NJsonError = NJsonSchema.Validation.ValidationError;

namespace Newtonsoft.Json.Schema;

public class ValidationError
{
    internal ValidationError(NJsonError error)
    {
        Message = error.Kind == ValidationErrorKind.PropertyRequired
            ? $"Required properties are missing from object: {error.Property}."
            : $"Value {error.Token?.ToString(Formatting.None)} is not valid: {error.Kind}.";
        LineNumber = error.LineNumber;
        LinePosition = error.LinePosition;
        // NJsonSchema writes "#/A.B[0]"; the token's own path is the form SelectToken reads.
        Path = error.Token?.Path ?? error.Path?.TrimStart('#', '/') ?? string.Empty;
        Schema = new JSchema(error.Schema);
    }

    public string Message { get; }

    public int LineNumber { get; }

    public int LinePosition { get; }

    public string Path { get; }

    public JSchema Schema { get; }
}

public static class SchemaExtensions
{
    /// <summary>
    /// Validates the token against the schema; errors holds one entry per failing token (the
    /// alternatives of a oneOf/anyOf are not listed separately).
    /// </summary>
    public static bool IsValid(this JToken source, JSchema schema, out IList<ValidationError> errorMessages)
    {
        errorMessages = schema.Inner.Validate(source).Select(e => new ValidationError(e)).ToList();
        return errorMessages.Count == 0;
    }
}
