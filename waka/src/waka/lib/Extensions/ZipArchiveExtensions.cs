/*
 * Adds an ExtractToDirectory overload with an overwrite flag: without it the framework extraction
 * runs, with it each entry is resolved, checked against the destination and written over existing
 * files.
 */
using System;
using System.IO;
using System.IO.Compression;
using pelvodex.kihon;

namespace waka.lib.Extensions
{
	public static class ZipArchiveExtensions
	{
		public static void ExtractToDirectory(this ZipArchive archive, string destinationDirectoryName, bool overwrite)
		{
			if (!overwrite)
			{
				// The framework overload does not overwrite, so it throws if a file already
				// exists.
				archive.ExtractToDirectory(destinationDirectoryName);
				return;
			}

			DirectoryInfo di = Directory.CreateDirectory(destinationDirectoryName);
			string destinationDirectoryFullPath = di.FullName;
			// The trailing separator stops a sibling like "C:\outside" from passing the prefix
			// test for destination "C:\out".
			string destinationPrefix = destinationDirectoryFullPath.EndsWith(Path.DirectorySeparatorChar.ToString())
				? destinationDirectoryFullPath
				: destinationDirectoryFullPath + Path.DirectorySeparatorChar;

			foreach (ZipArchiveEntry file in archive.Entries)
			{
				string completeFileName = Path.GetFullPath(Path.Combine(destinationDirectoryFullPath, file.FullName));

				// An entry such as "../x.txt" resolves outside the destination and aborts the
				// whole extraction with an IOException; entries already extracted stay.
				if (!completeFileName.StartsWith(destinationPrefix, StringComparison.OrdinalIgnoreCase))
				{
					throw new IOException("Trying to extract file outside of destination directory. See this link for more info: https://snyk.io/research/zip-slip-vulnerability");
				}
				// An empty Name means the entry path ends in a separator, so only its folder is
				// created.
				if (file.Name == "")
				{// Assuming Empty for Directory
					Directory.CreateDirectory(Path.GetDirectoryName(completeFileName));
					continue;
				}
				if (!Directory.Exists(completeFileName.getDirectoryName()))
				{
					completeFileName.getDirectoryName().createDirIfNotExist(false);
				}
				file.ExtractToFile(completeFileName, true);
			}
		}
	}
}
