/*
 * Checks small helpers directly, with no server: easing, argument and JSON reading, and the cache
 * path check.
 */
using System;
using System.Collections.Generic;
using LauncherCore;
using MiniJSON;
using Xunit;

namespace Launcher.Tests
{
	// The rules that the launcher rests on.
	public class RuleTests : LauncherTest
	{
		[Fact]
		public void LerpMinStepsByTheFractionAtLeastMinAndStopsAtTheTarget()
		{
			Assert.Equal(0.5f, Mathf.LerpMin(0, 1, 0.5f, 0.05f));
			// 0.01 of the distance is 0.01, which is below the minimum step of 0.05, so the step
			// is 0.05.
			Assert.Equal(0.05f, Mathf.LerpMin(0, 1, 0.01f, 0.05f));
			// A 0.05 step from 0.68 would pass 0.7, so the result stops at the target; the 0.32
			// case checks the same thing going down.
			Assert.Equal(0.7f, Mathf.LerpMin(0.68f, 0.7f, 0.5f, 0.05f));
			Assert.Equal(0.3f, Mathf.LerpMin(0.32f, 0.3f, 0.5f, 0.05f));
		}
		
		[Fact]
		public void ArgumentsAreReadByNameWithDefaults()
		{
			ArgumentReader reader = new ArgumentReader(new[] { "runas=true", "token=abc", "level=x" });
			
			Assert.Equal("abc", reader.GetString("token"));
			Assert.Equal("", reader.GetString("missing"));
			Assert.True(reader.GetBool("runas"));
			// level is present, but x is not a number, so the default 7 is returned.
			Assert.Equal(7, reader.GetInt("level", 7));
		}
		
		[Fact]
		public void AnswersAreReadWithNullForWhatIsMissingOrNotJson()
		{
			Dictionary<string, object> answer = Json.Deserialize("{\"result\": \"ok\", \"time\": 1700000000, \"data\": {\"news\": \"n\"}}") as Dictionary<string, object>;
			// <html> does not parse into a dictionary, so notJson is null, and the reads must
			// still give null and 0.
			Dictionary<string, object> notJson = Json.Deserialize("<html>") as Dictionary<string, object>;
			
			Assert.Equal(1700000000u, (uint)DictionaryReader.GetValue(answer, "time"));
			Assert.Equal("n", DictionaryReader.GetString(DictionaryReader.GetDict(answer, "data"), "news"));
			Assert.Null(DictionaryReader.GetString(answer, "message"));
			Assert.Null(DictionaryReader.GetString(notJson, "result"));
			Assert.Equal(0, DictionaryReader.GetValue(notJson, "time"));
		}
		
		[Fact]
		public void CachePathStaysInsideTheDataDirectory()
		{
			Assert.Throws<ArgumentException>(() => Updater.GetCachePath("../outside"));
		}
	}
}
