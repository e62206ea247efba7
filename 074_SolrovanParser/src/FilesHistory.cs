using System;
using System.Collections.Generic;
using System.IO;

namespace Solrovan.Parser
{
	/// <summary>
	/// The log files of one directory and how far LogParser has read each of them, so a later run
	/// reads only what was written since.
	/// </summary>
	public class FilesHistory
	{
		public string Directory;
		public string Mask;

		private Dictionary<string, long> positions = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

		public FilesHistory(string directory, string mask)
		{
			Directory = directory;
			Mask = mask;
		}

		public FilesHistory(string directory) : this(directory, "*.log")
		{
		}

		/// <summary>
		/// The files matching Mask, in name order; none when the directory is missing.
		/// </summary>
		public string[] GetFiles()
		{
			if (string.IsNullOrEmpty(Directory) || !System.IO.Directory.Exists(Directory))
				return new string[0];
			string[] files = System.IO.Directory.GetFiles(Directory, Mask);
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			return files;
		}

		public long GetPosition(string file_name)
		{
			long position;
			return positions.TryGetValue(file_name, out position) ? position : 0;
		}

		public void SetPosition(string file_name, long position)
		{
			positions[file_name] = position;
		}

		public void ClearAllPositions()
		{
			positions.Clear();
		}
	}
}
