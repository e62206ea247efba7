/*
 * Wraps an AccountManagement PrincipalContext to look up users and groups, to list a group's
 * members either directly or through nested groups, and to find the groups of a user. Instances
 * come only from the static CreateDomainExplorer factories, which fall back from a named domain to
 * the computer's domain and then to the default context. Lookups that find nothing return empty
 * info objects or empty sets. Many per-item failures are queued in a per-thread error queue, which
 * callers read with GetLastErrors and empty with ClearLastErrors.
 */
using System;


using System.Collections;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;

using System.Collections.Generic;
using System.Collections.Concurrent;

using System.Threading;

using NetHelpers;

namespace D23Common.ActiveDirectory
{
	/// <summary>
	/// https://msdn.microsoft.com/en-us/library/bb366987(v=vs.110).aspx
	/// </summary>
	public class ContextExplorer : IDisposable
	{
		/// <summary>
		/// Matched case-insensitively wherever it is searched for in a name.
		/// </summary>
		const string DC_NAME = "DC=";

		/// <summary>
		/// Owned by this instance and disposed in Dispose.
		/// </summary>
		private PrincipalContext _ctx;
		private bool _isDisposed = false;

		//------------------------------------------------------------------
		public static ContextExplorer CreateDomainExplorer()
		{
			// FindDomainName can return null, and the overload below then falls back to the
			// computer's domain.
			return CreateDomainExplorer(FindDomainName());
		}

		//------------------------------------------------------------------
		// для машины, не входящей в домен, вернет null
		public static string FindDomainName()
		{
			// Takes the first DC= component as the domain name. A default entry named DC=corp
			// yields corp. Otherwise the defaultNamingContext, for example
			// DC=corp,DC=example,DC=com, is split at its commas, and its first part, DC=corp,
			// yields corp. Returns null when no naming context can be read.
			string domainName;
			using (var dm = new System.DirectoryServices.DirectoryEntry())
			{
				domainName = dm.Name;
			}

			// for client see http://www.codeproject.com/Articles/16224/Root-DSE-Using-C
			if (domainName.IndexOf(DC_NAME, StringComparison.OrdinalIgnoreCase) == -1)
			{
				string namingContext;
				using (var dm = new System.DirectoryServices.DirectoryEntry("LDAP://rootDSE"))
				{
					namingContext = dm.Properties["defaultNamingContext"].Value as string;
				}

				if (string.IsNullOrEmpty(namingContext))
					return null;

				var namingContextParts = namingContext.Split(',');
				if (namingContextParts.Length == 0)
					return null;

				domainName = namingContextParts[0];
			}

			domainName = domainName.Substring(domainName.IndexOf(DC_NAME, StringComparison.OrdinalIgnoreCase) + DC_NAME.Length);
			return domainName;
		}

		//------------------------------------------------------------------
		public static ContextExplorer CreateDomainExplorer(string domain)
		{
			// An empty domain throws on purpose so that it takes the same fallback as a failed
			// constructor: first the computer's joined domain, then a default domain context. If
			// that last step also throws, the exception reaches the caller.
			PrincipalContext ctx = null;
			try{
				if(!string.IsNullOrEmpty(domain))
					ctx = new PrincipalContext(ContextType.Domain, domain);
				else
					throw new ArgumentException("domain");
			}
			catch(Exception)
			{
				try{
					// Computer's Domain is available only in .Net 4.0 and above
					using (Domain computerDomain = Domain.GetCurrentDomain())
						ctx = new PrincipalContext(ContextType.Domain, computerDomain.Name);
				}
				catch(Exception)
				{
					ctx = new PrincipalContext(ContextType.Domain);
				}
			}
			return new ContextExplorer(ctx);
		}

		//------------------------------------------------------------------
		public UserGroupInfo FindGroup(string name)
		{
			// Matches only by sAMAccountName, and a miss yields a default UserGroupInfo instead of
			// null. The principal is disposed as soon as the info object is built.
			using (var grp = GroupPrincipal.FindByIdentity(_ctx, IdentityType.SamAccountName, name))
				return grp != null ? new UserGroupInfo(grp) : new UserGroupInfo();
		}

		//------------------------------------------------------------------
		public UserInfo FindUser(string name)
		{
			// Uses the same lookup rule as FindGroup, applied to users.
			using (var u = UserPrincipal.FindByIdentity(_ctx, IdentityType.SamAccountName, name))
				return u != null ? new UserInfo(u) : new UserInfo();
		}

		//------------------------------------------------------------------
		public System.Collections.Generic.HashSet<UserGroupInfo> FindAllGroups()
		{
			// Lists every group in the context and passes the calling thread's error queue to the
			// conversion.
			using (var filter = new GroupPrincipal(_ctx))
			using (var srch_result = FindAllOfKind(filter))
				return Convert.ToGroupInfoSet(srch_result, _lastThreadLastErrors.Value);
		}

		//------------------------------------------------------------------
		public System.Collections.Generic.HashSet<UserInfo> FindAllUsers()
		{
			using (var filter = new UserPrincipal(_ctx))
			using (var srch_result = FindAllOfKind(filter))
				return Convert.ToUserInfoSet(srch_result);
		}

		//------------------------------------------------------------------
		public HashSet<UserInfo> FindUsersInGroup(string name, FindInGroupsMethod method)
		{
			// An unknown group name gives an empty set. The method argument chooses between direct
			// and nested membership.
			using (GroupPrincipal grp = GroupPrincipal.FindByIdentity(_ctx, IdentityType.SamAccountName, name))
				if (grp == null)
					return new HashSet<UserInfo>();
				else
					return Convert.ToUserInfoSet(FindGroupMembers<UserPrincipal>(grp, method));
		}

		//------------------------------------------------------------------
		public HashSet<UserInfo> FindUsersInGroups(IEnumerable<string> group_names, FindInGroupsMethod method)
		{
			// Merges the members of all named groups, with duplicates collapsing by UserPrincipal
			// equality. A group that isn't found is skipped silently; a group whose lookup throws
			// has its exception queued, and the loop continues.
			var usr_set = new HashSet<UserPrincipal>();
			foreach (var group_name in group_names)
			{
				try
				{
					using (GroupPrincipal grp = GroupPrincipal.FindByIdentity(_ctx, IdentityType.SamAccountName, group_name))
					{
						if (grp == null)
							continue;
						var u = FindGroupMembers<UserPrincipal>(grp, method);
						usr_set.UnionWith(u);
					}
				}
				catch(Exception e) { _lastThreadLastErrors.Value.Enqueue(e); }
			}
			return Convert.ToUserInfoSet(usr_set);
		}

		//------------------------------------------------------------------
		public HashSet<UserGroupInfo> FindGroupsForUser_solosh(string name)
		{
			// Checks every group in the context for nested membership of the user, running one
			// GetMembers enumeration per group, so the cost grows with the number of groups.
			using (UserPrincipal usr = UserPrincipal.FindByIdentity(_ctx, IdentityType.SamAccountName, name))
			{
				if(usr == null)
					return new HashSet<UserGroupInfo>();

				var result = new HashSet<UserGroupInfo>();

				using(var filter = new GroupPrincipal(_ctx))
				using(var srch_result = FindAllOfKind(filter))
				{
					// gather own groups also outside a domain
					foreach(Principal p in srch_result)
					{
						GroupPrincipal grp = p as GroupPrincipal;
						if(grp != null)
							if (IsGroupMember(grp, usr, FindInGroupsMethod.Recoursive))
								result.Add(new UserGroupInfo(grp));
					}
				}

				return result;
			}
		}
		//------------------------------------------------------------------
		public HashSet<UserGroupInfo> FindGroupsForUser(string user_name)
		{
			var groups = new HashSet<UserGroupInfo>();
			// Reads the user's authorization groups instead of scanning all groups. Only Name is
			// copied into each UserGroupInfo, and groups whose principal can't be resolved are
			// skipped.
			using (var cUser = UserPrincipal.FindByIdentity(_ctx, IdentityType.SamAccountName, user_name))
			{
				if (cUser == null)
					return groups;

				var groupList = cUser.GetAuthorizationGroups();

				foreach (Principal p in groupList)
				{
					try
					{
						groups.Add(new UserGroupInfo() { Name = p.Name });
					}
					catch (System.DirectoryServices.AccountManagement.NoMatchingPrincipalException)
					{
					}
				}
			}
			return groups;
		}
		//--------------------------------------------------------
		
		public Exception[] GetLastErrors()
		{
			// Covers only the errors queued on the calling thread, since each thread has its own
			// queue.
			return _lastThreadLastErrors.Value.ToArray();
		}

		//--------------------------------------------------------
		public void ClearLastErrors()
		{
			Exception ex_ref;
			// The body is empty because TryDequeue itself removes each item until the queue is
			// empty.
			while (_lastThreadLastErrors.Value.TryDequeue(out ex_ref))
			{
			}
		}

		/// <summary>
		/// Each thread gets its own queue, created with size 10 when that thread first reads Value.
		/// </summary>
		private ThreadLocal<FixedSizedConcurrentQueue< Exception >> _lastThreadLastErrors = 
				new ThreadLocal<FixedSizedConcurrentQueue<Exception>>(()=> new FixedSizedConcurrentQueue<Exception>(10));

		/// <summary>
		/// Private, so instances are created only through CreateDomainExplorer. The given context
		/// is taken over and later disposed by this instance.
		/// </summary>
		private ContextExplorer(PrincipalContext ctx)
		{
			_ctx = ctx;
		}

		private PrincipalSearchResult<Principal> FindAllOfKind<T>(T filter)
			where T : Principal
		{
			// The caller owns the returned result and disposes it; every caller in this class
			// wraps it in using.
			using (PrincipalSearcher srch = new PrincipalSearcher(filter))
				return srch.FindAll();
		}

		//------------------------------------------------------------------

		/// <summary>
		/// FindByIdentity in GetMambers seems to cause the .MoveNext() of exception
		/// but search with original object seems to work!
		/// http://stackoverflow.com/questions/2075387/how-to-get-users-distinguished-name-in-a-domain/2075818#2075818
		/// MSDN says about User Identity: Note: This property is installed using the Set method and removed using the Clear method.
		/// The Get method returns the first element in the collection.
		/// https://msdn.microsoft.com/en-us/library/system.directoryservices.accountmanagement.usersecurityexportimport.getuseridentity(v=vs.110).aspx
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		private Principal FindActualPrincipal(Principal p)
		{
			// Re-fetches user principals from this context, by Guid when one is present and by
			// sAMAccountName otherwise. Other principal kinds are returned unchanged.
			// FindByIdentity can return null, and that null reaches the caller.
			if (p is UserPrincipal)
			{
				if (p.Guid != null)
					return UserPrincipal.FindByIdentity(_ctx, IdentityType.Guid, p.Guid.ToString());
				else // first result is as good so far as first result in other dll operations
					return UserPrincipal.FindByIdentity(_ctx, IdentityType.SamAccountName, p.SamAccountName);
			}
			return p;
		}
		//------------------------------------------------------------------
		private HashSet<T> FindGroupMembers<T>(GroupPrincipal group, FindInGroupsMethod method)
			where T : Principal
		{
			var members = new HashSet<T>();
			// Recoursive makes GetMembers include members of nested groups, while Direct returns
			// only immediate members.
			bool deep = method == FindInGroupsMethod.Recoursive;

			using (PrincipalSearchResult<Principal> srch_result = group.GetMembers(deep))
			{
				// An error for one member is queued and only that member is skipped. An error from
				// the enumeration itself is queued and ends the loop, so the members found so far
				// are returned.
				try
				{
					foreach (var p in srch_result)
					{
						try
						{
							if (p is T)
								members.Add(FindActualPrincipal(p) as T);
						}
						catch (Exception e)
						{
							_lastThreadLastErrors.Value.Enqueue(e);
						}
					}
				}
				catch (Exception e)
				{
					_lastThreadLastErrors.Value.Enqueue(e);
				}
			}
			return members;
		} // FindGroupMembers

		//------------------------------------------------------------------
		private bool IsGroupMember(GroupPrincipal group, UserPrincipal user, FindInGroupsMethod method)
		{
			bool deep = method == FindInGroupsMethod.Recoursive;

			using (PrincipalSearchResult<Principal> srch_result = group.GetMembers(deep))
			{
				try
				{
					foreach (var p in srch_result)
					{
						try
						{
							// Returns at the first member equal to the user. A result of false
							// means either that the user is not a member or that the enumeration
							// failed first, in which case the error is queued.
							if (p.Equals(user))
								return true;
						}
						catch (Exception e)
						{
							_lastThreadLastErrors.Value.Enqueue(e);
						}
					}
				}
				catch (Exception e)
				{
					_lastThreadLastErrors.Value.Enqueue(e);
				}
			}
			return false;
		} // IsGroupMember
		//------------------------------------------------------------------

		//------------------------------------------------------------------
		public void Dispose()
		{
			// Disposes the context and every thread's error queue, after which GetLastErrors and
			// ClearLastErrors can no longer be used.
			if (_isDisposed)
			{
				return;
			}

			if (_ctx != null)
				_ctx.Dispose();

			if(_lastThreadLastErrors != null)
				_lastThreadLastErrors.Dispose();
		}
	}
}
