/*
 * Describes files for synchronisation by a short path and an MD5 hash of their content. SyncItem,
 * built from a local file path, hashes the file once in its constructor and exposes the hash both
 * as bytes and as lowercase hex. RemoteSyncItem holds only a short path and a hash string. The
 * parameterless SyncItem constructor leaves the hash null, so HashArray and HashString stay null.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FTP.Logic
{
    public class RemoteSyncItem
    {
        #region Variablen

        public string ShortPath
        {
            get; set;
        }

        public string HashString
        {
            get; set;
        }
        #endregion
    }

    public class SyncItem
    {
        #region Variablen

        private string localPath;
        private string shortPath;
        private byte[] hashArray;
        private bool synchronize;

        #endregion

        #region Getter und Setter
        public string LocalPath
        {
            get
            {
                return localPath;
            }

            set
            {
                localPath = value;
            }
        }

        public string ShortPath
        {
            get
            {
                return shortPath;
            }

            set
            {
                shortPath = value;
            }
        }

        public byte[] HashArray
        {
            get
            {
                return hashArray;
            }
        }

        public string HashString
        {
            get
            {
                return ByteToString(hashArray);
            }
        }

        public bool Synchronize
        {
            get
            {
                return synchronize;
            }

            set
            {
                synchronize = value;
            }
        }

        #endregion

        #region Konstruktoren

        public SyncItem(string filePath)
        {
            localPath = filePath;
            // The hash is computed only here, so setting LocalPath later does not recompute it.
            hashArray = GetMD5Hash(localPath);
        }

        public SyncItem()
        {

        }

        #endregion

        #region Methoden

        private byte[] GetMD5Hash(string filePath)
        {
            if (File.Exists(filePath))
            {
                byte[] bArray;
                // Reads the whole file into memory. Files over int.MaxValue bytes make
                // Convert.ToInt32 throw OverflowException; the file is closed then as well.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    bArray = new byte[Convert.ToInt32(fs.Length)];
                    fs.Read(bArray, 0, Convert.ToInt32(fs.Length));
                }
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] md5Hash = md5.ComputeHash(bArray, 0, bArray.Length);
                // Each hash is also printed as hex to the console as a side effect.
                Console.WriteLine(ByteToString(md5Hash));
                return md5Hash;
            }
            // For a missing file the method logs and returns null, so HashArray and HashString are
            // null instead of the constructor throwing.
            Console.WriteLine("Datei nicht gefunden");
            return null;
        }

        private String ByteToString(byte[] bytearray)
        {
            // Returns null rather than an empty string. A computed MD5 is always 16 bytes, even
            // for an empty file, so only a missing hash reaches this branch.
            if (bytearray == null || bytearray.Length == 0)
            {
                return null;
            }

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytearray.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte. For example, byte 10 becomes
                // "0a", so a 16-byte MD5 gives a 32-character string.
                builder.Append(bytearray[i].ToString("x2"));
            }
            return builder.ToString();
        }
        #endregion
    }
}
