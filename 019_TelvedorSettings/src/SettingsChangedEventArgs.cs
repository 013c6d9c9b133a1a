/*
 * Carries a settings-change notification: a dictionary of changed settings keyed by name, plus a
 * settings object given by the raiser.
 */
using System;
using System.Collections.Generic;

namespace Telvedor.Settings 
{
    public class SettingsChangedEventArgs : EventArgs {
        public Dictionary<string, object> ChangedSettings { get; }
        public object CurrentSettingsObject { get; }

        public SettingsChangedEventArgs(Dictionary<string, object> changedSettings,
            object currentSettingsObject) {
            ChangedSettings = changedSettings;
            CurrentSettingsObject = currentSettingsObject;
        }
    }
}
