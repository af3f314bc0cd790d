using DAControls.Dialogs;
using DALogic;
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace HtAccess
{
    /// <summary>
    /// Loads settings, picks the language on first run, then starts MainForm.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            HtAccessLogic.AppSettings.Load();
            // Touching the singleton forces its creation before any UI runs.
            HtAccessLogic.ProjectLogic.INSTANCE.ToString();

            // Set the name used in the load/save dialogs
            RecentlyUsedFiles.AppName = "ZENBERA-HtAccess";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Let the user choose the language at the first run
            if (HtAccessLogic.AppSettings.Lang == HtAccessLogic.Consts.LANG_UNDEF)
            {
                var frm = new LanguageSelectionDlg();
                frm.ShowDialog();
                HtAccessLogic.AppSettings.Lang = frm.SelectedLang;
                HtAccessLogic.AppSettings.Save();
            }

            // The language must be resolved before MainForm is constructed, since its localized
            // resources are looked up against the UI culture in effect when it is built.
            var culture = new CultureInfo(HtAccessLogic.AppSettings.Lang);
            // The default thread cultures cover threads started later; the current thread's
            // culture is set separately because it already exists.
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            Application.Run(new MainForm());
        }
    }
}
