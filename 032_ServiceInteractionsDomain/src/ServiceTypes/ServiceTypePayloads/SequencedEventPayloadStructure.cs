/*
 * An event payload with its time and the sequence number it was given.
 */
using System;

namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
	internal class SequencedEventPayloadStructure<TEventObject>
	{
		public int SequenceNumber;
		public DateTimeOffset Time;
		public TEventObject Properties;
	}
}
