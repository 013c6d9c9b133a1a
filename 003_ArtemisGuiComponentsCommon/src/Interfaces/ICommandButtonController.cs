/*
 * Executes commands and maintenance commands, each passed as a string.
 */
namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface ICommandButtonController
    {
        // Methods
        void ExecuteCommand(string command);
        void ExecuteMaintenanceCommand(string command);
    }
}
