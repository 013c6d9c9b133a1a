using System;
using System.Collections.Generic;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary
{
    /// <summary>
    /// Definitions for AthleteMonitorStatus service contracts and naming.
    /// </summary>
    public class AthleteMonitorStatusDefinitions
    {
        /// <summary>
        /// Contract for a single currently displayed error.
        /// Used in the CurrentlyDisplayedErrors state.
        /// </summary>
        public class CurrentlyDisplayedError
        {
            /// <summary>
            /// Unique identifier for this error instance.
            /// </summary>
            public Guid Id { get; set; }
            
            /// <summary>
            /// Timestamp when this error was raised.
            /// </summary>
            public DateTimeOffset RaisedAt { get; set; }
            
            /// <summary>
            /// Identifier of the reported error.
            /// </summary>
            public int ErrorId { get; set; }
            
            /// <summary>
            /// Localized title/message for the error.
            /// </summary>
            public string? Title { get; set; }
            
            /// <summary>
            /// Localized detailed description of the error.
            /// </summary>
            public string? Description { get; set; }
        }

        /// <summary>
        /// Contract for the CurrentlyDisplayedErrors state.
        /// Contains a list of all currently raised errors.
        /// </summary>
        public class CurrentlyDisplayedErrorsContract
        {
            /// <summary>
            /// List of all currently raised errors awaiting display.
            /// </summary>
            public List<CurrentlyDisplayedError> CurrentlyRaisedErrors { get; set; } = new List<CurrentlyDisplayedError>();
        }

        /// <summary>
        /// Contract for the ActiveSpecialStates state.
        /// Contains special state information (e.g., jury call).
        /// </summary>
        public class ActiveSpecialStatesContract
        {
            /// <summary>
            /// Indicates whether a jury call is currently active.
            /// </summary>
            public bool JuryCallActive { get; set; }
        }

        /// <summary>
        /// Service naming constants for AthleteMonitorStatus library.
        /// Defines LibraryName and ObjectNames as const strings.
        /// </summary>
        public static class AthleteMonitorStatusNaming
        {
            /// <summary>
            /// Client and server both resolve objects through these names, so renaming one breaks
            /// the link on both sides.
            /// </summary>
            public const string LibraryName = "AthleteMonitorStatus";

            /// <summary>
            /// Service object names (states).
            /// </summary>
            public static class Objects
            {
                /// <summary>
                /// The object names are identical to their constant names, unlike some other
                /// libraries where they differ.
                /// </summary>
                public const string CurrentlyDisplayedErrors = "CurrentlyDisplayedErrors";
                public const string ActiveSpecialStates = "ActiveSpecialStates";
            }
        }
    }
}
