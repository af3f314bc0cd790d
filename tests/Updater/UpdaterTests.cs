/*
 * Tests the updater against a local HTTP server by writing uniquely named update files into the
 * folder that server serves. Each test then loads a file through UpdateLogic.LoadRemoteData and
 * checks one thing: the parsed fields, the version comparison against a local version, the version
 * string parsing, the download of the setup file, or the failure when no server answers. The tests
 * share only the served folder.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UpdaterLogic;
using Xunit;

namespace Tests.Updater
{
    /// <summary>
    /// Update check against the local HTTP server (127.0.0.1:8765 serving /tmp/hta-http, see .ci/servers.sh).
    /// </summary>
    public class UpdaterTests
    {
        /// <summary>
        /// Files written here must be reachable under HttpUrl, so both constants have to point at
        /// the same served root.
        /// </summary>
        private const string HttpFolder = "/tmp/hta-http";
        private const string HttpUrl = "http://127.0.0.1:8765/";

        /// <summary>Writes a file with a unique name into the served folder and returns its URL.</summary>
        private static string Serve(string extension, string content)
        {
            // The "N" format gives 32 hex digits without hyphens, so each call makes a distinct
            // file name and tests never overwrite each other's files.
            string name = "updater-" + Guid.NewGuid().ToString("N") + extension;
            File.WriteAllText(Path.Combine(HttpFolder, name), content);
            return HttpUrl + name;
        }

        /// <summary>Serves an update XML for the given version and returns its URL.</summary>
        private static string ServeVersion(int major, int minor, int bugfix, string setupUrl = "http://127.0.0.1:8765/setup.exe", string optional = "")
        {
            // The XML is built by plain concatenation and nothing is escaped, so setupUrl and
            // optional must already be valid XML. The optional text is placed just before the
            // closing root tag.
            return Serve(".xml", "<?xml version=\"1.0\"?><xml><version major=\"" + major + "\" minor=\"" + minor + "\" bugfix=\"" + bugfix + "\" />"
                + "<url>" + setupUrl + "</url><infourl>http://127.0.0.1:8765/info.html</infourl>"
                + "<setup_param>/SILENT</setup_param>" + optional + "</xml>");
        }

        [Fact]
        public void LoadRemoteData_ReadsEveryField()
        {
            // Adds the two optional elements so that every field of RemoteUpdateData gets a value.
            string url = ServeVersion(3, 4, 5, optional: "<software_url>http://127.0.0.1:8765/soft</software_url><releaseDate>2024-05-01</releaseDate>");

            RemoteUpdateData data = new UpdateLogic().LoadRemoteData(url);

            Assert.True(data.IsValid);
            Assert.Equal("3.4.5", data.GetVersionString());
            Assert.Equal("http://127.0.0.1:8765/setup.exe", data.DownloadURL);
            Assert.Equal("http://127.0.0.1:8765/info.html", data.InformationURL);
            Assert.Equal("/SILENT", data.SetupParam);
            Assert.Equal("http://127.0.0.1:8765/soft", data.SoftwareURL);
            Assert.Equal(new DateTime(2024, 5, 1), data.ReleaseDate);
        }

        [Fact]
        public void LoadRemoteData_WithoutOptionalFields_IsValid()
        {
            RemoteUpdateData data = new UpdateLogic().LoadRemoteData(ServeVersion(1, 0, 0));

            Assert.True(data.IsValid);
            // Without releaseDate the parsed date stays at DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, data.ReleaseDate);
        }

        /// <summary>
        /// The local version is 1.2.3. The rows show the comparison goes major, then minor, then
        /// bugfix: 1.3.0 is newer despite a lower bugfix, 1.1.9 is older despite a higher one, and
        /// an equal version is not an update.
        /// </summary>
        [Theory]
        [InlineData(2, 0, 0, true)]
        [InlineData(1, 3, 0, true)]
        [InlineData(1, 2, 4, true)]
        [InlineData(1, 2, 3, false)]
        [InlineData(1, 1, 9, false)]
        [InlineData(0, 9, 9, false)]
        public void UpdateNeeded_OnlyForNewerRemote(int major, int minor, int bugfix, bool expected)
        {
            UpdaterData local = new UpdaterData();
            local.SetVersionString("1.2.3");
            UpdateLogic logic = new UpdateLogic();

            RemoteUpdateData remote = logic.LoadRemoteData(ServeVersion(major, minor, bugfix));

            Assert.Equal(expected, logic.UpdateNeeded(local, remote));
        }

        [Theory]
        [InlineData("1.2.3")]
        [InlineData("1.2.3.4")]
        public void SetVersionString_TakesThreeOrFourParts(string version)
        {
            UpdaterData data = new UpdaterData();
            data.SetVersionString(version);
            Assert.Equal("1.2.3", data.GetVersionString());
        }

        [Theory]
        [InlineData("1.2")]
        [InlineData("1.a.3")]
        public void SetVersionString_RefusesOtherForms(string version)
        {
            // Both too few parts and a non-numeric part raise FormatException.
            Assert.Throws<FormatException>(() => new UpdaterData().SetVersionString(version));
        }

        [Fact]
        public async Task DownloadFile_BringsSetupToTempFolder()
        {
            string setupUrl = Serve(".exe", "setup content");
            RemoteUpdateData remote = new UpdateLogic().LoadRemoteData(ServeVersion(9, 0, 0, setupUrl));
            WebDownloader downloader = new WebDownloader(remote.DownloadURL);
            TaskCompletionSource<AsyncCompletedEventArgs> done = new TaskCompletionSource<AsyncCompletedEventArgs>();
            // The handler is attached before DownloadFile starts the download. The
            // TaskCompletionSource turns the completion event into a task the test can await.
            downloader.Client.DownloadFileCompleted += (sender, e) => done.TrySetResult(e);

            string path = downloader.DownloadFile();
            // DownloadFile returns the target path at once, so the file is read only after the
            // completion event has fired.
            AsyncCompletedEventArgs result = await done.Task;

            Assert.Null(result.Error);
            // The target is a fixed name in the temp folder, whatever name the URL carries.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "update_setup.exe"), path);
            Assert.Equal("setup content", File.ReadAllText(path));
        }

        [Fact]
        public void LoadRemoteData_NothingAnswers_ThrowsWebException()
        {
            // Port 0 lets the system choose a free port. After Stop nothing listens on it, so the
            // connection is refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Assert.Throws<WebException>(() => new UpdateLogic().LoadRemoteData("http://127.0.0.1:" + port + "/version.xml"));
        }
    }
}
