/*
 * Two-state upload switch; Deactivated is zero, so it is the default value.
 */
namespace Telvedor.Common.RangeLive;

public enum RangeLiveResultsUploadStatus
{
    Deactivated,
    Activated
}
