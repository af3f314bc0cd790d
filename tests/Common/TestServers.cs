using System;
using System.Diagnostics;
using System.IO;
using FTP.Logic;

namespace Tests.Common
{
    /// <summary>
    /// The local test servers that .ci/servers.sh starts: pure-ftpd (FTP and FTPS, TLS optional)
    /// on 127.0.0.1:2121 and OpenSSH sshd (SFTP) on 127.0.0.1:2222, both for the user htatest.
    /// The tests run on the same machine, so they prepare and check the server side directly in
    /// the user's home folder.
    /// </summary>
    public static class TestServers
    {
        public const string Host = "127.0.0.1";
        public const int FtpPort = 2121;
        public const int SftpPort = 2222;
        public const string User = "htatest";
        public const string Password = "htatest";

        /// <summary>The user's home: "/" for FTP (chrooted), the same path for SFTP.</summary>
        public const string Home = "/home/" + User;

        /// <summary>
        /// A profile for the test servers; dir is the FTP path ("/x"), which SFTP sees below Home.
        /// </summary>
        public static FTPSetting Setting(string dir, bool sftp = false, bool ssl = false)
        {
            FTPSetting setting = new FTPSetting();
            setting.Profilname = "test";
            setting.Servername = Host + ":" + (sftp ? SftpPort : FtpPort);
            setting.Username = User;
            setting.Password = Password;
            setting.Directories = sftp ? Home + dir : dir;
            setting.SFTP = sftp;
            setting.SSLTLSEncryption = ssl;
            return setting;
        }

        /// <summary>
        /// Gives files and folders below path to the test user, so the servers may change them.
        /// </summary>
        public static void GiveToUser(string path)
        {
            Run("chown", "-R " + User + ": \"" + path + "\"");
        }

        /// <summary>Runs a command and returns its standard output.</summary>
        public static string Run(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }
    }

    /// <summary>
    /// A folder of its own in the test user's home for one test, removed again on Dispose.
    /// </summary>
    public sealed class RemoteFolder : IDisposable
    {
        /// <summary>Path as the FTP server sees it, e.g. "/ftptest-0123...".</summary>
        public string Dir { get; }

        /// <summary>The same folder in the local file system (and for SFTP).</summary>
        public string LocalPath { get; }

        public RemoteFolder()
        {
            Dir = "/ftptest-" + Guid.NewGuid().ToString("N");
            LocalPath = TestServers.Home + Dir;
            Directory.CreateDirectory(LocalPath);
            TestServers.GiveToUser(LocalPath);
        }

        /// <summary>Writes a file below the folder (relative path with '/') and gives it to the user.</summary>
        public string Write(string relative, string content)
        {
            string path = Path.Combine(LocalPath, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            TestServers.GiveToUser(LocalPath);
            return path;
        }

        public void Dispose()
        {
            if (Directory.Exists(LocalPath))
            {
                Directory.Delete(LocalPath, true);
            }
        }
    }
}
