/*
 * Each StartAsync runs a background thread that streams the URL into a temp file named after the
 * package, checks that the file's MD5 equals the package name, and only then replaces localFile.
 * progress and error are plain fields that other threads read. progress stops at 0.99 until the
 * check passes, and eventComplete fires on the worker thread after error is set.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace LauncherCore
{
	internal class HttpDownload
	{
		public float progress;
		public string error;
		
		public event Action<bool> eventComplete;
		
		//----------------------------------------------------------------------
		
		// Downloads into the temp folder, checks that the file hashes to the package name, then moves it to localFile.
		public void StartAsync(string url, string localFile, string package)
		{
			progress = 0;
			error = null;
			
			new Thread(
				delegate()
				{
					bool success = false;
					
					try
					{
						string temp = Path.Combine(Updater.TempDirectory(), package);
						
						using (WebResponse response = WebRequest.Create(url).GetResponse())
						using (Stream input = response.GetResponseStream())
						using (FileStream output = File.Create(temp))
						{
							byte[] buffer = new byte[65536];
							long total = response.ContentLength, done = 0;
							int read;
							
							while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
							{
								output.Write(buffer, 0, read);
								done += read;
								// With a ContentLength of 1000 and 500 bytes read, progress is
								// 0.5; an unknown length of -1 leaves it at 0.
								if (total > 0) progress = Math.Min((float)done / total, 0.99f);
							}
						}
						
						if (MD5Helper.GenerateFile(temp) != package.ToLower())
						{
							error = "The downloaded file does not match the package " + package;
						}
						else
						{
							if (File.Exists(localFile)) File.Delete(localFile);
							File.Move(temp, localFile);
							progress = 1;
							success = true;
						}
					}
					catch (Exception e)
					{
						error = e.Message;
					}
					
					if (eventComplete != null) eventComplete(success);
				}) { IsBackground = true }.Start();
		}
	}
}
