/*
 * Holds Unix-style permissions for owner, group and all other users as three Permissions values
 * and converts them between forms. The forms are a nine-character rwx string
 * (SetPermissionsFromAttributes through GetPermission), three booleans per class
 * (CalculatePermission to build, GetPermissionAsBool and the Boolean properties to read) and the
 * digit string PermissionNumber. The static ChangePermission connects to an FTP server with an
 * FTPSetting and sends SITE CHMOD using the PermissionNumber held by the FTPItem's own handler.
 * New instances start with every class at None.
 */
using Renci.SshNet;
using System;
using System.Security.Cryptography;

namespace FTP.Logic
{
    public class PermissionsHandler
    {
        private Permissions owner;
        private Permissions group;
        private Permissions world;

        public Permissions Owner
        {
            get
            {
                return owner;
            }

            set
            {
                owner = value;
            }
        }

        public bool[] OwnerBoolean
        {
            get
            {
                return GetPermissionAsBool(owner);
            }
        }

        public Permissions Group
        {
            get
            {
                return group;
            }

            set
            {
                group = value;
            }
        }

        public bool[] GroupBoolean
        {
            get
            {
                return GetPermissionAsBool(group);
            }
        }

        public Permissions World
        {
            get
            {
                return world;
            }

            set
            {
                world = value;
            }
        }

        public bool[] WorldBoolean
        {
            get
            {
                return GetPermissionAsBool(world);
            }
        }

        public string PermissionNumber
        {
            get
            {
                // Each class is turned into a number with Convert.ToInt32 and the three results
                // are concatenated without separators. The string has exactly three characters
                // only when each value is a single digit.
                return Convert.ToInt32(owner).ToString() + Convert.ToInt32(group).ToString() + Convert.ToInt32(world).ToString();
            }
        }

        public PermissionsHandler()
        {
            owner = Permissions.None;
            group = Permissions.None;
            world = Permissions.None;
        }

        /// <summary>
        /// Berechnet die entsprechende Enum-Permissions über die Werte für Write, Read und Execute.
        /// </summary>
        public Permissions CalculatePermission(bool isRead, bool isWrite, bool isExecute)
        {
            // Adds the numeric values of the selected flags and casts the sum back to Permissions,
            // so with nothing selected the result is the value 0.
            int perm = 0;
            if (isRead) perm += (int)Permissions.Read;
            if (isWrite) perm += (int)Permissions.Write;
            if (isExecute) perm += (int)Permissions.Execute;

            return (Permissions)perm;
        }

        /// <summary>
        /// Holt die entsprechende Berechtigungen anhand der angegebenen Zeichenkette.
        /// </summary>
        public Permissions GetPermission(char[] attributes)
        {
            int perm = 0;
            // Only fixed positions are checked: 'r' at index 0, 'w' at 1, 'x' at 2. Any other
            // character there, such as '-' or 's', counts as not set, and an array shorter than
            // three throws IndexOutOfRangeException.
            if (attributes[0] == 'r')
            {
                perm += (int)Permissions.Read;
            }
            if (attributes[1] == 'w')
            {
                perm += (int)Permissions.Write;
            }
            if (attributes[2] == 'x')
            {
                perm += (int)Permissions.Execute;
            }

            return (Permissions)perm;
        }

        /// <summary>
        /// Die Attribut-Zeichenfolge z.B. "rwxrswx-wx" enthält die gesammelten Berechtigungen für den Eigentümer, die Gruppe und die aller restlichen Nutzer
        /// </summary>
        public void SetPermissionsFromAttributes(string attributes)
        {
            // Splits the string into three fixed three-character slices. For example, "rwxr-x---"
            // gives "rwx", "r-x" and "---". Characters after the ninth are ignored, and a string
            // shorter than nine makes ToCharArray throw ArgumentOutOfRangeException.
            char[] owp = attributes.ToCharArray(0, 3);
            owner = GetPermission(owp);

            char[] grp = attributes.ToCharArray(3, 3);
            group = GetPermission(grp);

            char[] wop = attributes.ToCharArray(6, 3);
            world = GetPermission(wop);
        }

        public static bool[] GetPermissionAsBool(Permissions perm)
        {
            bool[] result;
            // The array order is read, write, execute, which is the same order CalculatePermission
            // takes its arguments.
            switch (perm)
            {
                case Permissions.None:
                    result = new bool[] { false, false, false };
                    break;
                case Permissions.Execute:
                    result = new bool[] { false, false, true };
                    break;
                case Permissions.Write:
                    result = new bool[] { false, true, false };
                    break;
                case Permissions.WriteExecute:
                    result = new bool[] { false, true, true };
                    break;
                case Permissions.Read:
                    result = new bool[] { true, false, false };
                    break;
                case Permissions.ReadExecute:
                    result = new bool[] { true, false, true };
                    break;
                case Permissions.ReadWrite:
                    result = new bool[] { true, true, false };
                    break;
                case Permissions.ReadWriteExecute:
                    result = new bool[] { true, true, true };
                    break;
                // Any value that is not one of the eight named combinations maps to all false, the
                // same as None.
                default:
                    result = new bool[] { false, false, false };
                    break;
            }

            return result;
        }

        /// <summary>
        /// Verändert die Zugriffsrechte einer FTPItem Datei.
        /// </summary>
        public static bool ChangePermission(FTPSetting ftpSet, FTPItem ftpItm)
        {
            // This method returns true or throws; it never returns false. Errors are logged, the
            // connection is closed, and the error is rethrown.
            FTPFactory conn = new FTPFactory();
            try
            {
                String cmd = String.Empty;

                conn.setDebug(true);
                conn.setRemoteHost(ftpSet.ServernameWithoutPort);
                conn.setRemotePort(ftpSet.Port);
                conn.loginWithoutUser();

                // AUTH TLS and the switch to the stream come before user, password and login. This
                // keeps the TLS step ahead of the login.
                if (ftpSet.SSLTLSEncryption) { cmd = "AUTH TLS"; conn.sendCommand(cmd); conn.getSslStream(); conn.setUseStream(true); }

                // Credentials and the remote directory are set after the optional TLS step, and
                // login below uses them.
                conn.setRemoteUser(ftpSet.Username);
                conn.setRemotePass(ftpSet.Password);
                conn.setRemotePath(ftpSet.Directories);

                conn.login();
                conn.setBinaryMode(false);
                // A null name becomes empty, and CR and LF are removed so the name cannot end the
                // SITE CHMOD line early and start another command.
                string itemName = (ftpItm.ItemName ?? String.Empty).Replace("\r", String.Empty).Replace("\n", String.Empty);
                // The mode comes from the item's Permission handler, so it must already hold the
                // new owner, group and world values. For example, digits 7, 5 and 5 give "SITE
                // CHMOD 755 " followed by the name.
                cmd = "SITE CHMOD " + ftpItm.Permission.PermissionNumber + " " + itemName;
                conn.sendCommand(cmd);
                conn.close();
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Caught Error :" + e.Message);
                // The connection is closed on the failure path too before rethrowing, and throw
                // keeps the original stack trace.
                conn.close();
                throw;
            }

        }
    }
}
