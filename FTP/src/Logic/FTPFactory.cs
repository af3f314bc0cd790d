using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;

namespace FTP.Logic
{
    /// <summary>
    /// A plain FTP client that works on the control connection only: it connects, logs in and
    /// sends single commands such as SITE CHMOD, reading and checking every reply. After
    /// "AUTH TLS", getSslStream and setUseStream(true) move the connection to TLS.
    /// </summary>
    public class FTPFactory
    {
        #region Global Variables

        private string remoteHost = "127.0.0.1";
        private int remotePort = 21;
        private string remoteUser = "anonymous";
        private string remotePass = "";
        private string remotePath = "";
        private bool debug;
        private bool useStream;
        private bool logined;

        private TcpClient client;
        private NetworkStream netStream;
        private SslStream sslStream;

        private string reply;
        private int retValue;

        #endregion

        #region Getter and Setter

        public void setDebug(bool debug) { this.debug = debug; }

        public void setRemoteHost(string remoteHost) { this.remoteHost = remoteHost; }

        public void setRemotePort(int remotePort) { this.remotePort = remotePort; }

        public void setRemoteUser(string remoteUser) { this.remoteUser = remoteUser; }

        public void setRemotePass(string remotePass) { this.remotePass = remotePass; }

        /// <summary>
        /// Folder to change to after login; changes at once when already logged in.
        /// </summary>
        public void setRemotePath(string remotePath)
        {
            this.remotePath = remotePath;
            if (logined)
            {
                chdir(remotePath);
            }
        }

        /// <summary>
        /// true: commands and replies go through the TLS stream made by getSslStream.
        /// </summary>
        public void setUseStream(bool useStream) { this.useStream = useStream; }

        #endregion

        #region Connection

        /// <summary>
        /// Opens the control connection and reads the server's greeting (220), without logging in.
        /// </summary>
        public void loginWithoutUser()
        {
            client = new TcpClient(remoteHost, remotePort);
            netStream = client.GetStream();
            readReply();
            if (retValue != 220)
            {
                close();
                throw new IOException(reply);
            }
        }

        /// <summary>
        /// Sends USER and PASS, then changes to the remote path if one is set. Connects first when
        /// loginWithoutUser was not called.
        /// </summary>
        public void login()
        {
            if (client == null)
            {
                loginWithoutUser();
            }
            sendCommand("USER " + remoteUser);
            if (retValue == 331)
            {
                sendCommand("PASS " + remotePass);
            }
            if (retValue != 230 && retValue != 202)
            {
                throw new IOException(reply);
            }
            logined = true;
            if (!String.IsNullOrEmpty(remotePath))
            {
                chdir(remotePath);
            }
        }

        /// <summary>
        /// Starts TLS on the control connection (after "AUTH TLS" was accepted). The certificate
        /// must pass the same check as FTP.CertValidation.
        /// </summary>
        public SslStream getSslStream()
        {
            sslStream = new SslStream(netStream, true, FTP.CertValidation);
            sslStream.AuthenticateAsClient(remoteHost, null, SslProtocols.Tls12, false);
            return sslStream;
        }

        /// <summary>
        /// true: TYPE I (binary), false: TYPE A (ASCII).
        /// </summary>
        public void setBinaryMode(bool mode)
        {
            sendCommand(mode ? "TYPE I" : "TYPE A");
        }

        public void chdir(string dirName)
        {
            if (dirName == ".")
            {
                return;
            }
            sendCommand("CWD " + dirName);
        }

        /// <summary>
        /// Sends QUIT and closes the connection.
        /// </summary>
        public void close()
        {
            try
            {
                if (client != null && client.Connected)
                {
                    writeLine("QUIT");
                    readReply();
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (sslStream != null) sslStream.Close();
                if (netStream != null) netStream.Close();
                if (client != null) client.Close();
                client = null;
                sslStream = null;
                netStream = null;
                logined = false;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Sends one command and reads its reply; a reply of 400 or above throws an IOException
        /// with the server's text.
        /// </summary>
        public void sendCommand(string command)
        {
            writeLine(command);
            readReply();
            if (retValue >= 400)
            {
                throw new IOException(reply);
            }
        }

        private Stream currentStream
        {
            get { return (useStream && sslStream != null) ? (Stream)sslStream : netStream; }
        }

        private void writeLine(string command)
        {
            if (debug)
            {
                Console.WriteLine(command.StartsWith("PASS ") ? "PASS ****" : command);
            }
            byte[] cmdBytes = Encoding.ASCII.GetBytes(command + "\r\n");
            currentStream.Write(cmdBytes, 0, cmdBytes.Length);
            currentStream.Flush();
        }

        /// <summary>
        /// Reads a reply, following "123-" continuation lines up to the final "123 " line.
        /// </summary>
        private void readReply()
        {
            string line = readLine();
            if (line.Length >= 4 && line[3] == '-')
            {
                string last = line.Substring(0, 3) + " ";
                while (!line.StartsWith(last))
                {
                    line = readLine();
                }
            }
            reply = line;
            retValue = int.Parse(line.Substring(0, 3));
        }

        private string readLine()
        {
            // Byte by byte, so nothing after the reply is taken from the stream before a switch
            // to TLS.
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = currentStream.ReadByte()) != -1 && b != '\n')
            {
                if (b != '\r')
                {
                    sb.Append((char)b);
                }
            }
            if (b == -1 && sb.Length == 0)
            {
                throw new IOException("The server closed the connection.");
            }
            if (debug)
            {
                Console.WriteLine(sb.ToString());
            }
            return sb.ToString();
        }

        #endregion
    }
}
