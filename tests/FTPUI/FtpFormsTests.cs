/*
 * Drives the FTP forms in-process as a user would. Controls are found by field name through Field,
 * protected events are raised through Raise, and message boxes and child forms opening along the
 * way are answered from a Modal queue. The tests then check that nothing is left in that queue
 * (Pending) and read the shown texts from Messages. xUnit builds a new instance for each test, so
 * the constructor and Dispose give every test its own config folder. The tests cover form layouts,
 * profile editing that is saved immediately, server browsing, the upload dialog with its context
 * menu, and stopping an upload.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FTP.Controls;
using FTP.Logic;
using FTP.UI;
using Tests.Common;
using Tests.Redirect;
using Xunit;
using static Tests.Redirect.Modal;

namespace Tests.FTPUI
{
    /// <summary>
    /// The FTP windows as a user works them (run under Xvfb), against the local test servers:
    /// their layout from the .resx, the profile window, the server browser and the upload dialog.
    /// Profiles go to a temporary XDG_CONFIG_HOME, so the user's own profiles stay untouched.
    /// </summary>
    public class FtpFormsTests : IDisposable
    {
        /// <summary>
        /// Read before the constructor changes it, so Dispose can restore it; when it was unset,
        /// restoring null removes the variable again.
        /// </summary>
        private readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _config = Path.Combine(Path.GetTempPath(), "ftpui-" + Guid.NewGuid().ToString("N"));

        public FtpFormsTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            // The folder only exists if a test saved profiles.
            if (Directory.Exists(_config))
                Directory.Delete(_config, true);
        }

        /// <summary>
        /// Reads the saved names from disk, through the redirected XDG_CONFIG_HOME, so the tests
        /// see what the forms wrote and not their in-memory state.
        /// </summary>
        private static string[] Saved()
        {
            ManageProfiles profiles = new ManageProfiles();
            profiles.LoadProfiles();
            return profiles.FTPProfiles.Select(p => p.Profilname).ToArray();
        }

        private static string[] Names(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static void Select(ListView list, string name)
        {
            // First throws when no item has that text, which fails the test at the step that
            // expected it.
            list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
        }

        /// <summary>
        /// Every visible control has a size, lies inside its parent and overlaps no sibling (docked
        /// ones aside); buttons, labels, check boxes and group boxes have a text.
        /// </summary>
        private static void CheckLayout(Control parent)
        {
            // Hidden controls are skipped, so controls shown only in some states may overlap
            // visible ones.
            Control[] shown = parent.Controls.Cast<Control>().Where(c => c.Visible).ToArray();
            foreach (Control c in shown)
            {
                string name = parent.Name + "." + c.Name;
                Assert.True(c.Width > 0 && c.Height > 0, name + " has no size");
                // Measured against the parent's client area: a control at Left 10 with Width 100
                // fails inside a client width of 105, because its Right is 110.
                Assert.True(c.Left >= 0 && c.Top >= 0 && c.Right <= parent.ClientSize.Width && c.Bottom <= parent.ClientSize.Height, name + " lies outside " + c.Bounds + " / " + parent.ClientSize);
                // ButtonBase covers buttons, check boxes and radio buttons alike.
                if (c is ButtonBase || c is Label || c is GroupBox)
                    Assert.False(string.IsNullOrWhiteSpace(c.Text), name + " has no text");
                // A pair is skipped when either control is docked; each pair is checked from both
                // sides, so the first control found names the failure.
                foreach (Control other in shown.Where(o => o != c && o.Dock == DockStyle.None && c.Dock == DockStyle.None))
                    Assert.False(c.Bounds.IntersectsWith(other.Bounds), name + " overlaps " + other.Name);
                // Recurses into containers, including user controls, which derive from
                // ContainerControl.
                if (c is ContainerControl || c is Panel || c is GroupBox || c is SplitContainer)
                    CheckLayout(c);
            }
        }

        [Fact]
        public void EveryFormAndControl_OpensWithItsLayout()
        {
            // "/" is enough here, since the forms are only opened and nothing is listed.
            FTPSetting setting = TestServers.Setting("/");
            // The item gets a permission handler, so FrmPermissions has something to show.
            FTPItem item = new FTPItem("docs", true, 0) { Permission = new PermissionsHandler() };
            Form[] forms =
            {
                new frmConnectionSettings(), new FTPBrowser(), new FTPFileUploadDialog(), new FrmPermissions(item, setting),
                new NewDirRename(new global::FTP.Logic.FTP(setting), ""), new frmUploadProgress(setting, ""),
            };
            foreach (Form form in forms)
            {
                using (form)
                {
                    // Show runs each form's Load and layout, so the sizes checked are those after
                    // layout.
                    form.Show();
                    Assert.False(string.IsNullOrWhiteSpace(form.Text), form.Name + " has no title");
                    CheckLayout(form);
                    if (form is frmConnectionSettings)
                    {
                        ComboBox threads = Field<UsrCntrFTPSettings>(form, "usrCntrFTPSettings").ComboboxNumThreads;
                        // The thread count choices are the strings "1" to "10"; the Cast fails if
                        // an item is not a string.
                        Assert.Equal(Enumerable.Range(1, 10).Select(n => n.ToString()), threads.Items.Cast<string>());
                    }
                }
            }
        }

        [Fact]
        public void ConnectionProfiles_NewTestCopyDeleteEdit_SavedAtOnce()
        {
            // Two OK answers, one for each message shown by Test connection.
            using (frmConnectionSettings form = new frmConnectionSettings())
            using (Modal modal = new Modal().Answer(DialogResult.OK).Answer(DialogResult.OK))
            {
                form.Show();
                UsrCntrFTPSettings editor = Field<UsrCntrFTPSettings>(form, "usrCntrFTPSettings");
                TreeView tree = Field<TreeView>(form, "treeViewProfiles");

                // After New, each text change is written at once: Saved reads the profile from
                // disk without any save step.
                Field<ToolStripButton>(form, "toolBtnNewConnection").PerformClick();
                editor.TextboxProfilname.Text = "local";
                editor.TextboxServername.Text = TestServers.Host + ":" + TestServers.FtpPort;
                editor.TextboxUsername.Text = TestServers.User;
                editor.TextboxPasswort.Text = "wrong";
                Assert.Equal(new[] { "local" }, Saved());
                // Profiles appear as children of the tree's single root node.
                Assert.Equal("local", tree.Nodes[0].Nodes[0].Text);

                // Test connection: the failure names the server's reason, then the right password works.
                editor.ButtonTestConnection.PerformClick();
                editor.TextboxPasswort.Text = TestServers.Password;
                editor.ButtonTestConnection.PerformClick();
                Assert.Equal(0, modal.Pending);
                // The first message carries the server's 530 reply to the failed login; the
                // successful second message contains no bracket.
                Assert.Contains("530", modal.Messages[0]);
                Assert.DoesNotContain("[", modal.Messages[1]);

                Field<ToolStripButton>(form, "toolBtnCopyConnection").PerformClick();
                // The copy is saved at once under a name starting with "local-".
                Assert.Equal(2, Saved().Length);
                Assert.StartsWith("local-", Saved()[1]);

                Field<ToolStripButton>(form, "toolBtnDeleteConnection").PerformClick();
                Assert.Equal(new[] { "local" }, Saved());
                Assert.Equal(new[] { "local" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Edit: selecting the profile fills the editor, Edit unlocks it, a change is saved.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Field<ToolStripButton>(form, "toolBtnEditConnection").PerformClick();
                Assert.True(Field<GroupBox>(form, "groupBoxFTPConnectionSettings").Enabled);
                // Selecting the profile loads its saved password into the editor.
                Assert.Equal(TestServers.Password, editor.TextboxPasswort.Text);
                editor.TextboxDirectory.Text = "/site";
                // The chosen item "3" is stored as NumThreads 3u.
                editor.ComboboxNumThreads.SelectedItem = "3";
                ManageProfiles saved = new ManageProfiles();
                saved.LoadProfiles();
                Assert.Equal("/site", saved.FTPProfiles[0].Directories);
                Assert.Equal(3u, saved.FTPProfiles[0].NumThreads);
                // Selecting the root and then the profile again reloads the editor, showing the
                // saved count comes back into the combo box.
                tree.SelectedNode = tree.Nodes[0];
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Assert.Equal("3", editor.ComboboxNumThreads.Text);
            }

            // Bound to a setting, the editor shows its thread count as well.
            using (Form host = new Form())
            {
                UsrCntrFTPSettings bound = new UsrCntrFTPSettings();
                host.Controls.Add(bound);
                // The binding is made before the host is shown, and the combo box still shows the
                // bound count.
                bound.AddDatabindings(new FTPSetting { NumThreads = 4 });
                host.Show();
                Assert.Equal("4", bound.ComboboxNumThreads.Text);
            }
        }

        [Fact]
        public void ServerBrowser_GoesIntoFoldersAndUp_OkHandsBackTheFolder()
        {
            using (RemoteFolder folder = new RemoteFolder())
            {
                folder.Write("docs/a.txt", "a");
                folder.Write("docs/sub/b.txt", "b");
                using (FTPBrowser browser = new FTPBrowser(TestServers.Setting(folder.Dir)))
                {
                    browser.Show();
                    ListView list = Field<ListView>(browser.BrowserWindow, "listViewFiles");
                    // "[..]" is the first entry of every listing and leads to the parent folder.
                    Assert.Equal(new[] { "[..]", "docs" }, Names(list));

                    Select(list, "docs");
                    Raise(list, "OnDoubleClick", EventArgs.Empty);
                    Assert.Equal(new[] { "[..]", "sub" }, Names(list));
                    // The path box follows the folder being listed.
                    Assert.Equal(folder.Dir + "/docs", Field<TextBox>(browser, "textFolderPath").Text);

                    // Up goes above the listed folder, also when a subfolder was selected first.
                    Select(list, "sub");
                    Select(list, "[..]");
                    Raise(list, "OnDoubleClick", EventArgs.Empty);
                    Assert.Equal(new[] { "[..]", "docs" }, Names(list));

                    Select(list, "docs");
                    // Selecting a folder in the parent listing writes its full path into the
                    // setting the browser hands back.
                    Assert.Equal(folder.Dir + "/docs", browser.FTPSetting.Directories);
                }
            }
        }

        [Fact]
        public void UploadDialog_RefusesEmptyName_UploadsWithProgress_ContextMenuWorks()
        {
            string local = Path.Combine(Path.GetTempPath(), "ftpui-up-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(local);
            File.WriteAllText(Path.Combine(local, ".htaccess"), "Options -Indexes\n");
            File.WriteAllText(Path.Combine(local, "x.txt"), "x");
            using (RemoteFolder folder = new RemoteFolder())
            {
                folder.Write("a.txt", "a");
                FTPSetting setting = TestServers.Setting(folder.Dir);
                ManageProfiles profiles = new ManageProfiles();
                profiles.FTPProfiles.Add(setting);
                profiles.SaveProfiles();

                string boxes = null, number = null;
                // The dialog uploads .htaccess using the saved profile's ID, starting in the
                // remote folder.
                FTPFileUploadDialog dialog = new FTPFileUploadDialog { LocalFile = Path.Combine(local, ".htaccess"), FtpProfileID = setting.UniqueID, CurrentFolder = folder.Dir };
                using (dialog)
                using (Modal modal = new Modal()
                    .Answer(DialogResult.OK)
                    .On<frmUploadProgress>(progress => { })
                    .Answer(DialogResult.OK)
                    .On<NewDirRename>(d => { Field<TextBox>(d, "textNewDir").Text = "made"; Field<Button>(d, "btnCreate").PerformClick(); })
                    .On<NewDirRename>(d => { Field<TextBox>(d, "textNewDir").Text = "moved"; Field<Button>(d, "btnCreate").PerformClick(); })
                    .On<FrmPermissions>(d =>
                    {
                        // Number and boxes follow each other; OK sends SITE CHMOD.
                        Field<TextBox>(d, "textPermissions").Text = "750";
                        // Recorded after typing 750: group execute is set and world read is not,
                        // so this reads "True False".
                        boxes = Field<CheckBox>(d, "chkExecuteGroup").Checked + " " + Field<CheckBox>(d, "chkReadWorld").Checked;
                        Field<CheckBox>(d, "chkExecuteGroup").Checked = false;
                        // With group execute cleared, the number follows as 740.
                        number = Field<TextBox>(d, "textPermissions").Text;
                        Field<Button>(d, "btnOkay").PerformClick();
                    })
                    .Answer(DialogResult.Yes)
                    .On<frmUploadProgress>(progress => { })
                    .Answer(DialogResult.OK)
                    .On<NewDirRename>(d => { Field<TextBox>(d, "textNewDir").Text = "renamed.txt"; Field<Button>(d, "btnCreate").PerformClick(); })
                    .Answer(DialogResult.Yes)
                    .Answer(DialogResult.OK)
                    .On<frmUploadProgress>(progress => { })
                    .Answer(DialogResult.OK)
                    .On<frmUploadProgress>(progress => { })
                    .Answer(DialogResult.OK))
                {
                    dialog.Show(); // Load connects to the profile's folder
                    ListView list = Field<ListView>(Field<UsrCntrFTPBrowser>(dialog, "ftpBrowser"), "listViewFiles");
                    Button upload = Field<Button>(dialog, "buttonUpload");
                    Directory.CreateDirectory(folder.LocalPath + "/locked"); // root's: the server may not change it
                    // A file inside makes the later delete of this folder fail.
                    File.WriteAllText(folder.LocalPath + "/locked/in.txt", "i");
                    Assert.Equal(new[] { "[..]", "a.txt" }, Names(list));
                    Assert.True(upload.Enabled);

                    upload.PerformClick();
                    // With no output name, the upload is refused with the first message and
                    // nothing arrives on the server.
                    Assert.False(File.Exists(folder.LocalPath + "/.htaccess"));
                    dialog.txtOutputFileName.Text = ".htaccess";
                    upload.PerformClick();
                    Assert.Equal("Options -Indexes\n", File.ReadAllText(folder.LocalPath + "/.htaccess"));
                    // The listing is refreshed after the upload and shows the server's current
                    // entries.
                    Assert.Equal(new[] { "[..]", ".htaccess", "a.txt", "locked", "x.txt" }, Names(list));

                    ContextMenuStrip menu = list.ContextMenuStrip;
                    menu.Items["newDirToolStripMenuItem"].PerformClick();
                    Assert.True(Directory.Exists(folder.LocalPath + "/made"));
                    Select(list, "made");
                    menu.Items["renameToolStripMenuItem"].PerformClick();
                    Assert.True(Directory.Exists(folder.LocalPath + "/moved"));
                    Select(list, "moved");
                    menu.Items["changePermissionsToolStripMenuItem"].PerformClick();
                    Assert.Equal("True False", boxes);
                    Assert.Equal("740", number);
                    // stat confirms the server applied the mode from the permission dialog.
                    Assert.Equal("740", TestServers.Run("stat", "-c %a " + folder.LocalPath + "/moved"));
                    Select(list, "moved");
                    menu.Items["deleteToolStripMenuItem"].PerformClick();
                    Assert.False(Directory.Exists(folder.LocalPath + "/moved"));

                    // With the selected folder deleted, Upload goes to the listed folder.
                    File.Delete(folder.LocalPath + "/.htaccess");
                    upload.PerformClick();
                    Assert.True(File.Exists(folder.LocalPath + "/.htaccess"));

                    // A selected file is renamed in the listed folder; a refused delete is shown.
                    Select(list, "a.txt");
                    menu.Items["renameToolStripMenuItem"].PerformClick();
                    Assert.True(File.Exists(folder.LocalPath + "/renamed.txt"));
                    Select(list, "locked");
                    menu.Items["deleteToolStripMenuItem"].PerformClick();
                    // The refused delete leaves the file in place; the error appears as the sixth
                    // message.
                    Assert.True(File.Exists(folder.LocalPath + "/locked/in.txt"));

                    // The selected folder takes the upload, also after a context menu command; a
                    // refused upload ends with the server's error, not as exported.
                    Select(list, "locked");
                    upload.PerformClick();
                    // The refused upload writes nothing; its message carries the server's 553
                    // reply.
                    Assert.False(File.Exists(folder.LocalPath + "/locked/.htaccess"));

                    // An output name that a local file already has replaces that file.
                    Select(list, "[..]");
                    Raise(list, "OnDoubleClick", EventArgs.Empty);
                    dialog.txtOutputFileName.Text = "x.txt";
                    upload.PerformClick();
                    // The server's x.txt now holds the .htaccess text uploaded under that name.
                    Assert.Equal("Options -Indexes\n", File.ReadAllText(folder.LocalPath + "/x.txt"));
                    // Every queued answer and handler was used, in the order the steps opened
                    // them.
                    Assert.Equal(0, modal.Pending);
                    Assert.Equal(new[] { "Please enter a file name.", "The document was exported to the FTP server.", "Do you really want to delete the selected items?",
                        "The document was exported to the FTP server.", "Do you really want to delete the selected items?" }, modal.Messages.Take(5));
                    Assert.StartsWith("Error deleting the folder: ", modal.Messages[5]);
                    Assert.Contains("553", modal.Messages[6]);
                    Assert.Equal("The document was exported to the FTP server.", modal.Messages[7]);
                    // Exactly eight messages: no dialog appeared beyond the expected ones.
                    Assert.Equal(8, modal.Messages.Count);
                }
            }
            Directory.Delete(local, true);
        }

        [Fact]
        public void UploadProgress_StopDuringTheConnectionCheck_UploadsNothing()
        {
            string local = Path.Combine(Path.GetTempPath(), "ftpui-stop-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(local);
            File.WriteAllText(Path.Combine(local, "s.txt"), "s");
            using (RemoteFolder folder = new RemoteFolder())
            using (new Modal())
            using (frmUploadProgress progress = new frmUploadProgress(TestServers.Setting(folder.Dir), local) { ButtonStartStopVisible = true })
            {
                progress.Show();
                UsrCntrUploadProgress control = Field<UsrCntrUploadProgress>(progress, "usrCntrUploadProgress1");
                BackgroundWorker worker = Field<BackgroundWorker>(control, "worker");
                // The first call starts the worker, and the second stops it while the connection
                // check is still running.
                control.StartStopUpload();
                control.StartStopUpload();
                Stopwatch wait = Stopwatch.StartNew();
                // The worker reports its end through the form thread's message queue, so DoEvents
                // is needed for IsBusy to clear; 30 seconds bounds the wait.
                while (worker.IsBusy && wait.ElapsedMilliseconds < 30000)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.False(worker.IsBusy);
                // The stop must leave the form marked as not uploaded and the server without the
                // file.
                Assert.False(progress.Uploaded);
                Assert.False(File.Exists(folder.LocalPath + "/s.txt"));
            }
            Directory.Delete(local, true);
        }
    }
}
