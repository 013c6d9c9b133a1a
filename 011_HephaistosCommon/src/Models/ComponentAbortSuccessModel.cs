/*
 * Success flag that starts true, plus a FailureReason that starts empty.
 */
namespace Hephaistos.Common.Models;
public class ComponentAbortSuccessModel {
	public bool Success { get; set; } = true;

	public string FailureReason { get; set; } = string.Empty;
}
