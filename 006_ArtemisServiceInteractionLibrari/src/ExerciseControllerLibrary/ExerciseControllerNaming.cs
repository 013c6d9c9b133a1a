namespace Artemis.ServiceInteractionLibraries.ExerciseControllerLibrary
{
    /// <summary>
    /// Naming vocabulary for ExerciseController components.
    /// Vocabulary exact replication - no abbreviations allowed.
    /// </summary>
    public static class ExerciseControllerNaming
    {
        /// <summary>
        /// ExerciseController domain name.
        /// </summary>
        public const string DomainName = "exercise";

        /// <summary>
        /// ExerciseController library name.
        /// </summary>
        public const string LibraryName = "ExerciseController";

        /// <summary>
        /// ExerciseController object names.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Shared by the client and server event objects; they must stay equal.
            /// </summary>
            public const string PrintStream = "PrintStream";
        }
    }
}
