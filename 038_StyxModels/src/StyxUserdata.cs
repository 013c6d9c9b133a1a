/*
 * Identifies a user through cloud, member, organization and display ids, a default-user flag,
 * names, team, club, class, group, organization and nation codes. Every property is a string
 * except IsDefaultUser.
 */
namespace StyxModels
{
    public class StyxUserdata
    {
        public string ShootingSportsCloudId { get; set; }
        public string MemberId { get; set; }
        public string OrganizationId { get; set; }
        public bool IsDefaultUser { get; set; }
        public string UserDisplayId { get; set; }
        public string Team { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        /// <summary>
        /// Held separately from Name and FirstName; nothing here builds it from them.
        /// </summary>
        public string DisplayName { get; set; }
        public string Club { get; set; }
        public string Class { get; set; }
        public string UserGroup { get; set; }
        public string Organization { get; set; }
        /// <summary>
        /// Two nation code strings plus a display form, each set on its own with no check that they
        /// agree.
        /// </summary>
        public string NationISO { get; set; }
        public string NationIOC { get; set; }
        public string DisplayNation { get; set; }
    }
}
