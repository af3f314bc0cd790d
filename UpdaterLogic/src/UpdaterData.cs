/*
 * Holds the installed application's version and the updater settings. SetVersionString fills the
 * three numbers from text, and UpdateLogic.UpdateNeeded compares them with a RemoteUpdateData.
 */
using System;

namespace UpdaterLogic
{
    public class UpdaterData
    {
        

        public string UpdateURL { get; set; }
        public Int32 MajorVersion { get; set; }
        public Int32 MinorVersion { get; set; }
        public Int32 BugfixVersion { get; set; }
        public bool AutoUpdate { get; set; }
        public bool AutoClose { get; set; }
        public bool TerminateApplicationOnUpdate { get; set; }
        public string UpdaterTitle { get; set; }

        public IUpdateLicenseCheck UpdateLicenseCheck { get; set; }

        public string AppTitle { get; set; }

        public UpdaterData()
        {
            UpdateURL = string.Empty;
            MajorVersion = 0;
            MinorVersion = 0;
            BugfixVersion = 0;
            AutoUpdate = false;
            // AutoClose is the only flag that defaults to true.
            AutoClose = true;
            TerminateApplicationOnUpdate = false;
            UpdaterTitle = "Update Client";
        }

        public void SetVersionString(string s)
        {
            string[] tokens = s.Split('.');

            if ((tokens.Length != 3)
                && (tokens.Length != 4))
            {
                throw new FormatException("Version String must be numeric x.x.x or x.x.x.x");
            }

            // Each token must parse as an Int16, so "1.x.3" throws FormatException and "70000.0.0"
            // throws OverflowException, with some fields possibly already set.
            MajorVersion = Convert.ToInt16(tokens[0]);
            MinorVersion = Convert.ToInt16(tokens[1]);
            BugfixVersion = Convert.ToInt16(tokens[2]);

        }
        
        
        
        public string GetVersionString()
        {
            return MajorVersion.ToString() + "." + MinorVersion.ToString() + "." + BugfixVersion.ToString();
        }
    }
}
