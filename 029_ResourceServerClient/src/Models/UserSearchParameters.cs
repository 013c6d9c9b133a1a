/*
 * Identifies a user by database Guid, user id and organization.
 */
using System;

namespace ResourceServer.Client.Models;

public class UserSearchParameters
{
    public Guid UserDbId { get; set; }
    public string UserId { get; set; }
    public Guid OrganizationId { get; set; }
}
