/*
 * Runs each GET or POST on a thread-pool thread and reports through callback(alert, body). On
 * success alert is null and body holds the whole response text. On any exception, including the
 * WebException for an error status, alert holds its message and body is null. The callback also
 * runs on that pool thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace LauncherCore
{
	internal static class Http
	{
		static public void Get(string url, Action<string, string> callback, int timeoutMs)
		{
			Send(url, null, callback, timeoutMs);
		}
		
		static public void Post(string url, Dictionary<string, string> args, Action<string, string> callback, int timeoutMs)
		{
			// Keys and values are percent-encoded and null values are sent empty, so a channel
			// value of "a b" becomes channel=a%20b.
			Send(url, string.Join("&", args.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? ""))), callback, timeoutMs);
		}
		
		static private void Send(string url, string form, Action<string, string> callback, int timeoutMs)
		{
			ThreadPool.QueueUserWorkItem(
				delegate
				{
					string alert = null, body = null;
					
					try
					{
						HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
						request.Timeout = request.ReadWriteTimeout = timeoutMs;
						
						if (form != null)
						{
							byte[] bytes = Encoding.UTF8.GetBytes(form);
							request.Method = "POST";
							request.ContentType = "application/x-www-form-urlencoded";
							using (Stream stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
						}
						
						using (WebResponse response = request.GetResponse())
						using (StreamReader reader = new StreamReader(response.GetResponseStream()))
							body = reader.ReadToEnd();
					}
					catch (Exception e)
					{
						alert = e.Message;
					}
					
					callback(alert, body);
				});
		}
	}
}
