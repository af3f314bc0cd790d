/*
 * Runs FTP and FTPS jobs against the local pure-ftpd server and checks their effect directly in
 * the test user's home on the same machine. Each test works in its own RemoteFolder, which is
 * removed on Dispose. Theories taking a bool run once over plain FTP and once with TLS. Tests that
 * build a LocalTree delete it after the using block, so a failed assert inside the block leaves
 * that temp folder behind.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FTP.Logic;
using Tests.Common;
using Xunit;

namespace Tests.FtpJobs
{
    /// <summary>
    /// FTP and FTPS jobs of FTP.Logic.FTP, FTPAsyncClass and PermissionsHandler against pure-ftpd
    /// on 127.0.0.1:2121 (see .ci/servers.sh), each in a folder of its own.
    /// </summary>
    public class FtpTests
    {
        /// <summary>
        /// Builds a client whose profile points at the folder's FTP path. Plain FTP unless ssl is
        /// set.
        /// </summary>
        private static global::FTP.Logic.FTP Ftp(RemoteFolder folder, bool ssl = false)
        {
            return new global::FTP.Logic.FTP(TestServers.Setting(folder.Dir, ssl: ssl));
        }

        /// <summary>A local tree: a.txt, sub/b.txt, sub/deep/c.txt.</summary>
        private static string LocalTree()
        {
            // The GUID gives each call its own temp root, so tests running side by side never
            // share local files.
            string root = Path.Combine(Path.GetTempPath(), "ftplocal-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "sub", "deep"));
            // The three contents have different lengths (3, 4 and 1 bytes), so a file copied to
            // the wrong place fails the content asserts.
            File.WriteAllText(Path.Combine(root, "a.txt"), "aaa");
            File.WriteAllText(Path.Combine(root, "sub", "b.txt"), "bbbb");
            File.WriteAllText(Path.Combine(root, "sub", "deep", "c.txt"), "c");
            return root;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ReadDir_ListsItemsSizesAndPermissions(bool ssl)
        {
            using (RemoteFolder folder = new RemoteFolder())
            {
                folder.Write("a.txt", "hello");
                // A dot file is written so the listing is shown to include hidden entries.
                folder.Write(".hidden", "x");
                folder.Write("sub/b.txt", "b");
                // Mode 640 differs from the mode the file is created with, so the assert on
                // PermissionNumber proves the permissions come from the server listing.
                TestServers.Run("chmod", "640 " + folder.LocalPath + "/a.txt");

                global::FTP.Logic.FTP ftp = Ftp(folder, ssl);
                ftp.ReadDir();

                // Ordinal order puts ".hidden" first, because '.' sorts before letters. Requiring
                // exactly these three names also rules out "." and ".." entries in ListFTPItems.
                Assert.Equal(new[] { ".hidden", "a.txt", "sub" }, ftp.ListFTPItems.Select(i => i.ItemName).OrderBy(n => n, System.StringComparer.Ordinal));
                FTPItem file = ftp.ListFTPItems.Single(i => i.ItemName == "a.txt");
                Assert.False(file.IsDirectory);
                // "hello" is 5 bytes, so Size must be the byte length reported by the server.
                Assert.Equal(5UL, file.Size);
                Assert.Equal("640", file.Permission.PermissionNumber);
                Assert.True(ftp.ListFTPItems.Single(i => i.ItemName == "sub").IsDirectory);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UploadFiles_UploadsLocalTreeWithSubFolders(bool ssl)
        {
            string local = LocalTree();
            using (RemoteFolder folder = new RemoteFolder())
            {
                FTPSetting setting = TestServers.Setting(folder.Dir, ssl: ssl);
                // Two workers share three files, which exercises the split of one list across
                // threads.
                setting.NumThreads = 2;
                FTPAsyncClass upload = new FTPAsyncClass(setting);

                // The list holds paths relative to local, so the upload must create sub and
                // sub/deep on the server itself.
                upload.uploadFiles(local, Sync.CreateFileListWithoutPath(local));

                Assert.Equal("aaa", File.ReadAllText(folder.LocalPath + "/a.txt"));
                Assert.Equal("bbbb", File.ReadAllText(folder.LocalPath + "/sub/b.txt"));
                Assert.Equal("c", File.ReadAllText(folder.LocalPath + "/sub/deep/c.txt"));
                // Three entries for three files: the created folders sub and sub/deep are not
                // counted as uploaded items.
                Assert.Equal(3, upload.FTP.ListUploadedItems.Count);
            }
            Directory.Delete(local, true);
        }

        [Fact]
        public void DownloadRenameCreateAndDelete()
        {
            using (RemoteFolder folder = new RemoteFolder())
            {
                folder.Write("a.txt", "download me");
                folder.Write("tree/x.txt", "x");
                folder.Write("tree/inner/y.txt", "y");
                global::FTP.Logic.FTP ftp = Ftp(folder);
                string local = Path.GetTempFileName();

                ftp.downloadFile("a.txt", local);
                Assert.Equal("download me", File.ReadAllText(local));
                File.Delete(local);

                // The order matters: b.txt exists only after the rename, and the delete below
                // needs it.
                ftp.renameFile("a.txt", "b.txt");
                Assert.True(File.Exists(folder.LocalPath + "/b.txt"));
                Assert.False(File.Exists(folder.LocalPath + "/a.txt"));

                ftp.createDirectory("newdir");
                Assert.True(Directory.Exists(folder.LocalPath + "/newdir"));

                ftp.deleteFile("b.txt");
                Assert.False(File.Exists(folder.LocalPath + "/b.txt"));

                ftp.deleteDirectory("tree");
                Assert.False(Directory.Exists(folder.LocalPath + "/tree"));
                // The entry for a file two levels down, with its full server path, shows that
                // deleting tree removed its contents first.
                Assert.Contains(folder.Dir + "/tree/inner/y.txt", ftp.ListDeletedItems);
            }
        }

        [Fact]
        public void DeleteFiles_RemovesListedFilesAndEmptyFolders()
        {
            using (RemoteFolder folder = new RemoteFolder())
            {
                folder.Write("keep.txt", "k");
                folder.Write("gone.txt", "g");
                folder.Write("sub/gone2.txt", "g");
                FTPAsyncClass job = new FTPAsyncClass(TestServers.Setting(folder.Dir));

                // Paths are given relative to the profile folder, each starting with '/'. With the
                // last argument true, sub is removed as well once it has become empty, while
                // keep.txt stays.
                job.deleteFiles("", new List<string> { "/gone.txt", "/sub/gone2.txt" }, true);

                Assert.True(File.Exists(folder.LocalPath + "/keep.txt"));
                Assert.False(File.Exists(folder.LocalPath + "/gone.txt"));
                Assert.False(Directory.Exists(folder.LocalPath + "/sub"));
            }
        }

        [Fact]
        public void UploadAndDeleteFiles_UploadsThenDeletes()
        {
            string local = LocalTree();
            using (RemoteFolder folder = new RemoteFolder())
            {
                folder.Write("old/old.txt", "o");
                FTPAsyncClass job = new FTPAsyncClass(TestServers.Setting(folder.Dir));

                // Only /sub/b.txt is uploaded, although the tree also holds a.txt. The delete list
                // then removes old.txt and its emptied folder.
                job.UploadAndDeleteFiles(local, new List<string> { "/sub/b.txt" }, new List<string> { "/old/old.txt" }, true);

                Assert.Equal("bbbb", File.ReadAllText(folder.LocalPath + "/sub/b.txt"));
                Assert.False(File.Exists(folder.LocalPath + "/a.txt"));
                Assert.False(Directory.Exists(folder.LocalPath + "/old"));
            }
            Directory.Delete(local, true);
        }

        [Fact]
        public void Upload_LockedOrMissingLocalFile_LeavesTheServerAlone()
        {
            string local = LocalTree();
            using (RemoteFolder folder = new RemoteFolder())
            {
                folder.Write("a.txt", "remote");
                global::FTP.Logic.FTP ftp = Ftp(folder);
                // FileShare.None blocks all other readers, so uploadFile must throw IOException
                // before it touches the server copy.
                using (new FileStream(Path.Combine(local, "a.txt"), FileMode.Open, FileAccess.Read, FileShare.None))
                    Assert.Throws<IOException>(() => ftp.uploadFile("a.txt", Path.Combine(local, "a.txt")));
                Assert.Equal("remote", File.ReadAllText(folder.LocalPath + "/a.txt"));
                Assert.Empty(ftp.ListUploadedItems);

                FTPAsyncClass job = new FTPAsyncClass(TestServers.Setting(folder.Dir));
                // A missing file comes first in the list. The job has to skip it and still upload
                // /sub/b.txt.
                job.uploadFiles(local, new List<string> { "/missing.txt", "/sub/b.txt" });
                // Checks that the missing file was not created on the local side either.
                Assert.False(File.Exists(Path.Combine(local, "missing.txt")));
                Assert.False(File.Exists(folder.LocalPath + "/missing.txt"));
                Assert.Equal("bbbb", File.ReadAllText(folder.LocalPath + "/sub/b.txt"));
            }
            Directory.Delete(local, true);
        }

        /// <summary>
        /// A worker ends when the server refuses an item for good or cannot be reached, instead of
        /// trying the same item again and again.
        /// </summary>
        [Fact]
        public void Workers_EndWhenTheServerRefusesOrIsGone()
        {
            string local = LocalTree();
            using (RemoteFolder folder = new RemoteFolder())
            {
                Directory.CreateDirectory(folder.LocalPath + "/ro"); // owned by root: no writing
                FTPAsyncClass upload = new FTPAsyncClass(TestServers.Setting(folder.Dir + "/ro"));
                List<string> errors = new List<string>();
                upload.FTP.NotifyErrorMessage += e => errors.Add(e.ErrorMessage);
                Task run = Task.Run(() => upload.uploadFiles(local, new List<string> { "/a.txt" }));
                // A 30 second limit: a worker that kept retrying the refused item would never
                // finish, and the wait would return false.
                Assert.True(run.Wait(30000));
                // 553 is the FTP reply for a refused file name. It must be the first error
                // reported.
                Assert.Contains("553", errors[0]);
                Assert.False(File.Exists(folder.LocalPath + "/ro/a.txt"));

                FTPSetting gone = TestServers.Setting(folder.Dir);
                // Nothing listens on port 1, so every connection fails at once.
                gone.Servername = TestServers.Host + ":1";
                FTPAsyncClass delete = new FTPAsyncClass(gone);
                run = Task.Run(() => delete.deleteFiles("", new List<string> { "/a.txt" }, false));
                bool ended = run.Wait(30000);
                // Stops the workers before the assert, so none of them keeps running if the wait
                // timed out.
                upload.StopThreads();
                delete.StopThreads();
                Assert.True(ended);
            }
            Directory.Delete(local, true);
        }

        /// <summary>
        /// The subclass only makes the protected AdaptNumThread callable from the test.
        /// </summary>
        private class Adapting : FTPAsyncClass
        {
            public Adapting(FTPSetting setting) : base(setting) { }
            public uint Adapt(int count) => AdaptNumThread(count);
        }

        [Fact]
        public void AdaptNumThread_CapsAtTheGivenCount()
        {
            FTPSetting setting = TestServers.Setting("/");
            setting.NumThreads = 4;
            Adapting job = new Adapting(setting) { ListFiles = new List<string> { "/a.txt", "/b.txt" } };
            // With NumThreads set to 4 and a count of 2, the call returns 4 and lowers NumThreads
            // to 2. The next call with a count of 0 leaves it at 2.
            Assert.Equal(4u, job.Adapt(2));
            Assert.Equal(2u, job.NumThreads);
            job.Adapt(0);
            Assert.Equal(2u, job.NumThreads);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChangePermission_SetsModeOnServer(bool ssl)
        {
            using (RemoteFolder folder = new RemoteFolder())
            {
                folder.Write("a.txt", "a");
                FTPItem item = new FTPItem("a.txt", false, 1);
                item.Permission = new PermissionsHandler();
                // "rwxr-x---" gives rwx=7, r-x=5 and ---=0, so stat's octal output must read 750.
                item.Permission.SetPermissionsFromAttributes("rwxr-x---");

                Assert.True(PermissionsHandler.ChangePermission(TestServers.Setting(folder.Dir, ssl: ssl), item));

                Assert.Equal("750", TestServers.Run("stat", "-c %a " + folder.LocalPath + "/a.txt"));
            }
        }
    }
}
