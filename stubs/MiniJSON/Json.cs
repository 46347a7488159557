// Stand-in for the MiniJSON library (not served by NuGet): hands the parsing on to the framework's JavaScriptSerializer.
using System;
using System.Web.Script.Serialization;

namespace MiniJSON
{
	internal static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				return new JavaScriptSerializer().DeserializeObject(json);
			}
			catch (ArgumentException)
			{
				return null;
			}
		}
	}
}
