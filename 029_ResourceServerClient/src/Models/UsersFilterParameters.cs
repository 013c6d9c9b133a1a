/*
 * Filter carrying a single user id for user queries.
 */
namespace ResourceServer.Client.Models;

public class UsersFilterParameters
{
    public string UserId { get; set; }
}
