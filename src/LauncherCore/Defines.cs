/*
 * Holds the launcher's shared settings as static fields. server and both channel values come from
 * App.config appSettings when the class is first used, token and runas from the command line, and
 * the target fields from the accession answer through SetUsers. The URL properties concatenate
 * server on every read, so a later change to server applies to them.
 */
using System.Collections.Generic;
using System.Configuration;

namespace LauncherCore
{
	internal static class Defines
	{
		static public string server = ConfigurationManager.AppSettings["server"];
		static public string channel = ConfigurationManager.AppSettings["channel"];
		static public string channel_suffix = ConfigurationManager.AppSettings["channel_suffix"];
		
		static public string URL_LAUNCHER_VER { get { return server + "/version"; } }
		static public string URL_LAUNCHER_ACCESSION { get { return server + "/accession"; } }
		static public string URL_VERIFY_POST { get { return server + "/verify"; } }
		static public string URL_LAUNCHER_PREF { get { return server + "/pref"; } }
		
		//----------------------------------------------------------------------
		
		static public string token;
		static public bool runas;
		
		static public string target_name;
		static public string target_remote_url;
		static public bool launcher_update_exists;
		static public string launcher_postfix;
		
		//----------------------------------------------------------------------
		
		static public string CP_DATA() { return channel; }
		
		static public string CP_SUFFIX() { return channel_suffix; }
		
		static public void SetCPDataToArg(ref Dictionary<string, string> args)
		{
			// Overwrites any channel keys already in args.
			args["channel"] = CP_DATA();
			args["channel_suffix"] = CP_SUFFIX();
		}
		
		static public void SetUsers(Dictionary<string, object> data)
		{
			target_name = DictionaryReader.GetString(data, "package");
			target_remote_url = DictionaryReader.GetString(data, "url");
			// A missing update key converts to 0, so it reads as false.
			launcher_update_exists = DictionaryReader.GetValue(data, "update") != 0;
			launcher_postfix = DictionaryReader.GetString(data, "postfix");
		}
	}
}
