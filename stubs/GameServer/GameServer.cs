// Stand-in for the game's server (not the real one): a small HttpListener program on this machine that answers
// the launcher's version check, accession and verify, serves the pref and news pages and the package's bytes.
// Usage: GameServer.exe PORT PACKAGE_FILE [TOKEN ...] [--update]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web.Script.Serialization;

namespace GameServer
{
	public class GameServer
	{
		public const string Channel = "official";
		
		private readonly HttpListener _listener = new HttpListener();
		private readonly string _base_url, _package_file, _package;
		private readonly ICollection<string> _tokens;
		private readonly bool _update;
		
		public GameServer(int port, string packageFile, ICollection<string> tokens, bool update)
		{
			_base_url = "http://127.0.0.1:" + port;
			_listener.Prefixes.Add(_base_url + "/");
			_package_file = packageFile;
			_tokens = tokens;
			_update = update;
			
			using (MD5 md5 = MD5.Create())
				_package = BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(packageFile))).Replace("-", "").ToLowerInvariant();
		}
		
		static void Main(string[] args)
		{
			new GameServer(int.Parse(args[0]), args[1], args.Skip(2).Where(a => a != "--update").ToList(), args.Contains("--update")).Start();
			Console.WriteLine("Serving on port " + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}
		
		public void Start()
		{
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}
		
		public void Stop()
		{
			_listener.Close();
		}
		
		private void Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				
				try { context = _listener.GetContext(); }
				catch (Exception) { return; }
				
				try { Answer(context); }
				catch (Exception e) { Console.WriteLine(e); }
				finally { context.Response.Close(); }
			}
		}
		
		private void Answer(HttpListenerContext context)
		{
			Dictionary<string, string> form = ReadForm(context.Request);
			string path = context.Request.Url.AbsolutePath;
			string token;
			
			if (path == "/version")
				Write(context, "application/json", Result("ok", "time", (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds));
			else if (path == "/accession" && (!form.ContainsKey("channel") || form["channel"] != Channel))
				Write(context, "application/json", Result("fail", "message", "Unknown channel"));
			else if (path == "/accession")
				Write(context, "application/json", Result("ok", "data", new Dictionary<string, object> {
					{ "package", _package }, { "url", _base_url + "/package/" + _package }, { "update", _update ? 1 : 0 }, { "postfix", "stub" } }));
			else if (path == "/verify" && form.TryGetValue("token", out token) && _tokens.Contains(token))
				Write(context, "application/json", Result("ok", "data", new Dictionary<string, object> { { "news", _base_url + "/news" } }));
			else if (path == "/verify")
				Write(context, "application/json", Result("fail", "message", "Token refused"));
			else if (path == "/pref" || path == "/news")
				Write(context, "text/html", Page(path.Substring(1)));
			else if (path == "/package/" + _package)
				using (FileStream file = File.OpenRead(_package_file))
				{
					context.Response.ContentLength64 = file.Length;
					file.CopyTo(context.Response.OutputStream);
				}
			else
				context.Response.StatusCode = 404;
		}
		
		private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			using (StreamReader reader = new StreamReader(request.InputStream))
				return reader.ReadToEnd().Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
					.ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
		}
		
		private static string Result(string result, string key, object value)
		{
			return new JavaScriptSerializer().Serialize(new Dictionary<string, object> { { "result", result }, { key, value } });
		}
		
		private string Page(string name)
		{
			return "<html><body><h1>" + name + "</h1>"
				+ "<button onclick=\"window.external.CB_Call_Gamecenter('start', '" + _package + "')\">Start</button> "
				+ "<button onclick=\"window.external.CB_Call_Gamecenter('open', '{&quot;url&quot;: &quot;" + _base_url + "/news&quot;}')\">Open link</button>"
				+ "</body></html>";
		}
		
		private static void Write(HttpListenerContext context, string type, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			context.Response.ContentType = type + "; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}
}
