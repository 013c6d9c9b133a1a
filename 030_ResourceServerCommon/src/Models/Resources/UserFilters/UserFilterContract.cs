/*
 * Describes a saved user filter made of criteria lists for organizations, groups, classes, nations
 * and genders, plus age ranges and its package ownership. Each list item pairs an id with a
 * display name. The constructor starts all six lists empty, so an absent criterion shows as an
 * empty list, not null.
 */
using System;
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.UserFilters
{
    public class UserFilterContract
    {
        public UserFilterContract()
        {
            Organizations = new List<OrganizationItem>();
            Groups = new List<GroupsItem>();
            Classes = new List<ClassItem>();
            Genders = new List<GenderItem>();
            Ages = new List<AgeItem>();
            Nations = new List<NationItem>();
        }

        /// <summary>
        /// Nullable, so a filter may carry no id.
        /// </summary>
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string PackageName { get; set; }
        public bool SystemPackage { get; set; }

        /// <summary>
        /// Derived rather than stored: a filter in a system package reports false and any other
        /// reports true, so this value always follows SystemPackage.
        /// </summary>
        public bool CanBeDeleted
        {
            get { return !SystemPackage; }
        }

        public List<OrganizationItem> Organizations { get; set; }

        public List<GroupsItem> Groups { get; set; }
        public List<ClassItem> Classes { get; set; }
        public List<NationItem> Nations { get; set; }

        public List<GenderItem> Genders { get; set; }
        public List<AgeItem> Ages { get; set; }

        public class OrganizationItem
        {
            public Guid OrganizationId { get; set; }
            public string OrganizationName { get; set; }
        }

        public class GroupsItem
        {
            public Guid GroupId { get; set; }
            public string GroupName { get; set; }
        }

        public class ClassItem
        {
            public Guid ClassId { get; set; }
            public string ClassName { get; set; }
        }

        public class NationItem
        {
            public Guid NationId { get; set; }
            public string NationName { get; set; }
        }

        public class GenderItem
        {
            public Guid GenderId { get; set; }
            public string GenderName { get; set; }
        }

        /// <summary>
        /// Unlike the other items, an age range carries no id, only its From and To bounds.
        /// </summary>
        public class AgeItem
        {
            public int From { get; set; }
            public int To { get; set; }
        }
    }
}
