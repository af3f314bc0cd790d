/*
 * Builds redirect pairs from a folder tree. GenerateRedirects splits Filter at commas and walks
 * SourceFolder recursively. It keeps each file whose path ends with one of the filter entries and
 * turns it into a slash-separated URL path relative to the folder. Each target is TargetUrl with
 * that path appended, and GetSourceUrls and GetTargetUrls list the results one per line.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace HtAccessLogic.Redirect
{
    public class RedirectData
    {

        public string SourceUrl { get; set; }
        public string TargetUrl { get; set; }
    }

    public class RedirectReader
    {
        public string SourceFolder { get; set; }
        public string TargetUrl { get; set; }

        public string Filter { get; set; }

        public List<RedirectData> Redirects { get; } = new List<RedirectData>();
        List<string> _filters = new List<string>();

        public void GenerateRedirects()
        {
            Redirects.Clear();
            _filters.Clear();
            // Entries are not trimmed, so ".html, .php" yields " .php" with a leading space. An
            // empty Filter yields one empty entry, which every path ends with, so every file is
            // taken.
            foreach (var item in Filter.Split(','))
            {
                _filters.Add(item);
            }

            // A missing folder leaves the list empty instead of raising an error.
            if (Directory.Exists(SourceFolder))
                DirSearch(SourceFolder);
            GenerateTargetUrls();
        }

        private void GenerateTargetUrls()
        {
            foreach (var item in Redirects)
            {
                item.TargetUrl = this.TargetUrl + item.SourceUrl;
            }
        }

        public string GetSourceUrls()
        {
            string result = string.Empty;
            foreach (var item in this.Redirects)
            {
                result = result + item.SourceUrl + Environment.NewLine;
            }
            return result;
        }

        public string GetTargetUrls()
        {
            string result = string.Empty;
            foreach (var item in this.Redirects)
            {
                // Built from the current TargetUrl, so it matches the stored targets only while
                // TargetUrl is unchanged since GenerateRedirects.
                result = result + this.TargetUrl + item.SourceUrl + Environment.NewLine;
            }
            return result;
        }

        private void DirSearch(string sDir)
        {
            // Any exception ends the scan of this folder and its remaining subfolders only; files
            // already found stay in the list.
            try
            {
                foreach (string f in Directory.GetFiles(sDir))
                {
                    if (FilterTest(f))
                    {
                        RedirectData rd = new RedirectData() { SourceUrl = FormatSourceUrl(f) };
                        this.Redirects.Add(rd);
                    }
                }

                foreach (string d in Directory.GetDirectories(sDir))
                {
                    DirSearch(d);
                }
            }
            catch (System.Exception)
            {
                //nothing
            }
        }

        private bool FilterTest(string s) {
            foreach (var item in _filters)
            {
                if (s.EndsWith(item)) return true;
            }
            return false;
        }

        private string FormatSourceUrl(string s)
        {
            // For example, folder C:\site and file C:\site\docs\a.html give \docs\a.html, then
            // /docs/a.html. Replace removes every occurrence of the folder text, not just the
            // prefix.
            string result = s.Replace(SourceFolder, "");
            result = result.Replace(@"\", "/");
            if (!result.StartsWith("/"))
            {
                result = "/" + result;
            }
            return result;
        }
    }
}
