/*
 * Supplies the position filters and topic appendix that scope requests and topics.
 */
namespace ServiceInteractions.Domain
{
    public interface IPositioning
    {
        string[] GetPositionFilters();
        string GetPositionAppendix();
    }
}
