// The launcher's art, embedded in the assembly. The images are blank placeholders: the real art is missing.
using System.Collections.Generic;
using System.Drawing;

namespace App.Resources
{
	internal static class AppResources
	{
		private static readonly Dictionary<string, object> _loaded = new Dictionary<string, object>();
		
		//----------------------------------------------------------------------
		
		private static System.IO.Stream Open(string name)
		{
			return typeof(AppResources).Assembly.GetManifestResourceStream("App.Resources." + name);
		}
		
		private static Bitmap Load(string name)
		{
			object image;
			
			if (!_loaded.TryGetValue(name, out image))
				_loaded[name] = image = new Bitmap(Open(name + ".png"));
			
			return (Bitmap)image;
		}
		
		//----------------------------------------------------------------------
		
		public static Icon Icon()
		{
			object icon;
			
			if (!_loaded.TryGetValue("Icon", out icon))
				_loaded["Icon"] = icon = new Icon(Open("Icon.ico"));
			
			return (Icon)icon;
		}
		
		public static Bitmap Background() { return Load("Background"); }
		public static Bitmap Close() { return Load("Close"); }
		public static Bitmap Close_entered() { return Load("Close_entered"); }
		public static Bitmap Minimize() { return Load("Minimize"); }
		public static Bitmap Minimize_entered() { return Load("Minimize_entered"); }
		public static Bitmap EditBar() { return Load("EditBar"); }
	}
}
