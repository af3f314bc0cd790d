/*
 * Drives the shown main window the way a user does. Each test builds a fresh MainForm in the
 * constructor and reaches the designer's private fields through Modal.Field. Fill fills the
 * error-page and custom-code panels, Click clicks menu items, and a Modal answers the message
 * boxes and file dialogs those clicks open. MainForm works on the ProjectLogic singleton, so the
 * file's classes share one model through the "ProjectLogic" collection. FirstStartTests runs the
 * program's entry point twice against a deleted settings file and answers the language dialog with
 * a timer of its own.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DAControls.Dialogs;
using FTP.Logic;
using FTP.UI;
using HtAccess;
using HtAccessLogic;
using Tests.Common;
using Tests.Redirect;
using Xunit;
using static Tests.Redirect.Modal;

// Windows Forms under Mono does not stand forms on several test threads at once (the test host
// crashed with the FTP form tests running beside these), and tests change process-wide state
// (XDG_CONFIG_HOME, the settings and profile files): every test runs one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.App
{
    /// <summary>
    /// The program's jobs as a user does them: a shown MainForm, its menu items clicked, its
    /// panels filled, and the dialogs and message boxes answered through <see cref="Modal"/>.
    /// </summary>
    [Collection("ProjectLogic")]
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// A folder of its own for each test instance: the "N" format gives 32 hex digits with no
        /// hyphens. Exports and project files land here, and Dispose deletes it recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "hta-main-" + Guid.NewGuid().ToString("N"));
        private readonly MainForm _form;
        /// <summary>
        /// The two panels Fill writes into; their own private fields are reached through them in
        /// the same way.
        /// </summary>
        private readonly Control _errors;
        private readonly Control _custom;

        public MainFormTests()
        {
            Directory.CreateDirectory(this._dir);
            // Sets the folder name the recently-used list is kept under
            // (ApplicationData/<AppName>/RecentlyUsedFiles.txt, as ProjectLogicTests reads it), so
            // these tests keep a list of their own.
            DALogic.RecentlyUsedFiles.AppName = "HtAccessTests";
            this._form = new MainForm();
            this._form.Show();
            // Field reads a designer field by name through reflection; a misspelt or renamed field
            // makes GetField return null and the call throw NullReferenceException.
            this._errors = Field<Control>(this._form, "errorDocumentPanel");
            this._custom = Field<Control>(this._form, "customSettingsPanel");
        }

        public void Dispose()
        {
            // Cleared before Close because a changed project makes leaving ask whether to save
            // (see the exit step in SaveAsNewOpen), and no Modal is running here to answer that
            // box.
            ProjectLogic.INSTANCE.Dirty = false;
            this._form.Close();
            Directory.Delete(this._dir, true);
        }

        /// <summary>Ticks both panels and types an error page and custom code into them.</summary>
        private void Fill(string page404, string custom)
        {
            // Ticking checkBoxActive is what puts a panel's section into the output; the Export
            // test shows that unticking the custom panel drops "# Custom Data".
            Field<CheckBox>(this._errors, "checkBoxActive").Checked = true;
            Field<TextBox>(this._errors, "textError404").Text = page404;
            Field<CheckBox>(this._custom, "checkBoxActive").Checked = true;
            Field<TextBox>(this._custom, "textCustomData").Text = custom;
        }

        private void Click(string item)
        {
            // The item name is the designer field of the menu item; PerformClick raises its Click
            // as a user's click does.
            Field<ToolStripItem>(this._form, item).PerformClick();
        }

        [Fact]
        public void Export_WritesThePanelsIntoTheChosenFolder_LeavesUntickedOut()
        {
            this.Fill("/e404.html", "Options -Indexes");
            // The export dialog is accepted with what it shows, and the file then lands in _dir,
            // so this value is what picks the folder.
            ProjectLogic.INSTANCE.Model.LastExportFolder = this._dir;
            // Steps run in queue order: first the file dialog, then the message box that reports
            // the export.
            using (Modal modal = new Modal().AcceptFile().Answer(DialogResult.OK))
            {
                this.Click("menuExport");
                // Exactly one message box came, with this text.
                Assert.Equal(new[] { "File exported !" }, modal.Messages);
            }
            string file = Path.Combine(this._dir, ".htaccess");
            // Each section starts with a "# ..." line, and lines end in CRLF whatever the
            // platform's newline is.
            Assert.Contains("# Error Pages\r\nErrorDocument 404 /e404.html\r\n", File.ReadAllText(file));
            Assert.Contains("# Custom Data\r\nOptions -Indexes\r\n", File.ReadAllText(file));

            Field<CheckBox>(this._custom, "checkBoxActive").Checked = false;
            // Calling Export with a folder opens no dialog and no message box; it overwrites the
            // same .htaccess.
            this._form.Export(this._dir);
            Assert.DoesNotContain("# Custom Data", File.ReadAllText(file));
            Assert.Contains("ErrorDocument 404 /e404.html", File.ReadAllText(file));
        }

        [Fact]
        public void Copy_PutsTheHtAccessOnTheClipboard()
        {
            this.Fill("/e404.html", "Options -Indexes");
            using (Modal modal = new Modal().Answer(DialogResult.OK))
            {
                this.Click("menuCopy");
                Assert.Equal(new[] { "Content copied to clipboard !" }, modal.Messages);
            }
            // The whole clipboard text is exactly these two sections in this order, so no other
            // function of the form's project adds anything.
            Assert.Equal("# Error Pages\r\nErrorDocument 404 /e404.html\r\n# Custom Data\r\nOptions -Indexes\r\n", Clipboard.GetText());
        }

        [Fact]
        public void SaveAsNewOpen_BringsThePanelsBack_ClosingAChangedProjectAsks()
        {
            string file = Path.Combine(this._dir, "p.htaccess");
            this.Fill("/e404.html", "Options -Indexes");
            // Any change marks the title with " *".
            Assert.EndsWith(" *", this._form.Text);
            // Saving with a path skips the dialog; the title becomes "ProgName - filename" with no
            // star.
            this._form.SaveProjectAs(file);
            Assert.Equal(ProjectLogic.INSTANCE.Model.ProgName + " - p.htaccess", this._form.Text);

            // No Modal is needed: the project was just saved, so New asks nothing, and the panel
            // comes back unticked.
            this.Click("menuNew");
            Assert.False(Field<CheckBox>(this._errors, "checkBoxActive").Checked);
            // This change makes the project dirty, so Open first asks about saving. No discards
            // the change, then the file dialog is accepted with the name set just before.
            Field<TextBox>(this._errors, "textError404").Text = "/changed.html";
            Field<OpenFileDialog>(this._form, "openFileDialog").FileName = file;
            using (Modal modal = new Modal().Answer(DialogResult.No).AcceptFile())
            {
                this.Click("menuOpen");
                // Pending at 0 shows that both windows came, in that order.
                Assert.Equal(0, modal.Pending);
            }
            Assert.Equal("/e404.html", Field<TextBox>(this._errors, "textError404").Text);
            Assert.Equal("Options -Indexes", Field<TextBox>(this._custom, "textCustomData").Text);
            Assert.True(Field<CheckBox>(this._custom, "checkBoxActive").Checked);
            // A loaded project counts as unchanged.
            Assert.False(ProjectLogic.INSTANCE.Dirty);

            Field<TextBox>(this._custom, "textCustomData").Text = "Options +Indexes";
            // Cancel on the save question keeps the window open; the question names the shown file
            // name.
            using (Modal modal = new Modal().Answer(DialogResult.Cancel))
            {
                this.Click("menuExit");
                Assert.Equal(new[] { "Save the changes in 'p.htaccess' ?" }, modal.Messages);
            }
            Assert.True(this._form.Visible);
        }

        [Fact]
        public void UploadByFtp_PutsTheHtAccessOnTheServer_RemembersTheProfile()
        {
            // The profile file is shared with the program's own use, so its text is kept and
            // restored in finally; null means there was none, and the file is deleted again.
            ManageProfiles profiles = new ManageProfiles();
            string saved = File.Exists(profiles.FilePath) ? File.ReadAllText(profiles.FilePath) : null;
            // remote.Dir goes into the profile, and remote.LocalPath is where the uploaded file is
            // read back; the using disposes the folder after the test.
            using (RemoteFolder remote = new RemoteFolder())
            {
                try
                {
                    FTPSetting setting = TestServers.Setting(remote.Dir);
                    profiles.FTPProfiles.Add(setting);
                    // Written to the file before the upload dialog opens, since the dialog lists
                    // the profiles from that file.
                    profiles.SaveProfiles();
                    this.Fill("/e404.html", "Options -Indexes");
                    using (Modal modal = new Modal()
                        .On<FTPFileUploadDialog>(dlg =>
                        {
                            // Index 0 is picked; the later check that the project remembers
                            // setting.UniqueID shows it is this profile.
                            Field<ComboBox>(dlg, "cboFTPProfiles").SelectedIndex = 0;
                            Field<Button>(dlg, "buttonConnect").PerformClick();
                            // Posted, so the progress window and message box that follow open outside this step.
                            dlg.BeginInvoke((Action)Field<Button>(dlg, "buttonUpload").PerformClick);
                        })
                        .Answer(DialogResult.OK)
                        .On<FTPFileUploadDialog>(dlg => dlg.Close()))
                    {
                        // The queue holds three steps: the upload dialog, the box the upload ends
                        // with (OK), then the same dialog once more, which is closed.
                        this.Click("menuUpload");
                        Assert.Equal(0, modal.Pending);
                    }
                    // The server copy holds exactly the text the project generates.
                    Assert.Equal(ProjectLogic.INSTANCE.GenerateHtAccess(), File.ReadAllText(Path.Combine(remote.LocalPath, ".htaccess")));
                    // An upload stores the chosen profile's UniqueID in the model.
                    Assert.Equal(setting.UniqueID, ProjectLogic.INSTANCE.Model.FtpProfileID);

                    string file = Path.Combine(this._dir, "p.htaccess");
                    this._form.SaveProjectAs(file);
                    this._form.NewProject();
                    // Save, New and Open are called directly, so no dialogs open; the profile ID
                    // must come back from the file.
                    this._form.OpenProject(file);
                    string selected = null;
                    using (Modal modal = new Modal().On<FTPFileUploadDialog>(dlg =>
                    {
                        selected = Field<ComboBox>(dlg, "cboFTPProfiles").Text;
                        dlg.Close();
                    }))
                    {
                        this.Click("menuUpload");
                    }
                    // The reopened project preselects its profile; the combo shows a profile as
                    // its name followed by its folder in parentheses.
                    Assert.Equal("test (" + remote.Dir + ")", selected);
                }
                finally
                {
                    // Runs even when an assertion fails, so a failed test still restores the
                    // profile file.
                    if (saved != null)
                        File.WriteAllText(profiles.FilePath, saved);
                    else
                        File.Delete(profiles.FilePath);
                }
            }
        }
    }

    /// <summary>
    /// The first start through the program's entry point: the language dialog, then the main
    /// window; the second start skips the dialog.
    /// </summary>
    [Collection("ProjectLogic")]
    public class FirstStartTests
    {
        [Fact]
        public void FirstStart_AsksTheLanguageOnce()
        {
            // The settings file under LocalApplicationData is kept and restored in finally, as the
            // profile file is above.
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DA-HtAccess", "settings.xml");
            string saved = File.Exists(settings) ? File.ReadAllText(settings) : null;
            // Kept because choosing German in the dialog changes the culture of this thread;
            // finally puts both back.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            int dialogs = 0;
            string title = null;
            // A timer of its own rather than a Modal: Modal hands over only modal forms, and the
            // main window is not one.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The last visible form of this thread in Application.OpenForms stands for the
                // topmost one.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => !f.InvokeRequired && f.Visible);
                if (top is LanguageSelectionDlg)
                {
                    dialogs++;
                    Field<RadioButton>(top, "radioGerman").Checked = true;
                    Field<Button>(top, "buttonOK").PerformClick();
                }
                else if (top is MainForm)
                {
                    // The title is read before Close; closing the main window lets the entry-point
                    // call return.
                    title = top.Text;
                    top.Close();
                }
            };
            try
            {
                // With no settings file, the start counts as a first start.
                File.Delete(settings);
                timer.Start();
                // Invoke with null arguments works only for an entry point that takes no
                // parameters.
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
                Assert.Equal(1, dialogs);
                // The language choice is written to the settings file as "de".
                Assert.Contains("<Lang>de</Lang>", File.ReadAllText(settings));
                // The main window's title ends with the shown file name.
                Assert.EndsWith(".htaccess", title);

                typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
                // The second start reads the settings written before, so the dialog count stays at
                // 1.
                Assert.Equal(1, dialogs);
            }
            finally
            {
                timer.Dispose();
                // Set back to null so threads made later fall back to the system's culture.
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                if (saved != null)
                    File.WriteAllText(settings, saved);
                else
                    File.Delete(settings);
            }
        }
    }
}
