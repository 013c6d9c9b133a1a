/*
 * Contract for tracking many connections keyed by correlation id: it exposes their cached data,
 * forwards events to them, and raises data, event and status changes tagged with the id they came
 * from.
 */
using Hephaistos.Common.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hephaistos.ActiveConnection.ActiveConnectionsContainer
{
    public interface IActiveConnectionsContainer
    {
        event EventHandler<DataChangedModel> ResultDataChanged;
        event EventHandler<DataChangedModel> ViewDataChanged;

        event EventHandler<EventFiredModel> EventFired;

        event EventHandler<StatusChangedModel> ConnectionStatusChanged;

        Task SetCorrelationIdList(List<Guid> correlationIds, ActiveConnectionConnectParameters connectionParameters);

        ActiveConnectionData GetCurrentData(Guid correlationId);

        void SendEvent(Guid correlationId, HephaistosEvent hephaistosEvent);
    }
}
