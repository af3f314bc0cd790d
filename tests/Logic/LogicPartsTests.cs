/*
 * Checks three logic pieces without any window: RedirectReader's walk through a folder,
 * CacheItem's localized interval names, and CSVFiles' saving, reading and separator guess. Each
 * test makes its own temporary files and removes them in finally.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DALogic.FileLogic;
using HtAccessLogic.Model.Cache;
using HtAccessLogic.Redirect;
using Xunit;

namespace Tests.Logic
{
    /// <summary>
    /// RedirectReader, the localized cache interval names and the CSV files of the redirect
    /// import/export.
    /// </summary>
    public class LogicPartsTests
    {
        [Fact]
        public void RedirectReader_ListsMatchingFilesBelowTheFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hta-reader-" + System.Guid.NewGuid().ToString("N"));
            // Three files match the filter at different depths; the .txt file must be left out.
            foreach (string f in new[] { "index.html", "sub/a.php", "sub/deep/b.html", "sub/c.txt" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, f)));
                File.WriteAllText(Path.Combine(dir, f), "");
            }
            try
            {
                // Filter is a comma-separated list of extensions.
                var reader = new RedirectReader { SourceFolder = dir, TargetUrl = "http://127.0.0.1/new", Filter = ".html,.php" };
                reader.GenerateRedirects();
                var found = reader.Redirects.OrderBy(r => r.SourceUrl).ToList();
                // Source URLs are paths relative to the folder, with a leading slash and forward
                // slashes.
                Assert.Equal(new[] { "/index.html", "/sub/a.php", "/sub/deep/b.html" }, found.Select(r => r.SourceUrl));
                Assert.Equal("http://127.0.0.1/new/sub/a.php", found[1].TargetUrl);

                reader.SourceFolder = Path.Combine(dir, "missing");
                reader.GenerateRedirects();
                // A missing folder gives an empty list rather than an exception, and the earlier
                // results do not stay.
                Assert.Empty(reader.Redirects);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CacheItem_LocalizedIntervalNamesComeFromTheResources()
        {
            // The invariant culture takes the neutral resources; the count picks the form: "Month"
            // for 1, "Second(s)" for 0, "Years" for 2.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            Assert.Equal("Month", CacheItem.GetLocalizedStringOfTimeIntervall(CacheItem.Intervall.month, 1));
            Assert.Equal("Second(s)", CacheItem.GetLocalizedStringOfTimeIntervall(CacheItem.Intervall.seconds, 0));
            Assert.Equal("Years", CacheItem.GetLocalizedStringOfTimeIntervall(CacheItem.Intervall.year, 2));
        }

        [Fact]
        public void CSVFiles_SaveAndReadBack_GuessesTheSeparator()
        {
            var csv = new CSVFiles();
            string file = Path.GetTempFileName();
            // One field holds the separator and quotes, and another is empty, so the writer's
            // quoting and the reader's unquoting are both tested.
            var rows = new List<string[]> { new[] { "/a;b", "http://127.0.0.1/\"x\"", "301" }, new[] { "/c", "", "302" } };
            try
            {
                csv.SaveCSVFile(rows, file, ";");
                Assert.Equal(";", csv.GuessSeperator(TextFiles.LoadTextFile(file)));
                Assert.Equal(rows, csv.ReadCSVFile(file, ";"));

                // Comma separated, a blank line, mixed CRLF and LF, and a quoted field holding a
                // comma; the reader skips the blank line.
                File.WriteAllText(file, "/x,http://127.0.0.1/y\r\n\r\n/z,\"q,r\"\n");
                Assert.Equal(",", csv.GuessSeperator(TextFiles.LoadTextFile(file)));
                Assert.Equal(new List<string[]> { new[] { "/x", "http://127.0.0.1/y" }, new[] { "/z", "q,r" } }, csv.ReadCSVFile(file, ","));
                // Two tabs against one semicolon give tab as the guess.
                Assert.Equal("\t", csv.GuessSeperator("a\tb\tc;d"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
