/*
 * Times a synchronous action or an asynchronous function with a Stopwatch. The async form counts
 * all time until the awaited task completes, and if the call throws, the exception propagates and
 * no time is returned.
 */
using System.Diagnostics;

namespace Telvedor.Common.Measure
{
    public static class StopwatchExtensions
    {
        public static async Task<(TimeSpan executionTime, T result)> MeasureExecutionTime<T>(Func<Task<T>> func)
        {
            var stopwatch = Stopwatch.StartNew();
            T result = await func();
            stopwatch.Stop();
            return (stopwatch.Elapsed, result);
        }

        public static TimeSpan MeasureExecutionTime(Action action)
        {
            var stopwatch = Stopwatch.StartNew();
            action();
            stopwatch.Stop();
            return stopwatch.Elapsed;
        }
    }
}
