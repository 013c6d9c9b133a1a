/*
 * Timer state as an int code, a start time and a total duration in whole seconds.
 */
using System;

namespace StyxModels
{
    public class StyxTimerviewdata
    {
        public int State { get; set; }
        public DateTime StartTime { get; set; }
        public int TotalTimeInS { get; set; }
    }
}
