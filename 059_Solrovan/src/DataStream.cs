/*
 * Holds the current artist and title and renders them as a small XML document with each value in a
 * CDATA section, for subclasses that either push it out or serve it.
 */
using System.Text;

namespace Solrovan
{
	/// <summary>
	/// Base for streams that deliver metadata to ProStream
	/// </summary>
	public abstract class DataStream
	{
		#region Properties

		protected string Title = "";
		protected string Artist = "";

		#endregion

		#region Public operations

		public StringBuilder GetMetadata()
		{
			StringBuilder result = new StringBuilder();

			result.Append("<?xml version=\"1.0\" ?>");
			result.Append("<nowplaying>");
            result.AppendFormat("<ARTIST><![CDATA[{0}]]></ARTIST>", Artist);
            result.AppendFormat("<TITLE><![CDATA[{0}]]></TITLE>", Title);
			result.Append("</nowplaying>");

			return result;
		}

		/// <summary>
		/// The base version only stores the values and sends nothing.
		/// </summary>
		public virtual void UpdateMetadata(string artist, string title)
		{
			Artist = artist;
			Title = title;
		}

		#endregion
	}
}
