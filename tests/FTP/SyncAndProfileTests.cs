/*
 * Tests three features against the local test servers. Sync compares a local tree with the
 * server's .sync hash file. ManageProfiles saves profiles to XML and loads them back.
 * CheckConnection tests a profile over FTP and over SFTP. The Sync test builds two Sync objects
 * over one folder: the first with no .sync on the server, the second after the .sync written
 * locally by the first has been placed on the server and the local tree has been changed.
 */
using System;
using System.IO;
using System.Linq;
using FTP.Logic;
using Tests.Common;
using Xunit;

namespace Tests.FtpJobs
{
    /// <summary>
    /// Sync lists against the server's .sync file, profiles saved and loaded by ManageProfiles,
    /// and the connection test of a profile (FTP and SFTP), against the local test servers.
    /// </summary>
    public class SyncAndProfileTests
    {
        [Fact]
        public void Sync_ComparesLocalTreeWithServersSyncFile()
        {
            string local = Path.Combine(Path.GetTempPath(), "synclocal-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(local, "sub"));
            File.WriteAllText(Path.Combine(local, "a.txt"), "a1");
            File.WriteAllText(Path.Combine(local, "same.txt"), "s");
            File.WriteAllText(Path.Combine(local, "sub", "b.txt"), "b");
            using (RemoteFolder folder = new RemoteFolder())
            {
                FTPSetting setting = TestServers.Setting(folder.Dir);

                // No .sync on the server: the hash file and every file are to be uploaded.
                Sync first = new Sync(local, setting);
                // The hash file leads the upload list and keeps a backslash, unlike the slash
                // paths of the data files.
                Assert.Equal(@"\.sync", first.ListUploadFiles[0]);
                // Ordinal sorting, because only the set of files is checked and not their listing
                // order.
                Assert.Equal(new[] { "/a.txt", "/same.txt", "/sub/b.txt" }, first.ListUploadFiles.Skip(1).OrderBy(f => f, StringComparer.Ordinal));
                Assert.Empty(first.ListDeleteFiles);

                // The server now holds that state; then a.txt changes, c.txt is new, sub/b.txt gone.
                File.Copy(Path.Combine(local, ".sync"), folder.LocalPath + "/.sync");
                TestServers.GiveToUser(folder.LocalPath);
                File.WriteAllText(Path.Combine(local, "a.txt"), "a2");
                File.WriteAllText(Path.Combine(local, "c.txt"), "c");
                File.Delete(Path.Combine(local, "sub", "b.txt"));

                Sync second = new Sync(local, setting);
                Assert.Contains(@"\.sync", second.ListUploadFiles);
                Assert.Contains("/a.txt", second.ListUploadFiles);
                Assert.Contains("/c.txt", second.ListUploadFiles);
                // same.txt is unchanged, so its hash still matches the server's .sync.
                Assert.DoesNotContain("/same.txt", second.ListUploadFiles);
                // b.txt is still in the server's .sync but gone locally, which makes it the only
                // deletion.
                Assert.Equal(new[] { "/sub/b.txt" }, second.ListDeleteFiles.ToArray());
                // No .remotesync file is left in the local tree after the comparison.
                Assert.False(File.Exists(Path.Combine(local, ".remotesync")));
            }
            Directory.Delete(local, true);
        }

        [Fact]
        public void ManageProfiles_SavesAndLoadsEveryProfile()
        {
            // The profile file sits in a fresh folder that does not exist yet, so SaveProfiles has
            // to create it.
            string path = Path.Combine(Path.GetTempPath(), "profiles-" + System.Guid.NewGuid().ToString("N"), "profiles.xml");
            ManageProfiles profiles = new ManageProfiles();
            // Adds a default profile, which comes back named "New connection".
            profiles.CreateNewFTPSetting();
            FTPSetting sftp = TestServers.Setting("/web", sftp: true);
            sftp.NumThreads = 3;
            sftp.HidePasswort = true;
            sftp.AutoDelete = true;
            profiles.FTPProfiles.Add(sftp);
            FTPSetting copy = sftp.Clone();
            profiles.FTPProfiles.Add(copy);

            profiles.SaveProfiles(path);
            ManageProfiles loaded = new ManageProfiles();
            loaded.LoadProfiles(path);

            Assert.Equal(3, loaded.FTPProfiles.Count);
            Assert.Equal("New connection", loaded.FTPProfiles[0].Profilname);
            FTPSetting back = loaded.FTPProfiles[1];
            Assert.Equal(sftp.UniqueID, back.UniqueID);
            // Servername is split into host and port; Directories comes back as the test home plus
            // /web. NumThreads is compared as 3u, because a boxed int never equals a boxed uint.
            Assert.Equal(new object[] { "test", "127.0.0.1:2222", "127.0.0.1", 2222, "htatest", "htatest", TestServers.Home + "/web", true, false, true, 3u, true },
                new object[] { back.Profilname, back.Servername, back.ServernameWithoutPort, back.Port, back.Username, back.Password, back.Directories, back.SFTP, back.SSLTLSEncryption, back.HidePasswort, back.NumThreads, back.AutoDelete });
            Assert.NotEqual(sftp.UniqueID, copy.UniqueID);
            Assert.Equal(copy.UniqueID, loaded.FTPProfiles[2].UniqueID);
            Assert.NotEqual(loaded.FTPProfiles[0].UniqueID, back.UniqueID);
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CheckConnection_TrueForGoodProfile_FalseWithMessageForWrongPassword(bool sftp)
        {
            using (RemoteFolder folder = new RemoteFolder())
            {
                FTPSetting setting = TestServers.Setting(folder.Dir, sftp: sftp);
                string error;
                // On failure, the error text becomes the assertion message.
                Assert.True(setting.CheckConnection(out error), error);

                setting.Password = "wrong";
                // Both protocols must refuse the wrong password and give a non-empty reason.
                Assert.False(setting.CheckConnection(out error));
                Assert.False(string.IsNullOrEmpty(error));
            }
        }
    }
}
