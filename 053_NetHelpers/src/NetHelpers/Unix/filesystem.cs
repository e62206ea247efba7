using System;
using System.Collections.Generic;
using System.IO;

namespace NetHelpers.Unix
{
	public static class FileSystem
	{
		/// <summary>
		/// Files are made Normal first so read-only files can be deleted; children go before the
		/// directory, which is deleted non-recursively.
		/// </summary>
		static public void DeleteDirectory(string target_dir)
		{
			foreach (string file in Directory.EnumerateFiles(target_dir))
			{
				File.SetAttributes(file, FileAttributes.Normal);
				File.Delete(file);
			}
			
			foreach (string dir in Directory.EnumerateDirectories(target_dir))
			{
				DeleteDirectory(dir);
			}

			Directory.Delete(target_dir, false);
		}

		/// <summary>
		/// Subdirectories are read before the destination is created, so copying into a folder
		/// inside the source does not copy the new folder.
		/// </summary>
		static public void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs,
								  bool overwrite = false)
		{
			// Get the subdirectories for the specified directory.
			DirectoryInfo dir = new DirectoryInfo(sourceDirName);

			if (!dir.Exists)
			{
				throw new DirectoryNotFoundException(
					"Source directory does not exist or could not be found: "
					+ sourceDirName);
			}

			DirectoryInfo[] dirs = dir.GetDirectories();
			// If the destination directory doesn't exist, create it.
			if (!Directory.Exists(destDirName))
			{
				Directory.CreateDirectory(destDirName);
			}

			// Get the files in the directory and copy them to the new location.
			FileInfo[] files = dir.GetFiles();
			foreach (FileInfo file in files)
			{
				string destFilePath = Path.Combine(destDirName, file.Name);
				// Without overwrite, an existing destination file makes CopyTo throw.
				file.CopyTo(destFilePath, overwrite);
			}

			// If copying subdirectories, copy them and their contents to new location.
			if (copySubDirs)
			{
				foreach (DirectoryInfo subdir in dirs)
				{
					string destSubDirPath = Path.Combine(destDirName, subdir.Name);
					DirectoryCopy(subdir.FullName, destSubDirPath, copySubDirs, overwrite);
				}
			}
		}

		/// <summary>
		/// Compare files using MD5 hash algorythm
		/// </summary>
		/// <param name="fn1">First file name</param>
		/// <param name="fn2">Second file name</param>
		/// <returns>True if files equals, false othereise</returns>
		public static bool FilesAreEqual(string fn1, string fn2)
		{
			if(String.IsNullOrEmpty(fn1) || String.IsNullOrEmpty(fn2))
			{
				throw new ArgumentException("Null or empty file name");
			}

			var hash1 = Md5Helper.ComputeHash(fn1);
			var hash2 = Md5Helper.ComputeHash(fn2);

			// Compares only as many bytes as the first hash; both hashes are assumed to be the
			// same length.
			for (int i = 0; (i < hash1.Length ); i++)
				if (hash1[i] != hash2[i])
					return false;

			return true;
		}
	}
}
