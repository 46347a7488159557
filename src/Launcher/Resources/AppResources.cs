// The launcher's art, embedded in the assembly. The images are blank placeholders: the real art is missing.
using System.Collections.Generic;
using System.Drawing;

namespace App.Resources
{
	internal static class AppResources
	{
		private static readonly Dictionary<string, object> _loaded = new Dictionary<string, object>();
		
		//----------------------------------------------------------------------
		
		private static T Load<T>(string file, System.Func<System.IO.Stream, T> create)
		{
			object loaded;
			
			// Each file is created from its stream only once, and every later call returns the
			// same object, so callers share one Bitmap or Icon and should not dispose it.
			if (!_loaded.TryGetValue(file, out loaded))
				_loaded[file] = loaded = create(typeof(AppResources).Assembly.GetManifestResourceStream("App.Resources." + file));
			
			// Loading one file as two different types fails on the second call with an
			// InvalidCastException.
			return (T)loaded;
		}
		
		private static Bitmap Load(string name)
		{
			// Bitmaps are stored as the name plus .png, so Close() reads the resource
			// App.Resources.Close.png.
			return Load(name + ".png", stream => new Bitmap(stream));
		}
		
		//----------------------------------------------------------------------
		
		public static Icon Icon() { return Load("Icon.ico", stream => new Icon(stream)); }
		public static Bitmap Background() { return Load("Background"); }
		public static Bitmap Close() { return Load("Close"); }
		public static Bitmap Close_entered() { return Load("Close_entered"); }
		public static Bitmap Minimize() { return Load("Minimize"); }
		public static Bitmap Minimize_entered() { return Load("Minimize_entered"); }
		public static Bitmap EditBar() { return Load("EditBar"); }
	}
}
