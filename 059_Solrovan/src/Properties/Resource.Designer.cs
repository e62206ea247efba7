using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Solrovan.Properties
{
	/// <summary>
	/// Strongly typed access to the plugin's localized strings
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	public class Resource
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resource()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get {
				if (resourceMan == null) {
					resourceMan = new ResourceManager("Solrovan.Properties.Resource", typeof(Resource).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		public static string ComponentNameStr
		{
			get { return ResourceManager.GetString("ComponentNameStr", resourceCulture); }
		}

		public static string DescriptionStr
		{
			get { return ResourceManager.GetString("DescriptionStr", resourceCulture); }
		}

		public static string HelpStr
		{
			get { return ResourceManager.GetString("HelpStr", resourceCulture); }
		}
	}
}
