/*
 * Carries a correlation id, a Succeeded flag that starts true, and exception text.
 */
namespace Hephaistos.Common.Models;

public class HephaistosControllerEventProcessed
{
	public Guid CorrelationId { get; set; }
	public bool Succeeded { get; set; } = true;
	public string Exception { get; set; } = string.Empty;
}
