/*
 * Reads named options from command-line tokens. Each getter appends a resource-string separator to
 * the name, takes the remainder of the first token that starts with it, and parses it to the
 * wanted type, returning the caller's default when the option is missing or cannot be parsed.
 */
using System;
using App.Resources;

namespace LauncherCore
{
	internal class ArgumentReader
	{
		private string[] argv = null;
		
		public ArgumentReader(string args)
		{
			// The split is on single spaces only, so a value cannot contain a space and repeated
			// spaces give empty tokens.
			argv = args.Split(' ');
		}
		
		public ArgumentReader(string[] args)
		{
			argv = args;
		}
		
		public string GetString(string name, string value = "")
		{
			name = name + ResourceStrings.GetString30();
			
			foreach (string arg in argv)
			{
				// The first matching token wins, and any later tokens with the same name are
				// ignored.
				if (arg.StartsWith(name))
				{
					return arg.Substring(name.Length);
				}
			}
			
			return value;
		}
		
		public bool GetBool(string name, bool value = false)
		{
			name = name + ResourceStrings.GetString30();
			
			foreach (string arg in argv)
			{
				if (arg.StartsWith(name))
				{
					string val = arg.Substring(name.Length);
					
					bool b;
					
					// A present but unparsable value returns the default at once; later tokens are
					// not searched.
					if (bool.TryParse(val, out b))
						return b;
					
					return value;
				}
			}
			
			return value;
		}
		
		public int GetInt(string name, int value = 0)
		{
			name = name + ResourceStrings.GetString30();
			
			foreach (string arg in argv)
			{
				if (arg.StartsWith(name))
				{
					string val = arg.Substring(name.Length);
					
					int i;
					
					if (int.TryParse(val, out i))
						return i;
					
					return value;
				}
			}
			
			return value;
		}
		
		public IntPtr GetIntPtr(string name, int value = 0)
		{
			name = name + ResourceStrings.GetString30();
			
			foreach (string arg in argv)
			{
				if (arg.StartsWith(name))
				{
					string val = arg.Substring(name.Length);
					
					int i;
					
					// The value is parsed as a 32-bit int, so text outside int range falls back to
					// the default.
					if (int.TryParse(val, out i))
						return new IntPtr(i);
					
					return new IntPtr(value);
				}
			}
			
			return new IntPtr(value);
		}
		
	}
}
