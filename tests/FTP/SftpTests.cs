/*
 * Runs the SFTP connector and the SFTP background tasks against a live SSH server. Each test
 * builds its own local temp tree and a RemoteFolder, and reads the server's files back through the
 * same path it passes to the connector. The first test calls the connector directly, in turn:
 * upload, listing, download, permission change and delete. The second test runs each task through
 * Run, which installs an inline SynchronizationContext just for RunWorkerAsync, so every progress
 * event is recorded before the completion handler releases the wait.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using FTP.Logic.SFTPLogic;
using FTP.Logic.SFTPLogic.SFTPTasks;
using Tests.Common;
using Xunit;

namespace Tests.FtpJobs
{
    /// <summary>
    /// SFTPConnector and the SFTP background tasks against OpenSSH sshd on 127.0.0.1:2222.
    /// </summary>
    public class SftpTests
    {
        [Fact]
        public void Connector_ListsTransfersCreatesDeletesAndChangesPermissions()
        {
            // The dash-free Guid gives every run its own folder, so repeated or parallel runs
            // never share files.
            string local = Path.Combine(Path.GetTempPath(), "sftplocal-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(local, "tree", "inner"));
            File.WriteAllText(Path.Combine(local, "file.txt"), "file");
            File.WriteAllText(Path.Combine(local, "tree", "t.txt"), "t");
            File.WriteAllText(Path.Combine(local, "tree", "inner", "i.txt"), "i");
            using (RemoteFolder folder = new RemoteFolder())
            {
                string remote = folder.LocalPath;
                // A dot file on the server, so the listing below holds an entry that GetFiles with
                // false leaves out.
                folder.Write(".hidden", "h");
                SFTPConnector connector = new SFTPConnector(TestServers.Setting(folder.Dir, sftp: true));
                // A folder uploads without a progress handler too.
                connector.UploadDirectory(remote, Path.Combine(local, "tree", "inner"), true);
                // The uploaded folder keeps its own name under the target, landing at remote/inner
                // and not in remote itself.
                Assert.Equal("i", File.ReadAllText(remote + "/inner/i.txt"));
                // Removed again so the later listing holds exactly the four expected entries.
                connector.DeleteWholeDirectory(remote + "/inner");
                List<string> folderMessages = new List<string>();
                connector.FolderProgressChanged += (s, p) => folderMessages.Add(p.Message);

                connector.UploadFile(remote, Path.Combine(local, "file.txt"));
                connector.UploadDirectory(remote, Path.Combine(local, "tree"), true);
                connector.CreateDirectory(remote + "/made");
                Assert.Equal("file", File.ReadAllText(remote + "/file.txt"));
                Assert.Equal("i", File.ReadAllText(remote + "/tree/inner/i.txt"));
                Assert.Contains(remote + "/tree/t.txt", folderMessages);

                var entries = connector.ReadDirectory(remote).ToList();
                // ReadDirectory yields no "." or ".." entries here, and the dot file is listed
                // like any other name.
                Assert.Equal(new[] { ".hidden", "file.txt", "made", "tree" }, entries.Select(e => e.Name));
                Assert.Equal(new[] { "made", "tree" }, connector.GetFolders(entries, false).Select(e => e.Name));
                Assert.Equal(new[] { "file.txt" }, connector.GetFiles(entries, false).Select(e => e.Name));

                string download = local + "-down";
                Directory.CreateDirectory(download);
                connector.DownloadFile(remote + "/file.txt", Path.Combine(download, "file.txt"));
                // The remote folder is recreated under the target as download/tree, with its
                // nested inner folder.
                connector.DownloadDirectory(remote + "/tree", download, true);
                Assert.Equal("file", File.ReadAllText(Path.Combine(download, "file.txt")));
                Assert.Equal("i", File.ReadAllText(Path.Combine(download, "tree", "inner", "i.txt")));
                Directory.Delete(download, true);

                // The digits of 640 are the chmod mode as stat -c %a prints it, so the server must
                // read them in octal notation.
                connector.SetAttributes(remote + "/file.txt", 640);
                Assert.Equal("640", TestServers.Run("stat", "-c %a " + remote + "/file.txt"));

                connector.DeleteFile(remote + "/file.txt");
                connector.DeleteDirectory(remote + "/made");
                connector.DeleteWholeDirectory(remote + "/tree");
                // DeleteDirectory removes the empty "made" folder, while DeleteWholeDirectory also
                // empties "tree"; only the test's own dot file remains.
                Assert.Equal(new[] { ".hidden" }, Directory.GetFileSystemEntries(remote).Select(Path.GetFileName));
                connector.Disconnect();
            }
            Directory.Delete(local, true);
        }

        /// <summary>
        /// Runs a task to its end and returns the progress percentages it reported. The worker
        /// posts its events to the context current at RunWorkerAsync; an inline one raises them on
        /// the worker thread in order, all before completion, so none is still on its way (without
        /// one they go to pool threads, which a busy machine may reach late).
        /// </summary>
        private static List<int> Run(BaseBackgroundTask task)
        {
            List<int> progress = new List<int>();
            ManualResetEventSlim done = new ManualResetEventSlim();
            System.Exception error = null;
            task.ProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);
            task.RunWorkerCompleted += (s, e) => { error = e.Error; done.Set(); };
            // The previous context is put back right after RunWorkerAsync, since the worker has
            // already captured InlineContext by then and the test thread must not keep it.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new InlineContext());
            task.RunWorkerAsync();
            SynchronizationContext.SetSynchronizationContext(previous);
            // The completion handler sets the event; a task still running after 60 seconds fails
            // the test instead of hanging it.
            Assert.True(done.Wait(60000));
            Assert.Null(error);
            return progress;
        }

        /// <summary>
        /// Post runs the callback at once on the posting thread, the worker thread here, so reports
        /// keep their order.
        /// </summary>
        private class InlineContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => d(state);
        }

        [Fact]
        public void Tasks_RunAsBackgroundWorkersAndReportProgress()
        {
            string local = Path.Combine(Path.GetTempPath(), "sftptask-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(local, "dir", "sub"));
            // 1 << 20 is 1,048,576 ASCII characters, so the file holds as many bytes, enough for
            // many progress reports.
            File.WriteAllText(Path.Combine(local, "up.txt"), new string('u', 1 << 20));
            File.WriteAllText(Path.Combine(local, "dir", "d.txt"), new string('d', 1 << 20));
            File.WriteAllText(Path.Combine(local, "dir", "sub", "s.txt"), "s");
            using (RemoteFolder folder = new RemoteFolder())
            {
                var setting = TestServers.Setting(folder.Dir, sftp: true);
                string remote = folder.LocalPath;

                var create = new CreateDirectoryTask(true, false) { FTPSetting = setting, NewDirectoryPath = remote + "/new" };
                // The sort makes the check independent of the order of the three reports.
                Assert.Equal(new[] { 25, 50, 60 }, Run(create).OrderBy(p => p));
                Assert.True(Directory.Exists(remote + "/new"));

                var upload = new UploadFileTask(true, false) { FTPSetting = setting, FileName = Path.Combine(local, "up.txt"), TargetDir = remote + "/new" };
                // The connector polls a byte count that SSH.NET raises on another thread, so its last
                // report may come before the count reaches 100; only that it reports is certain.
                List<int> upProgress = Run(upload);
                Assert.True(upProgress.Count > 3 && upProgress.All(p => p >= 0 && p <= 100));
                Assert.Equal(1 << 20, new FileInfo(remote + "/new/up.txt").Length);

                var uploadDir = new UploadDirectoryTask(true, false) { FTPSetting = setting, LocalDir = Path.Combine(local, "dir"), TargetDir = remote };
                List<int> dirProgress = Run(uploadDir);
                // Two reports of -1 here, matching the two files the task counts, d.txt and s.txt.
                Assert.Equal(2, dirProgress.Count(p => p == -1));
                Assert.Equal(2, uploadDir.FileCount);
                // Unlike the connector's UploadDirectory, the task puts the folder's contents
                // straight into TargetDir, so sub and d.txt sit directly in remote.
                Assert.Equal("s", File.ReadAllText(remote + "/sub/s.txt"));

                var download = new DownloadFileTask(true, false) { FTPSetting = setting, RemoteFilePath = remote + "/d.txt", LocalFilePath = Path.Combine(local, "down.txt") };
                List<int> downProgress = Run(download);
                Assert.True(downProgress.Count > 3 && downProgress.All(p => p >= 0 && p <= 100));
                Assert.Equal(1 << 20, new FileInfo(Path.Combine(local, "down.txt")).Length);
            }
            Directory.Delete(local, true);
        }
    }
}
