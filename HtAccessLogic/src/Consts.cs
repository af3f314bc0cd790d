/*
 * Shared constants: the application name and version, the .htaccess and .htpasswd file names, the
 * language codes used by AppSettings and a CRLF line break.
 */
namespace HtAccessLogic
{
    public class Consts
    {
        public const string APPNAME = "DA-HtAccess";
        public const string MD_PREVIEW_FILE = "if_preview.html";
        public const string VERSION = "3.2.0";

        /// <summary>
        /// ProjectLogic.New appends this to the name of every new project file.
        /// </summary>
        public const string DEFAULT_EXT = ".htaccess";
        public const string HTACCESS_FILE = ".htaccess";
        public const string HTPASSWD_FILE = ".htpasswd";

        
        public const int KEY_BASE = 85634;

        public const string LANG_DE = "de";
        public const string LANG_EN = "en";
        public const string LANG_UNDEF = "undef";

        public const string CR = "\r\n";
        
    }
}
