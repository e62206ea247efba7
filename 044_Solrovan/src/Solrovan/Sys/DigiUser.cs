/*
 * A plain, settable user record, either empty or filled once from a native ACC_USER. The values
 * are copies, so later changes to the native record are not seen.
 */
using Solrovan.Sys;
using NativeText;
using System.Runtime.InteropServices;

namespace Solrovan.Sys
{
	internal class DigiUser : IUser
	{
		private string _Login;

		private string _FullName;

		private string _Description;

		private int _DbId;

		private bool _Disabled;

		/// <summary>
		/// Empty strings, zero and false. A null native pointer therefore gives the same result as
		/// the default constructor.
		/// </summary>
		private void Init()
		{
			_DbId = 0;
			_Login = "";
			_FullName = "";
			_Description = "";
			_Disabled = false;
		}

		public DigiUser()
		{
			Init();
		}

		public unsafe DigiUser(ACC_USER* user)
		{
			Init();
			if (user != null)
			{
				// Offsets: login at 20, full name at 28 and description at 32, each copied into a
				// new string. Disabled is the int at 36, where any nonzero value counts as true,
				// and the database ID is the int at 4.
				_Login = new string(Module1.ypu((AtlStringBuffer*)((long)user + 20L)));
				_FullName = new string(Module1.ypu((AtlStringBuffer*)((long)user + 28L)));
				_Description = new string(Module1.ypu((AtlStringBuffer*)((long)user + 32L)));
				_Disabled = ((*(int*)((long)user + 36L) == 0) ? false : true);
				_DbId = *(int*)((long)user + 4L);
			}
		}

		public virtual string Login
		{
			get
			{
				return _Login;
			}
			set
			{
				_Login = value;
			}
		}

		public virtual string FullName
		{
			get
			{
				return _FullName;
			}
			set
			{
				_FullName = value;
			}
		}

		public virtual string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}

		public virtual int DbId
		{
			get
			{
				return _DbId;
			}
			set
			{
				_DbId = value;
			}
		}

		public virtual bool Disabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _Disabled;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_Disabled = value;
			}
		}
	}
}
