/*
 * A state value paired with the time it changed.
 */
using System;

namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
	public class StatePayloadStructure<TState>
	{
		public DateTimeOffset Time { get; set; }
		public TState Properties { get; set; }
	}
}
