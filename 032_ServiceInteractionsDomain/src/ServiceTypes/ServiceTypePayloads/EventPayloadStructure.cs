/*
 * Pairs an event payload with its time as public fields.
 */
using System;

namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
	internal class EventPayloadStructure<TEventObject>
	{
		public DateTimeOffset Time;
		public TEventObject Properties;
	}
}
