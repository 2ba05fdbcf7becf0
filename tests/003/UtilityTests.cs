/*
 * Tests the file crawler's order, extension filter and early stop, and how TmException.AddContext
 * rewrites the message and stack trace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Services.Utility;
using Xunit;

namespace Tests.P003
{
	public class UtilityTests
	{
		[Fact]
		public void CrawlerListsNewestFirstThenSubfoldersAndStopsWhenAsked()
		{
			string root = Path.Combine(Path.GetTempPath(), "p003crawl" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "sub"));
			try
			{
				// Write times a day apart give a fixed order: new (3) before mid (2) before old
				// (1); skip.txt fails the filter, and the subfolder comes after the root's files.
				DateTime t = new DateTime(2020, 1, 1);
				foreach (string[] f in new[] { new[] { "old.seq", "1" }, new[] { "new.seq", "3" }, new[] { "mid.seq", "2" }, new[] { "skip.txt", "4" }, new[] { "sub/deep.seq", "5" } })
				{
					string path = Path.Combine(root, f[0]);
					File.WriteAllText(path, "");
					File.SetLastWriteTime(path, t.AddDays(int.Parse(f[1])));
				}
				List<string> seen = new List<string>();
				// The missing folder, listed first, is passed over without error.
				new FileSystemCrawler().Crawl(new[] { Path.Combine(root, "missing"), root }, new[] { ".seq" },
					f => { seen.Add(f.Name); return true; });
				Assert.Equal(new[] { "new.seq", "mid.seq", "old.seq", "deep.seq" }, seen.ToArray());

				seen.Clear();
				// Returning false after the second file ends the whole crawl, so the repeated root
				// is never reached.
				new FileSystemCrawler().Crawl(new[] { root, root }, new[] { ".seq" }, f => { seen.Add(f.Name); return seen.Count < 2; });
				Assert.Equal(new[] { "new.seq", "mid.seq" }, seen.ToArray());
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void AddContextRewritesTheMessageAndAddsToTheStackTrace()
		{
			TmException unthrown = new TmException("failed");
			// The prefix and suffix wrap the message; the formatted context alone, space-padded,
			// becomes the unthrown exception's stack trace.
			unthrown.AddContext("Run: ", "!", "step {0}", 3);
			Assert.Equal("Run: failed!", unthrown.Message);
			Assert.Equal(" step 3 ", unthrown.StackTrace);

			try
			{
				throw new TmException("failed");
			}
			catch (TmException e)
			{
				e.AddContext("outer");
				e.AddContext("inner");
				Assert.Contains("AddContextRewritesTheMessageAndAddsToTheStackTrace", e.StackTrace);
				Assert.True(e.StackTrace.IndexOf(" outer ") < e.StackTrace.IndexOf(" inner "));
			}
		}
	}
}
