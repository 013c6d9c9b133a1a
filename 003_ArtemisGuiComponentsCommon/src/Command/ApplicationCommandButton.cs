/*
 * A command button whose payload is a full ApplicationCommand object.
 */
using Artemis.GuiComponents.Common.DataModels;

namespace Artemis.GuiComponents.Common.Command;

public class ApplicationCommandButton : CommandButtonModelAbstract
{
    public ApplicationCommand Payload { get; set; }
}
