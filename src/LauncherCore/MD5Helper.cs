/*
 * Hashes a file's bytes with MD5 and returns 32 lowercase hex digits without dashes, the form
 * HttpDownload compares with the package name.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace LauncherCore
{
	internal static class MD5Helper
	{
		static public string GenerateFile(string path)
		{
			using (MD5 md5 = MD5.Create())
			using (FileStream stream = File.OpenRead(path))
				return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
		}
	}
}
