/*
 * A user account with a login, full name, description and a list of groups. The role properties
 * are true when any group the user belongs to is one of the three predefined manager groups.
 */
using System.Collections.Generic;
using System;

namespace MediaPlanner.ObjectModel
{
    public class User : BusinessEntity
    {
        readonly List<UserGroup> groups;
        string login;
        string fullName;
        string description;
        public User()
        {
            groups = new List<UserGroup>();
        }

        public User(int id)
            : base(id)
        {
            groups = new List<UserGroup>();
        }

        public string Login
        {
            get { return login; }
            set { login = value; }
        }

        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public void AddToGroup(UserGroup group)
        {
            // A group already in the list by list equality is not added again.
            if (!groups.Contains(group))
            {
                groups.Add(group);
            }
        }

        public bool IsSalesManager
        {
            get { return groups.Exists(delegate(UserGroup g) { return g.IsSaleManagersGroup(); }); }
        }

        public bool IsChiefManager
        {
            get { return groups.Exists(delegate(UserGroup g) { return g.IsChiefManagersGroup(); }); }
        }

        public bool IsTrafficManager
        {
            get { return groups.Exists(delegate(UserGroup g) { return g.IsTrafficManagersGroup(); }); }
        }

        /// <summary>
        /// True when the user belongs to at least one of the sales, chief or traffic manager
        /// groups.
        /// </summary>
        public bool BelongToPredefinedGroup()
        {
            return groups.Exists(
                delegate(UserGroup g)
                {
                    return g.IsSaleManagersGroup() || g.IsChiefManagersGroup() || g.IsTrafficManagersGroup();
                });
        }

        public override string ToString()
        {
            // Shows the full name, which may be null if it was never set.
            return FullName;
        }
    }
}
