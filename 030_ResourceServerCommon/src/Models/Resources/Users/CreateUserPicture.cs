/*
 * Identifies a user picture by an identifier and an organization id, both strings.
 */
using System;

namespace ResourceServer.Common.Models.Resources.Users
{
    public class CreateUserPicture
    {

        public string OrganizationId { get; set; }
        public string Identifier { get; set; }

        /// <summary>
        /// Renders two lines, identifier first, separated by the platform newline; null values show
        /// as empty text.
        /// </summary>
        public override string ToString()
        {
            return "Identifier: " + Identifier + Environment.NewLine + "OrganizationId: " + OrganizationId;
        }
    }
}
