/*
 * Contract for one live connection: opt-in subscriptions to view data, result data and events,
 * cached latest data, sending events, and disposal to release it.
 */
using Hephaistos.Common.Models;
using System;

namespace Hephaistos.ActiveConnection
{
    public interface IActiveConnection : IDisposable
    {
        event EventHandler<string> ViewDataChanged;
        event EventHandler<string> ResultDataChanged;
        event EventHandler<ConnectionState> ConnectionStateChanged;
        event EventHandler<HephaistosEvent> EventFired;

        string CurrentViewData { get; }
        string CurrentResultData { get; }

        void SubscribeToViewData();
        void SubscribeToResultData();
        void SubscribeToEventFeed();
        void SendHephaistosEvent(HephaistosEvent eventData);
    }
}
