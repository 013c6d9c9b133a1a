/*
 * Describes a shooter for display: ids, names, club, class, nation codes and personal details.
 * DisplayName and DisplayNation are derived from the other properties unless a non-empty value has
 * been assigned, and the derived value is recomputed on every read.
 */
namespace Artemis.Common.DataModels
{
    public class UserDataModel
    {
        public Guid ShootingSportsCloudId { get; set; } = Guid.Empty;
        public string MemberId { get; set; } = String.Empty;
        public Guid OrganizationId { get; set; } = Guid.Empty;
        public string UserPreferredLanguage { get; set; } = String.Empty;
        public string UserDisplayId { get; set; } = String.Empty;
        public string Team { get; set; } = String.Empty;
        public string Name { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string Club { get; set; } = String.Empty;
        public string Class { get; set; } = String.Empty;
        public string UserGroup { get; set; } = String.Empty;
        public string Organization { get; set; } = String.Empty;
        public string OrganizationCode { get; set; } = String.Empty;
        public string NationISO { get; set; } = String.Empty;
        public string NationIOC { get; set; } = String.Empty;
        public bool IsDefaultUser { get; set; } = false;

        private string _displayName;

        public string DisplayName
        {
            get
            {
                // Assigning null or an empty string brings back the computed form.
                if (!string.IsNullOrEmpty(_displayName))
                    return _displayName;
                return FormatDisplayName();
            }
            set => _displayName = value;
        }

        private string FormatDisplayName()
        {
            // Example: Name "Smith", FirstName "Anna" gives "SMITH Anna"; with only FirstName set
            // the result starts with a space, " Anna".
            if (!string.IsNullOrEmpty(Name) || !string.IsNullOrEmpty(FirstName))
                return Name?.ToUpperInvariant() + " " + FirstName;
            return string.Empty;
        }

        public Guid? OrganizationPicture { get; set; }
        public int? Age { get; set; }
        public string Gender { get; set; }
        public string GenderTranslated { get; set; }
        public DateTime? DateOfBirth { get; set; }

        private string _displayNation;

        public string DisplayNation
        {
            get
            {
                // Preference order: assigned value, then IOC code, then ISO code, otherwise an
                // empty string.
                if (!string.IsNullOrEmpty(_displayNation)) return _displayNation;
                if (!string.IsNullOrEmpty(NationIOC)) return NationIOC;
                if (!string.IsNullOrEmpty(NationISO)) return NationISO;
                return String.Empty;
            }
            set => _displayNation = value;
        }
    }
}
