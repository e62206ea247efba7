/*
 * An event address made of a host and a module, written as "/Host.Module" for a remote module or
 * just "Module" for a local one. The string constructor parses that form, Address and
 * GetEvtAddress build it back, and an address is valid only when its module is non-empty.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;


namespace Solrovan.Events
{
		#region EvtAddress
		[DataContract(Namespace = "solrovan.ru/d3api")]
		public class EvtAddress : ICloneable
		{
				#region Fields
				[DataMember]
				private string _host = string.Empty;

				[DataMember]
				private string _module = string.Empty;

				private static char[] HostProhibited = new char[] { '/', '.' };
				private static char[] ModuleProhibited = new char[] { '/' };
				#endregion

				#region constructors

				/* Конструктор адреса по имени хоста и имени модуля */
				public EvtAddress(string host, string modul)
				{
						// Null becomes an empty string; the prohibited characters are not checked
						// here.
						_host = string.IsNullOrEmpty(host) ? "" : host;
						_module = string.IsNullOrEmpty(modul) ? "" : modul;
				}

				/* Конструктор адреса по строке вида '/Host.Module' или 'Module' */
				public EvtAddress(string full_name)
				{
						if (string.IsNullOrEmpty(full_name))
								return;

						try
						{
								if (full_name.StartsWith("/") == false)
								{
										_host = "";
										_module = full_name;
								}
								else
								{
										// The first dot splits host from module, so "/srv.a.b"
										// gives host "srv" and module "a.b".
										int pos = full_name.IndexOf('.');
										if (pos < 0)
												throw new DigiException("Wrong event address string:" + full_name);
										_host = full_name.Substring(1, pos - 1);
										_module = full_name.Substring(pos + 1);
										if (string.IsNullOrEmpty(_module) || string.IsNullOrEmpty(_host))
												throw new DigiException("Wrong event address string:" + full_name);
								}
						}
						catch (Exception)
						{ }
				}
				#endregion

				#region properties

				public string Host
				{
						get { return _host; }
						set
						{
								// The value must not be null, since IndexOfAny is called on it.
								if (value.IndexOfAny(HostProhibited) >= 0)
										throw new DigiAssException("Host name can not contains any of:" + string.Join("", HostProhibited));
								_host = value;
						}
				}

				public string Module
				{
						get { return _module; }
						set
						{
								if (value.IndexOfAny(ModuleProhibited) >= 0)
										throw new DigiAssException("Host name can not contains any of:" + string.Join("", ModuleProhibited));
								_module = value;
						}
				}

				public string Address
				{
						get
						{
								if (IsValid == false)
										return null;

								// Null for an invalid address, and so ToString returns null too.
								return EvtAddress.GetEvtAddress(Host, Module);
						}
				}

				public bool IsLocal
				{
						get
						{
								return string.IsNullOrEmpty(Host);
						}
				}

				public bool IsValid
				{
						get
						{
								return string.IsNullOrEmpty(Module) == false;
						}
				}

				public static string GetEvtAddress(string host, string module)
				{
						if (string.IsNullOrEmpty(module) == false)
						{
								if (string.IsNullOrEmpty(host))
										return module;
								else
										return "/" + host + "." + module;
						}

						return null;
				}

				#endregion properties

				public override string ToString()
				{
						return Address;
				}

				#region ICloneable Members

				public object Clone()
				{
						// Copies both fields; strings are immutable, so the copy is independent.
						return MemberwiseClone();
				}

				#endregion
		}
		#endregion EvtAddress
}
