/*
 * Remote control of a menu. Its methods move the selection up or down, execute the selection, show
 * the menu, toggle a call icon and set availability, and events are named for the same actions.
 * Active, CallIconActive and IsRemoteControlAvailable hold the current states.
 */
using System;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IRemoteControlMenuController
    {
        // Events
        event EventHandler ActiveChanged;

        event EventHandler MenuSelectionUpPressed;

        event EventHandler MenuSelectionDownPressed;

        event EventHandler MenuSelectionPressed;

        event EventHandler ShowCallIconChanged;

        event EventHandler RemoteControlAvailableChanged;

        // Properties
        bool Active { get; }

        bool CallIconActive { get; }

        bool IsRemoteControlAvailable { get; }

        // Methods
        void MenuSelectionDown();

        void MenuSelectionUp();

        void ShowMenu(bool active);

        void ExecuteMenuSelection();

        void ShowCallIcon(bool showCallIcon);

        void RemoteControlAvailable(bool available);
    }
}
