/*
 * Turns directory principals into plain UserInfo and UserGroupInfo records held in hash sets.
 * Users are filtered by type and deduplicated by login. Group principals are disposed as they are
 * read, and conversion errors go into a caller-supplied queue, so callers get whatever was
 * converted before a failure.
 */
using NetHelpers;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;

namespace D23Common.ActiveDirectory
{
    /// <summary>
    /// Equality and hash code both use only Login, so a HashSet with the default comparer keeps one
    /// entry per login and ignores the other fields.
    /// </summary>
    public class UserInfo : IEquatable<UserInfo>
    {
        public string Login;
        public string FullName;
        public string Description;
        public bool Disabled;

        internal UserInfo(UserPrincipal user)
        {
            this.Login = user.SamAccountName;
            this.FullName = user.Name;
            this.Description = user.Description;
            // A null Enabled gives Disabled false; only an explicit Enabled false marks the user
            // disabled.
            this.Disabled = (user.Enabled != null) && !user.Enabled.Value;
        }

        public UserInfo() { }

        public bool Equals(UserInfo other)
        {
            return Login == other.Login;
        }

        public override int GetHashCode()
        {
            return Login.GetHashCode();
        }
    }

    public class UserGroupInfo
    {
        public string Name;

        internal UserGroupInfo(GroupPrincipal group)
        {
            this.Name = group.SamAccountName;
        }

        public UserGroupInfo() { }
    }

    internal static class Convert
    {
        internal static HashSet<UserInfo> ToUserInfoSet(IEnumerable<UserPrincipal> all)
        {
            HashSet<UserInfo> all_info = new HashSet<UserInfo>();

            foreach (var u in all)
            {
                if (u != null)
                {
                    all_info.Add(new UserInfo(u));
                }
            }

            return all_info;
        }

        internal static HashSet<UserInfo> ToUserInfoSet(IEnumerable<Principal> all)
        {
            // OfType drops nulls and every principal that is not a UserPrincipal; none of the
            // principals are disposed here.
            return ToUserInfoSet(all.OfType<UserPrincipal>());
        }

        internal static HashSet<UserGroupInfo> ToGroupInfoSet(IEnumerable<Principal> all, FixedSizedConcurrentQueue<Exception> last_error_queue)
        {
            HashSet<UserGroupInfo> result = new HashSet<UserGroupInfo>();
            try
            {
                foreach (var p in all)
                {
                    try
                    {
                        // The using disposes every principal, including the non-group ones skipped
                        // by continue.
                        using (p)
                        {
                            GroupPrincipal group = p as GroupPrincipal;
                            if (group == null)
                                continue;
                            // UserGroupInfo has no equality override, so two groups with the same
                            // Name stay separate entries.
                            result.Add(new UserGroupInfo(group));
                        }
                    }
                    catch (Exception e)
                    {
                        last_error_queue.Enqueue(e);
                    }
                }
            }
            catch (Exception e)
            {
                // Catches failures from the enumeration itself; the loop ends and the groups
                // gathered so far are returned.
                last_error_queue.Enqueue(e);
            }

            return result;
        }
    }
}
