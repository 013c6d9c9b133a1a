/*
 * Turns the wink action into an event.
 */
using System;
using System.Threading.Tasks;

namespace RangeConfigurator.Common.Models.Wink
{
    public class WinkerDelegate : IWinker
    {
        public event EventHandler WinkRequested;

        /// <summary>
        /// Each call of the returned function raises WinkRequested synchronously and returns a
        /// completed task; with no subscribers it does nothing.
        /// </summary>
        public Func<Task> WinkAction => () =>
        {
            WinkRequested?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        };
    }
}
