using System;

namespace LauncherCore
{
	internal static class TimeSync
	{
		static private DateTime _sync_start;
		static private double _offset_seconds;
		
		static public void SyncStart()
		{
			_sync_start = DateTime.UtcNow;
		}
		
		// The server's clock minus ours, in seconds; the answer is taken to be half a round trip old.
		static public void SyncEnd(uint serverTime)
		{
			DateTime now = DateTime.UtcNow;
			double local = (now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
			_offset_seconds = serverTime + (now - _sync_start).TotalSeconds / 2 - local;
		}
	}
}
