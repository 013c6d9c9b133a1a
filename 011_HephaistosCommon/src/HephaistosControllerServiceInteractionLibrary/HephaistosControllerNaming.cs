/*
 * Names the client and server libraries share to address the controller's service objects. Each
 * Objects value comes from nameof, so it matches its constant's own name; for example, EventFired
 * is "EventFired", and renaming a constant changes the name used.
 */
namespace Hephaistos.Common.HephaistosControllerServiceInteractionLibrary;

public static class HephaistosControllerNaming
{
    public const string DomainName = "hephaistos";
    public const string LibraryName = "HephaistosController";

    public static class Objects
    {
        public const string EventFired = nameof(EventFired);
        public const string ErrorFired = nameof(ErrorFired);
        public const string ProcessEvent = nameof(ProcessEvent);
        public const string EventProcessed = nameof(EventProcessed);
        public const string ResultData = nameof(ResultData);
        public const string ViewData = nameof(ViewData);
    }
}
