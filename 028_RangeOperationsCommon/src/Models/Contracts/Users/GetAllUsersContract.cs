namespace RangeOperations.Common.Models.Contracts.Users
{
    /// <summary>
    /// The users of a participation-groups open-format competition's assignment list.
    /// </summary>
    public class GetAllUsersContract
    {
    }
}
