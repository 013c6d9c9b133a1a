/*
 * Wraps the cloud user identity model used when attaching an identity.
 */
using Artemis.Common.DataModels.SCloud;

namespace Artemis.GuiComponents.Common.DataModels.Payload.Login;

public class AttachCloudUserIdentityPayload
{
    public AttachCloudUserIdentityModel UserIdentity { get; set; }
}
