/*
 * Queries Active Directory over LDAP for the current user's groups, the users of one group and the
 * list of all groups. AdBrowser reads the domain's naming context from RootDSE on first use. Every
 * later search binds to that domain root and runs a subtree search through FindOne or FindAll,
 * which turn each hit into a field-to-string dictionary. Values are escaped before they go into a
 * filter. Most failures are logged through DigiException.AssertAndLog and turned into null or
 * partial results, but GetCurrentUserDN throws when it finds no DN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using D23Common.ActiveDirectory;

namespace AD
{
	/// <summary>
	/// Filled by GetAllUsersFromGroup, where absent directory attributes arrive as empty strings
	/// rather than null.
	/// </summary>
	public class AdUser
	{
		public string Login;
		public string Description;
		public string FullName;
		public bool Enabled;
	}

	public class AdBrowser
	{
		//------------------------------------------------------------------------------
		private const string str_DN = "distinguishedName";
		/// <summary>
		/// These are used both as the LDAP attributes to load and as the keys of the dictionaries
		/// that FindOne and FindAll return.
		/// </summary>
		private const string str_name = "Name";
		private const string str_description = "Description";
		private const string str_SAMAccountName = "sAMAccountName";
		private const string str_defaultNamingContext = "defaultNamingContext";
		private const string str_userAccountControl = "userAccountControl";
		//------------------------------------------------------------------------------
		private string _dnDomain;

		//------------------------------------------------------------------------------
		public static string GetCurrentUserLogin()
		{
			return System.IO.Path.GetFileName(System.Security.Principal.WindowsIdentity.GetCurrent().Name);
		}

		//------------------------------------------------------------------------------
		public string GetDomainDN()
		{
			// The first call triggers the RootDSE lookup in Init.
			return dnDomain;
		}

		//------------------------------------------------------------------------------
		public HashSet<string> GetGroupsForCurrentUser(bool get_authorization_groups)
		{
			// If neither lookup path in GetCurrentUserDN succeeds, it throws a DigiException that
			// is not caught here.
			string cur_user_dn = GetCurrentUserDN();

			// query without Authorization Groups
			string filter = String.Format("(member:1.2.840.113556.1.4.1941:={0})", EscapeLdapFilterValue(cur_user_dn));
			// The in-chain matching rule matches groups that hold the user directly or through
			// nested groups. Results are keyed by Name, so two groups with the same Name become
			// one entry.
			var groups = new HashSet<string>(FindAll(filter, str_name).Select(x => x[str_name]));

			// add Authorization Groups
			var additional = new HashSet<string>();
			// Any failure in the authorization-group lookup is logged, and the LDAP groups are
			// still returned.
			try
			{
				if(get_authorization_groups)
					additional = FindGroupsForUserPrincipal(System.DirectoryServices.AccountManagement.UserPrincipal.Current);
			}
			catch(Exception e)
			{
				Solrovan.DigiException.AssertAndLog("Exception during FindGroupsForUserPrincipal", e);
			}
			// The union keeps each name once, so a group found by both lookups appears a single
			// time.
			groups.UnionWith(additional);

			return groups;
		}

		//------------------------------------------------------------------------------
		public List<AdUser> GetAllUsersFromGroup(string group)
		{
			// GetGroupDN logs and returns null when no group has this name.
			string group_dn = GetGroupDN(group);

			// The in-chain rule on memberOf also returns users of nested subgroups. Requiring
			// objectCategory=person keeps out computer accounts, which also carry objectClass
			// user.
			string filter = String.Format("(&(objectCategory=person)(objectClass=user)(memberOf:1.2.840.113556.1.4.1941:={0}))", EscapeLdapFilterValue(group_dn));

			// Enabled tests the bit with value 2 in userAccountControl. For 512, 512 & 2 = 0, so
			// the user is enabled; for 514 the result is 2, so the user is disabled. An empty
			// value counts as 0 and therefore as enabled. A non-numeric value makes uint.Parse
			// throw out of this method.
			return FindAll(filter, str_name, str_SAMAccountName, str_description, str_userAccountControl).Select(
				x => new AdUser
				{
					Login = x[str_SAMAccountName],
					Description = x[str_description],
					Enabled =   ( string.IsNullOrEmpty(x[str_userAccountControl])	? 0u : uint.Parse(x[str_userAccountControl]) & 2u ) == 0u,
					FullName = x[str_name],
				}).ToList();
		}

		//------------------------------------------------------------------------------
		public List<string> GetAllGroups()
		{
			// The filter has no placeholders, so Format returns it unchanged, and the paged search
			// returns every group in the domain.
			string filter = string.Format("(objectCategory=group)");
			return FindAll(filter, str_name).Select(x => x[str_name]).ToList();
		}

		//------------------------------------------------------------------------------
		string dnDomain
		{
			get
			{
				// Init runs only while the field is still null. If Init throws, the field stays
				// null and the next access tries again.
				if(_dnDomain == null)
					Init();
				return _dnDomain;
			}
		}

		//------------------------------------------------------------------------------
		private void Init()
		{
			// This sets the principal policy for the whole app domain, not just for this instance.
			AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);


			// Get the root directory to find out the domain
			using (var rootDSE = new DirectoryEntry("LDAP://RootDSE"))
			{
				_dnDomain = rootDSE.Properties[str_defaultNamingContext].Value.ToString();
			}
		}

		//------------------------------------------------------------------------------
		private Dictionary<string, string> FindOne(string filter, params string[] fields)
		{
			// Returns the requested fields of the first match, or null when nothing matches. Any
			// exception, such as indexing a field that has no values, is logged and also yields
			// null.
			try
			{
				using (var rootDSE = new DirectoryEntry("LDAP://" + dnDomain))
				{
					using (var searcher = new DirectorySearcher(rootDSE))
					{
						searcher.SearchScope = SearchScope.Subtree;
						searcher.Filter = filter;

						foreach (var f in fields)
							searcher.PropertiesToLoad.Add(f);

						// search
						var result = searcher.FindOne();
						if (result == null)
							return null;

						// get values
						var x = new Dictionary<string, string>();
						foreach (var f in fields)
							x[f] = result.Properties[f][0].ToString();
						return x;
					}
				}
			}
			catch (Exception e)
			{
				Solrovan.DigiException.AssertAndLog("DirectorySearcher for current user failed ", e);
			}
			return null;
		}

		//------------------------------------------------------------------------------
		private List<Dictionary<string, string>> FindAll(string filter, params string[] fields)
		{
			// Unlike FindOne, this never returns null: on failure the caller gets an empty list or
			// the rows gathered so far.
			var x = new List<Dictionary<string, string>>(); 
			try
			{
				using (var rootDSE = new DirectoryEntry("LDAP://" + dnDomain))
				{
					using (var searcher = new DirectorySearcher(rootDSE))
					{
						searcher.SearchScope = SearchScope.Subtree;
						searcher.Filter = filter;

						// paging https://msdn.microsoft.com/de-de/library/system.directoryservices.directorysearcher.pagesize(v=vs.110).aspx
						// 0 - without paging
						searcher.PageSize = 500;
						// PageSize 500 together with SizeLimit 0 makes the searcher fetch pages of
						// 500 until every match has been returned.
						searcher.SizeLimit = 0;


						foreach (var f in fields)
							searcher.PropertiesToLoad.Add(f);

						// search
						var result_collection = searcher.FindAll();
						if (result_collection == null)
							return new List<Dictionary<string, string>>();

						// get values
						foreach (System.DirectoryServices.SearchResult result in result_collection)
						{
							// An exception while copying one result drops only that row, and the
							// loop goes on.
							try
							{
								var dict = new Dictionary<string, string>();

								foreach (var f in fields)
								{
									// Absent attributes, null collections and null first values
									// all become "", so callers can index any requested field
									// without checking for it. Only the first value of a
									// multi-valued attribute is kept.
									if(!result.Properties.Contains(f) || result.Properties[f] == null)
									{
										dict[f] = "";
									}
									else
									{
										// copy to local dict
										if (result.Properties[f].Count == 0 || result.Properties[f][0] == null)
											dict[f] = "";
										else
											dict[f] = result.Properties[f][0].ToString();
									}
								}

								x.Add(dict);
							}
							catch(Exception ) {}
						}

						return x;
					}
				}
			}
			catch (Exception e)
			{
				Solrovan.DigiException.AssertAndLog("DirectorySearcher for current user failed ", e);
			}
			return x;
		}

		//------------------------------------------------------------------------------
		private string GetGroupDN(string group)
		{
			// The format string never references argument {0}; only the escaped group name fills
			// {1}.
			string group_filter = string.Format("(&(objectCategory=group)(name={1}))", str_name, EscapeLdapFilterValue(group));
			var group_result = FindOne(group_filter, str_DN);
			if (group_result == null)
			{
				Solrovan.DigiException.AssertAndLog("Can not find DN for group: " + group);
				return null;
			}
			return group_result[str_DN];
		}

		//------------------------------------------------------------------------------
		public string GetCurrentUserDN()
		{
			// first way, seems to work on domain on and off
			try
			{
				// If this throws, the failure is logged and the sAMAccountName search below is
				// tried instead.
				return	System.DirectoryServices.AccountManagement.UserPrincipal.Current.DistinguishedName;
			}
			catch (Exception e)
			{
				Solrovan.DigiException.AssertAndLog("Current.DistinguishedName failed", e);
			}
			
			// second way, gives exceptions due to different domain right policy
			string user = GetCurrentUserLogin();
			// The caller needs a DN, so when this lookup finds nothing the method throws instead
			// of returning null.
			string user_filter = string.Format("(&(objectCategory=User)({0}={1}))", str_SAMAccountName, EscapeLdapFilterValue(user));
			var user_result = FindOne(user_filter, str_DN);
			if (user_result == null)
			{
				throw new Solrovan.DigiException( "DirectorySearcher gives no result for user:" + user );
			}
			return user_result[str_DN];
		}

		//------------------------------------------------------------------------------
		private HashSet<string> FindGroupsForUserPrincipal(System.DirectoryServices.AccountManagement.UserPrincipal user)
		{
			HashSet<string> groups = new HashSet<string>();

			// GetAuthorizationGroups returns the user's security groups, nested ones included.
			var groupList = user.GetAuthorizationGroups();
			foreach (System.DirectoryServices.AccountManagement.Principal p in groupList)
			{
				// A NoMatchingPrincipalException inside this try skips only that group. Any other
				// exception leaves the method.
				try
				{
					groups.Add(p.Name);
				}
				catch (System.DirectoryServices.AccountManagement.NoMatchingPrincipalException)
				{

				}
			}

			return groups;
		}

		//------------------------------------------------------------------------------
		private static string EscapeLdapFilterValue(string value)
		{
			// Escapes backslash, asterisk, parentheses and NUL so the value can't change the
			// filter's syntax; for example, a(b)* becomes a\28b\29\2a. Null or empty input is
			// returned as is.
			if (string.IsNullOrEmpty(value))
				return value;

			var sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': sb.Append("\\5c"); break;
					case '*': sb.Append("\\2a"); break;
					case '(': sb.Append("\\28"); break;
					case ')': sb.Append("\\29"); break;
					case '\0': sb.Append("\\00"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}
}
