/*
 * Error record with empty-string defaults and a Guid.Empty correlation id; DateTime is stamped
 * with the local time when the object is created.
 */
namespace Hephaistos.Common.Models;

public class HephaistosError
{
    public Guid CorrelationId { get; set; } = Guid.Empty;
    public string Sender { get; set; } = string.Empty;
    public string ErrorMessage { get; set; } = string.Empty;
    public string Exception { get; set; } = string.Empty;
    public string HephaistosEventType { get; set; } = string.Empty;
    public DateTimeOffset DateTime { get; set; } = DateTimeOffset.Now;
}
