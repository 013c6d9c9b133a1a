/*
 * Holds an imported user filter as lists of organization, group, class and gender ids plus age
 * ranges. Unlike UserFilterContract, it carries no names, nations or package data. The constructor
 * starts all five lists empty, so a filter with no criteria has empty lists rather than nulls.
 */
using System;
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.UserFilters
{
    public class ImportUserFilterContract
    {
        public ImportUserFilterContract()
        {
            Organizations = new List<OrganizationItem>();
            Groups = new List<GroupsItem>();
            Classes = new List<ClassItem>();
            Genders = new List<GenderItem>();
            Ages = new List<AgeItem>();
        }

        /// <summary>
        /// Nullable, so an imported filter may come without an id.
        /// </summary>
        public Guid? Id { get; set; }
        public string Name { get; set; }

        public List<OrganizationItem> Organizations { get; set; }

        public List<GroupsItem> Groups { get; set; }
        public List<ClassItem> Classes { get; set; }

        public List<GenderItem> Genders { get; set; }
        public List<AgeItem> Ages { get; set; }

        public class OrganizationItem
        {
            public Guid OrganizationId { get; set; }
        }

        public class GroupsItem
        {
            public Guid GroupId { get; set; }
        }

        public class ClassItem
        {
            public Guid ClassId { get; set; }
        }

        public class GenderItem
        {
            public Guid GenderId { get; set; }
        }

        public class AgeItem
        {
            public int From { get; set; }
            public int To { get; set; }
        }
    }
}
