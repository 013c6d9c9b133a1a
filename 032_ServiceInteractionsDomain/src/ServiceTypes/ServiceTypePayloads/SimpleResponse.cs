/*
 * A reply holding only whether a request succeeded.
 */
namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
	internal class SimpleResponse
	{
		public bool Success { get; set; }
	}
}
