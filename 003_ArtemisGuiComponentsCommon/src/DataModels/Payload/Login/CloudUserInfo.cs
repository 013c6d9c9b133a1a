/*
 * Cloud user details: email, cloud auth model and organization memberships. Every property is
 * initialised, to an empty string, a new auth model and an empty list.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.SCloud;
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.Login;

public class CloudUserInfo
{
    public string Email { get; set; } = string.Empty;

    public SCloudAuthModel SCloudAuth { get; set; } = new SCloudAuthModel();

    public List<MemberDataModel> Organizations { get; set; } = new List<MemberDataModel>();
}
