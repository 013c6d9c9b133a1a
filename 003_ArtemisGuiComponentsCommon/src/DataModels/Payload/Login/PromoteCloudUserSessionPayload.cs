/*
 * Carries the cloud auth model used to promote a user session.
 */
using Artemis.Common.DataModels.SCloud;

namespace Artemis.GuiComponents.Common.DataModels.Payload.Login;

public class PromoteCloudUserSessionPayload
{
    public SCloudAuthModel SCloudAuth { get; set; }
}
