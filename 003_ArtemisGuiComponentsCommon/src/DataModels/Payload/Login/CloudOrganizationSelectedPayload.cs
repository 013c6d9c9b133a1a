/*
 * Pairs the selected organization's member data with the cloud auth model; both start null.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.SCloud;

namespace Artemis.GuiComponents.Common.DataModels.Payload.Login;

public class CloudOrganizationSelectedPayload
{
    public MemberDataModel Member { get; set; }

    public SCloudAuthModel SCloudAuth { get; set; }
}
