/*
 * Holds one imported user row. Names, codes and nullable ids identify the user's organization,
 * nation, class and group, and two derived summaries pick one display value each for organization
 * and nation.
 */
using System;
using CsvHelper.Configuration.Attributes;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportUserModel
    {
        public string OrganizationName { get; set; }// organization name
        public Guid? OrganizationId { get; set; } //organization id

        /// <summary>
        /// CsvHelper's Ignore attribute keeps this derived property out of CSV reading and writing.
        /// </summary>
        [Ignore]
        public string OrganizationSummary
        {
            // Prefers the name, falls back to the id as text, and is null when neither is set; an
            // empty name counts as unset.
            get
            {
                if (!string.IsNullOrEmpty(OrganizationName)) return OrganizationName;
                if (OrganizationId != null) return OrganizationId.ToString();
                return null;
            }
        }

        public string UserId { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string DisplayName { get; set; }
        public string NationName { get; set; } //nation name
        public string DisplayNationName { get; set; }

        public string ISOCode { get; set; }
        public string IOCCode { get; set; }

        [Ignore]
        public string NationSummary
        {
            get
            {
                // Picks the first non-empty value of display name and ISO code; otherwise it
                // returns IOCCode as it is, which may be null or empty. For example, an empty
                // DisplayNationName with ISOCode "DEU" gives "DEU".
                if (!string.IsNullOrEmpty(DisplayNationName)) return DisplayNationName;
                if (!string.IsNullOrEmpty(ISOCode)) return ISOCode;
                return IOCCode;
            }
        }

        public string UserClassName { get; set; } //userclass name
        public string UserClassId { get; set; }

        public string UserGroupName { get; set; } //usergroup name
        public string UserGroupId { get; set; }


        public Guid? ShootingSportsCloudUserId { get; set; }

        public DateTime? DateOfBirth { get; set; }
        public string Gender { get; set; }

        public Guid? UserPictureId { get; set; }

        public string UserPreferredLanguage { get; set; }
    }
}
