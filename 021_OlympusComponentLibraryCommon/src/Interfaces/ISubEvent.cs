/*
 * A sub-event has the base event contract and also signals when it has finished.
 */
using Artemis.Common.DataModels;
using System;
using System.Text.Json.Serialization;
using Olympus.ComponentLibrary.Common.Models.RankingData;
using Olympus.ComponentLibrary.Common.Models;

namespace Olympus.ComponentLibrary.Common.Interfaces
{
    public interface ISubEvent : IOlympusEventBase
    {
        public event EventHandler SubEventFinished;
    }
}
