/*
 * Exercises ProjectLogic.INSTANCE without the UI. The constructor gives the singleton a fresh
 * DataModel, which is all that resets it between tests, and F looks a function up by its type key.
 * Fill enables and fills every function. The tests check the generated .htaccess and .htpasswd
 * text, saving and loading projects, the default project New loads, and export to a folder or a
 * temporary one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DALogic;
using HtAccessLogic;
using HtAccessLogic.Model;
using HtAccessLogic.Model.Cache;
using HtAccessLogic.Model.Redirect;
using HtAccessLogic.Model.Rewrite;
using HtAccessLogic.Model.UserManagement;
using Xunit;

namespace Tests.Logic
{
    /// <summary>
    /// The logic library's jobs through ProjectLogic, as the program joins them. ProjectLogic is a
    /// singleton, so every test that touches it belongs to the "ProjectLogic" collection.
    /// </summary>
    [Collection("ProjectLogic")]
    public class ProjectLogicTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "hta-logic-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The singleton itself: every change made here stays in it for the next test until the
        /// constructor replaces the model.
        /// </summary>
        private readonly ProjectLogic _p = ProjectLogic.INSTANCE;

        public ProjectLogicTests()
        {
            Directory.CreateDirectory(_dir);
            // The recently-used list of these tests goes to ApplicationData/HtAccessLogicTests;
            // Dispose leaves that file in place.
            RecentlyUsedFiles.AppName = "HtAccessLogicTests";
            _p.Model = new DataModel();
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private T F<T>(string type) where T : AHtAccessData
        {
            // The cast throws InvalidCastException when the key belongs to a function of another
            // type.
            return (T)_p.GetFunction(type);
        }

        /// <summary>Enables and fills all eight functions.</summary>
        private void Fill()
        {
            foreach (var f in _p.Model.Functions) f.Enabled = true;
            var common = F<CommonSettingsData>(CommonSettingsData.COMMON);
            common.DirectoryIndex = "index.php";
            common.AllowIndexes = true;
            var users = F<UserManagementData>(UserManagementData.PASSWORD);
            users.AbsolutePath = "/var/www";
            users.AreaName = "Members";
            users.UserDataItems.Add(new UserDataItem("anna", "secret", "c"));
            F<ErrorPagesData>(ErrorPagesData.ERRORDOC).Error404 = "/404.html";
            var redirect = F<RedirectData>(RedirectData.REDIRECT);
            // Type 1 is written as "Redirect 302"; type 0 gives 301.
            redirect.Items.Add(new RedirectItem("/old", "http://127.0.0.1/new", 1));
            redirect.RedirectActiv = true;
            // HttpToHttps produces the "RewriteCond %{HTTPS} !=on" line.
            redirect.HttpToHttps = true;
            var rewrite = F<RewriteData>(RewriteData.REWRITE);
            rewrite.RewriteActiv = true;
            // Rendered as the test string, the pattern and the option in brackets: "RewriteCond
            // %{HTTP_HOST} ^a\.test$ [NC]".
            rewrite.Conditions.Add(new RewriteCond { TestString = "%{HTTP_HOST}", CondPattern = "^a\\.test$", Option = "NC" });
            rewrite.Rules.Add(new RewriteRule { Pattern = "^(.*)$", Substitution = "http://b.test/$1", Option = "R=301,L" });
            F<CustomData>(CustomData.CUSTOMDATA).CustomCode = "Header set X-Test 1";
            F<CompressData>(CompressData.COMPRESS).ModuleDeflate = true;
            var cache = F<CacheData>(CacheData.CACHE);
            cache.ActivateCache = true;
            cache.CacheControlActiv = true;
            cache.ExpiresCacheActiv = true;
            cache.Html = true;
            cache.MimeTypes = true;
            // Mode modification, 2 and weeks give "modification plus 2 weeks" for application/pdf.
            // The saved and reloaded list counts 25 items, this one included.
            cache.ListCacheItems.Add(new CacheItem("Pdf", 2, CacheItem.Intervall.weeks, CacheItem.Modus.modification, "application/pdf", CacheItem.Groups.others));
        }

        [Fact]
        public void Generate_WritesEveryEnabledFunctionAndNothingWhenDisabled()
        {
            Fill();
            string h = _p.GenerateHtAccess();
            foreach (string line in new[] {
                "# Common settings", "DirectoryIndex index.php", "Options +Indexes",
                "AuthUserFile /var/www/.htpasswd", "AuthName \"Members\"", "require valid-user",
                "ErrorDocument 404 /404.html",
                "RewriteCond %{HTTPS} !=on", "Redirect 302 /old http://127.0.0.1/new",
                "RewriteCond %{HTTP_HOST} ^a\\.test$ [NC]", "RewriteRule ^(.*)$ http://b.test/$1 [R=301,L]",
                "# Custom Data\r\nHeader set X-Test 1",
                "AddOutputFilterByType DEFLATE text/html",
                "# BEGINN CACHE", "Header set Cache-Control \"max-age=604800, public\"",
                "ExpiresDefault  \"access plus 1 month\"", "ExpiresByType text/css \"access plus 1 year\"",
                "ExpiresByType application/pdf \"modification plus 2 weeks\"",
                "ExpiresByType text/html ", "ExpiresByType application/ld+json \"access plus 0 seconds\"",
                "ExpiresByType application/rss+xml \"access plus 1 hour\"" })
                Assert.Contains(line, h);
            // Apache refuses an ExpiresByType whose type has no slash.
            Assert.All(h.Split('\n').Where(l => l.StartsWith("ExpiresByType ")),
                l => Assert.Contains("/", l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[1]));
            // bcrypt, salted: each generation differs, and the password checks against it.
            string htpasswd = _p.GenerateHtpasswd();
            // The user name, a colon, and then a bcrypt hash with the $2y$ prefix and cost 10.
            Assert.StartsWith("anna:$2y$10$", htpasswd);
            Assert.NotEqual(htpasswd, _p.GenerateHtpasswd());
            // Substring(5) drops the four-letter user name and its colon; TrimEnd removes the line
            // end.
            Assert.True(BCrypt.Net.BCrypt.Verify("secret", htpasswd.Substring(5).TrimEnd()));

            foreach (var f in _p.Model.Functions) f.Enabled = false;
            // With every function disabled, both outputs are empty strings.
            Assert.Equal("", _p.GenerateHtAccess());
            Assert.Equal("", _p.GenerateHtpasswd());
        }

        [Fact]
        public void SaveAndLoad_BringsBackEveryValue_AndKeepsRecentFiles()
        {
            Fill();
            string expected = _p.GenerateHtAccess();
            string file = Path.Combine(_dir, "p.htaccess"), other = Path.Combine(_dir, "q.htaccess");
            // Saving p, q and then p again makes p the most recent entry while it is listed only
            // once.
            _p.SaveAs(file);
            _p.SaveAs(other);
            _p.SaveAs(file);

            // New empties the same objects; loaded twice: a load replaces lists, it does not append.
            var redirect = F<RedirectData>(RedirectData.REDIRECT);
            _p.New();
            Assert.Empty(redirect.Items);
            Assert.Equal("", F<CustomData>(CustomData.CUSTOMDATA).CustomCode);
            _p.Load(file);
            // A second load must give the same result, not doubled lists.
            _p.Load(file);
            Assert.Equal(expected, _p.GenerateHtAccess());
            Assert.All(_p.Model.Functions, f => Assert.True(f.Enabled));
            Assert.Single(F<RedirectData>(RedirectData.REDIRECT).Items);
            Assert.Equal(1, F<RedirectData>(RedirectData.REDIRECT).Items[0].RedirectType);
            // The cache list comes back as 25 items, the fresh model's items plus the one Fill
            // added.
            Assert.Equal(25, F<CacheData>(CacheData.CACHE).ListCacheItems.Count);
            // The password is kept in the project as entered and comes back as "secret".
            Assert.Equal("secret", Assert.Single(F<UserManagementData>(UserManagementData.PASSWORD).UserDataItems).Password);
            Assert.False(_p.Dirty);
            Assert.Equal("p.htaccess", _p.GetShownFileName());

            string recent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HtAccessLogicTests", "RecentlyUsedFiles.txt");
            var lines = File.ReadAllLines(recent);
            // The most recent file comes first.
            Assert.Equal(new[] { file, other }, new[] { lines[0], lines[1] });
            Assert.Single(lines, l => l == file);
        }

        [Fact]
        public void Load_ReadsTheOlderRedirectForm_AndReplacesListsOnReload()
        {
            // An older project form: a redirect with no type and a rewrite function with items
            // holding Output and Original.
            string file = Path.Combine(_dir, "old.htaccess"), saved = Path.Combine(_dir, "saved.htaccess");
            File.WriteAllText(file, "<xml><FileContent><functions><function><Enabled>True</Enabled><DataType>REDIRECT</DataType>"
                + "<redirects><redirect><SourceUrl>/a</SourceUrl><TargetUrl>http://127.0.0.1/b</TargetUrl></redirect></redirects></function>"
                + "<function><DataType>REWRITE</DataType><items><item><Output>o</Output><Original>orig</Original></item></items></function>"
                + "</functions></FileContent></xml>");
            _p.Load(file);
            _p.Load(file);
            string h = _p.GenerateHtAccess();
            // A redirect with no type is written as 301, and only once despite the two loads.
            Assert.Single(h.Split('\n'), l => l.StartsWith("Redirect 301 /a http://127.0.0.1/b"));
            // The rewrite function has no Enabled element, so it stays disabled and writes no
            // RewriteEngine.
            Assert.DoesNotContain("RewriteEngine", h);
            _p.SaveAs(saved);
            // Two parts after the split mean the old item is saved back exactly once.
            Assert.Equal(2, File.ReadAllText(saved).Split(new[] { "<Original>orig</Original>" }, StringSplitOptions.None).Length);
        }

        [Fact]
        public void New_LoadsTheDefaultProjectOfTheLanguage_AllDisabled()
        {
            // New looks for res/default_<Lang>.htaccess in the application's folder; this test
            // writes its own and restores any file already there.
            string res = Path.Combine(GlobalFunctions.GetApplicationPath(), "res");
            string def = Path.Combine(res, "default_en.htaccess");
            string oldDefault = File.Exists(def) ? File.ReadAllText(def) : null, oldLang = AppSettings.Lang;
            Directory.CreateDirectory(res);
            F<CustomData>(CustomData.CUSTOMDATA).CustomCode = "default code";
            // Saved while its functions are disabled, so the loaded default has them disabled too.
            _p.SaveAs(def);
            F<CustomData>(CustomData.CUSTOMDATA).CustomCode = "";
            AppSettings.Lang = "en";
            try
            {
                _p.New();
            }
            finally
            {
                AppSettings.Lang = oldLang;
                if (oldDefault == null) File.Delete(def); else File.WriteAllText(def, oldDefault);
            }
            // The code comes from the default file, since it was cleared just before New.
            Assert.Equal("default code", F<CustomData>(CustomData.CUSTOMDATA).CustomCode);
            Assert.All(_p.Model.Functions, f => Assert.False(f.Enabled));
            // The shown name is a template name, and the project counts as not yet saved.
            Assert.Equal("New Template.htaccess", _p.FileName);
            Assert.False(_p.Saved);
        }

        [Fact]
        public void Export_WritesFilesAndOpensTheFolder_TempExportReplacesOldFiles()
        {
            // xdg-open (no desktop here) falls back to $BROWSER; this one leaves a mark in the folder.
            string browser = Environment.GetEnvironmentVariable("BROWSER");
            // Set before the export and restored in finally, so other tests see the old value.
            Environment.SetEnvironmentVariable("BROWSER", "touch %s/opened");
            Fill();
            // A missing folder throws exactly System.Exception, which is what Assert.Throws
            // demands.
            Assert.Throws<Exception>(() => _p.ExportToFiles(Path.Combine(_dir, "missing"), false));
            try
            {
                _p.ExportToFiles(_dir, false);
            }
            finally
            {
                Environment.SetEnvironmentVariable("BROWSER", browser);
            }
            Assert.Equal(_p.GenerateHtAccess(), File.ReadAllText(Path.Combine(_dir, ".htaccess")));
            Assert.StartsWith("anna:$2y$", File.ReadAllText(Path.Combine(_dir, ".htpasswd")));
            // The model remembers the folder of the last export.
            Assert.Equal(_dir, _p.Model.LastExportFolder);
            var sw = Stopwatch.StartNew();
            while (!File.Exists(Path.Combine(_dir, "opened")) && sw.ElapsedMilliseconds < 15000) Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(_dir, "opened")), "folder was not opened");

            string temp = _p.ExportToTemp();
            Assert.True(File.Exists(Path.Combine(temp, ".htpasswd")));
            F<UserManagementData>(UserManagementData.PASSWORD).UserDataItems.Clear();
            // A second temporary export after the users are cleared.
            temp = _p.ExportToTemp();
            Assert.Equal(_p.GenerateHtAccess(), File.ReadAllText(Path.Combine(temp, ".htaccess")));
            // The .htpasswd from the first temporary export is gone, so old files do not survive a
            // new temporary export.
            Assert.False(File.Exists(Path.Combine(temp, ".htpasswd")));
            // No file from the earlier folder export shows up in the temporary one.
            Assert.False(File.Exists(Path.Combine(temp, "opened")));
        }
    }
}
