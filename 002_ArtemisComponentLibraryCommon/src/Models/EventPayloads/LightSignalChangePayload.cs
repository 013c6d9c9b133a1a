/*
 * State defaults to Off, its first enum member, and TimeOfChange to DateTimeOffset.MinValue until
 * set.
 */
namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class LightSignalChangePayload
    {
        public enum LightSignalState { Off, Red, Green }
        public LightSignalState State { get;set;}
        public DateTimeOffset TimeOfChange { get; set; } = DateTimeOffset.MinValue;
    }
}
