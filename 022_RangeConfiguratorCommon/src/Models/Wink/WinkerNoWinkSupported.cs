/*
 * An IWinker whose WinkAction is always null, so callers must test it before invoking.
 */
using System;
using System.Threading.Tasks;

namespace RangeConfigurator.Common.Models.Wink
{
    public class WinkerNoWinkSupported : IWinker
    {
        public Func<Task> WinkAction => null;
    }
}
