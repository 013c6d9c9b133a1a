/*
 * A request carrying a list of actions, each with a mode, payload and time; RequestType travels
 * over JSON as the enum name.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
	public class SetActionsPayloadStructure<TSetActionsType>
	{
		[JsonConverter(typeof(JsonStringEnumConverter))]
		public SetActionsRequestTypeEnum RequestType { get; set; }
		public List<ServiceActionContract<TSetActionsType>> Actions { get; set; }
	}

	public class ServiceActionContract<TActionType> 
	{
		public TimedMode Mode { get; set; }
		public TActionType Properties { get; set; }
		/// <summary>
		/// Stays DateTimeOffset.MinValue when not set in code or absent from the JSON.
		/// </summary>
		public DateTimeOffset Time { get; set; } = DateTimeOffset.MinValue;
	}
}
