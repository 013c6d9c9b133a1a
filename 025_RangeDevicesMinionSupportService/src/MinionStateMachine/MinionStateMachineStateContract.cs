namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.MinionStateMachine
{
    /// <summary>
    /// Supplies information about the minion statemachine state 
    /// </summary>
    public class MinionStateMachineStateContract
    {
        /// <summary>
        /// Current selected state of the machine (sorted testscheme e.g.)
        /// </summary>
        public MinionStateMachineEnum State { get; set; }
        /// <summary>
        /// Error message if it occured
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// OPTIONAL: Declaration of the last user which sent a session command
        /// </summary>
        public StateMachineUserEnum StateMachineUser { get; set; } = StateMachineUserEnum.Undefined;


    }
}
