/*
 * Supplies menu data: the main menu items, submenu items keyed by an integer id, and JSON arrays
 * for program control, service and exercise buttons. Each of these collections has its own change
 * event, and Initialization exposes a task for the controller's setup. SetSubMenu takes a submenu
 * id together with item definitions for it.
 */
using Artemis.GuiComponents.Common.TypeDefinitions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IMenuButtonController
    {
        // Properties
        Task Initialization { get; }

        List<MenuItem> MenuItems { get; }

        /// <summary>
        /// ConcurrentDictionary allows reads and writes from several threads without outside
        /// locking.
        /// </summary>
        ConcurrentDictionary<int, List<SubMenuItem>> SubMenuItems { get; }

        JsonArray ProgramControlButtons { get; }

        JsonArray ServiceButtons { get; }

        JsonArray ExerciseItems { get; }

        // Events
        event EventHandler MenuItemsChanged;

        event EventHandler ProgramControlButtonsChanged;

        event EventHandler ServiceButtonsChanged;

        event EventHandler ExerciseItemsChanged;

        event EventHandler SubMenuItemsChanged;

        // Methods
        void SetSubMenu(int subMenuId, List<SubMenuItemDefs> subMenuItem);
    }
}
