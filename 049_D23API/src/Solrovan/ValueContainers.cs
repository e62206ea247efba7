/*
 * VCToXmlSerializer is an XElement that stores values by path: each segment names a child element,
 * "/" and "\" both separate segments, and values are kept as element text. Only ContainerName,
 * SetValue and GetValue work; node creation, lookup and enumeration throw NotSupportedException.
 * ValueContainerHelper.CopyContainer recursively copies one container tree into another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrovan;

namespace Solrovan
{
		public class VCToXmlSerializer : XElement, IValueContainer, System.Collections.IEnumerable
		{
				public VCToXmlSerializer(XElement element) : base(element) { }
				public VCToXmlSerializer(string name) : base(name) { }

				public string ContainerName
				{
						get { return Name.ToString(); }
						set { Name = value; }
				}

				public void SetValue(string path, object value)
				{
						XElement node = getXElement(path, true);
						if (node == null)
								throw new Exception("Node " + path + " not found or created!");

						// Stores the value's ToString text and turns null into an empty string, so
						// GetValue returns a string, not the original object.
						node.Value = value == null ? string.Empty : value.ToString();
				}

				public object GetValue(string path)
				{
						XElement node = getXElement(path, false);
						if (node == null)
								throw new Exception("Node " + path + " not found or created!");

						return node.Value;
				}


				public IValueContainer CreateNode(string path, string name_for_user)
				{
						throw new NotSupportedException();
				}

				public IValueContainer FindNode(string path)
				{
						throw new NotSupportedException();
				}

				public System.Collections.IEnumerable Values
				{
						get { throw new NotSupportedException(); }
				}

				public System.Collections.IEnumerator GetEnumerator()
				{
						throw new NotSupportedException();
				}

				/// <summary>
				/// Hides XElement.Parse so parsed text comes back wrapped as a VCToXmlSerializer.
				/// </summary>
				public static new XElement Parse(string text)
				{
						return new VCToXmlSerializer(XElement.Parse(text));
				}

				public static new XElement Parse(string text, LoadOptions options)
				{
						return new VCToXmlSerializer(XElement.Parse(text, options));
				}

				public override string ToString()
				{
						return base.ToString();
				}

				/// <summary>
				/// With if_not_create true, missing elements along the path are created, so "a/b\c"
				/// builds a, a/b and a/b/c; with false the first missing segment yields null.
				/// Element takes the first child with the given name.
				/// </summary>
				private XElement getXElement(string path, bool if_not_create)
				{
						string[] path_parts = path.Replace("/", @"\").Split('\\');

						XElement current_element = this;
						XElement child_element = null;
						foreach (string p in path_parts)
						{
								child_element = current_element.Element(p);
								if (child_element == null)
								{
										if (if_not_create)
										{
												child_element = new XElement(p);
												current_element.Add(child_element);
										}
										else
												return null;
								}

								current_element = child_element;
						}

						return child_element;
				}

		}

		public static class ValueContainerHelper
		{
				public static void CopyContainer(IValueContainer from, IValueContainer to)
				{
						// Child containers are recreated by name and filled recursively before
						// this level's values are copied.
						foreach (IValueContainer vc in from)
						{
								IValueContainer newToContainer = to.CreateNode(vc.ContainerName, "");
								CopyContainer(vc, newToContainer);
						}

						foreach (IValue v in from.Values)
						{
								to.SetValue(v.Name, v.Value);
						}
				}

		}
}
