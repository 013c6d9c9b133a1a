/*
 * Exposes an asynchronous callback as a property that callers invoke and await.
 */
using System;
using System.Threading.Tasks;

namespace RangeConfigurator.Common.Models.Wink
{
    public interface IWinker
    {
        Func<Task> WinkAction { get; }
    }
}
