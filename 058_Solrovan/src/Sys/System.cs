/*
 * Provides static facades that forward configuration, licensing, logon and permission queries to
 * implementations held in internal static fields, plus a database attribute description. Each
 * facade member dereferences its Implementation directly, so that field must be set first. The
 * three edition checks in Configuration are private instance methods and so are not reachable
 * through the static members.
 */
using System;
using Solrovan.Helpers;
using Solrovan.Sys;
using D23API;

namespace Solrovan.Sys
{
    public sealed class Configuration
    {
        internal static IConfiguration Implementation;
        bool IsDJinLite() 
        {
            return Implementation.IsDJinLite();
        }
        
        bool IsDJinLiteLite()
        {
            return Implementation.IsDJinLiteLite();
        }

        bool IsDJinSynergy()
        {
            return Implementation.IsDJinSynergy();
        }

        public static int GetCurrentCulture()
        {
            return Implementation.GetCurrentCulture();
        }

        public static int CheckLicense(string license)
        {
            return Implementation.CheckLicense(license);
        }

        public static string GetCurrentRootPath()
        {
            return Implementation.GetCurrentRootPath();
        }

        public static void SavePrivateParameters()
        {
            Implementation.SavePrivateParameters();
        }
    }

    public sealed class Administration
    {
        internal static IAdministration Implementation;
        public static bool TurnedOn
        {
            get
            {
                return Implementation.TurnedOn;
            }
        }

        public static IUser CurrentUser
        {
            get
            {
                return Implementation.CurrentUser;
            }
        }

        public static bool WindowsAuthentication
        {
            get
            {
                return Implementation.WindowsAuthentication;
            }
        }

        public static bool Logon(string user_nname, string password)
        {
            return Implementation.Logon(user_nname, password);
        }

        public static bool CheckPermission(RIGHTS operationCode, string resource_id, string resource_type)
        {
            return Implementation.CheckPermission(operationCode, resource_id, resource_type);
        }

        public static bool CheckDbPermission(RIGHTS operationCode, IMediaElem target_elem)
        {
            return Implementation.CheckDbPermission(operationCode, target_elem);
        }
    }

    /// <summary>
    /// Adds a media type, owner, id and timestamp to the base attribute, and takes an optional name
    /// at construction.
    /// </summary>
    public class DbAttributeInfo : Solrovan.Attribute
    {
        public MediaType Type;
        public string DdbOwner;
        public uint DdbId;
        public ulong Timestamp;
        public DbAttributeInfo(uint id, string name = null)
            : base(id)
        {
            this.Name = name;
        }

        /// <summary>
        /// A null name prints as "&lt;no name&gt;", and the type is shown through its description
        /// text.
        /// </summary>
        public override string ToString()
        {
            return (Name ?? "<no name>") + ", id = " + DbId + ", type = " +  Type.GetDescription();
        }
    }
}
