/*
 * Tests the redirect panel hosted in a plain shown Form. The constructor gives ProjectLogic a
 * fresh model, binds the panel to its redirect function and takes its list view. Add writes
 * straight into the model and refreshes the panel with ModelToForm. Click, Select, Raise and the
 * Enter action work the toolbar, the list and EditRedirectDlg as a user would, while Modal answers
 * the dialogs. Each test then checks the model's Items, the list rows through Rows, and the lines
 * GenerateHtAccess writes. Type index 0 stands for 301 and 1 for 302 in all of these checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HtAccess.Panels.Redirect;
using HtAccessLogic;
using HtAccessLogic.Model;
using HtAccessLogic.Model.Redirect;
using Xunit;
using static Tests.Redirect.Modal;

namespace Tests.Redirect
{
    /// <summary>
    /// The redirect panel's jobs as a user does them: the panel sits in a shown form with its
    /// function from ProjectLogic, toolbar buttons are clicked, and the dialogs and message boxes
    /// it opens are answered through <see cref="Modal"/>. Shares ProjectLogic, so it is in the
    /// "ProjectLogic" collection.
    /// </summary>
    [Collection("ProjectLogic")]
    public class RedirectPanelTests : IDisposable
    {
        private readonly Form _host = new Form();
        private readonly RedirectPanel _panel = new RedirectPanel();
        private readonly RedirectData _data;
        private readonly ListView _list;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "hta-redirect-" + Guid.NewGuid().ToString("N"));

        public RedirectPanelTests()
        {
            Directory.CreateDirectory(this._dir);
            // A fresh model, because the singleton keeps whatever the previous test left in it.
            ProjectLogic.INSTANCE.Model = new DataModel();
            this._data = (RedirectData)ProjectLogic.INSTANCE.GetFunction(RedirectData.REDIRECT);
            // Enabled so that GenerateHtAccess writes the redirect section the tests look for.
            this._data.Enabled = true;
            // In this order: the data first, then the bindings on it, then the values shown.
            this._panel.SetData(this._data);
            this._panel.InitializeBindings();
            this._panel.ModelToForm();
            this._host.Controls.Add(this._panel);
            this._host.Show();
            // The list the rows and selections are read from; Rows reads the source, target and
            // code columns.
            this._list = Field<ListView>(this._panel, "listViewItems");
        }

        public void Dispose()
        {
            // Disposing the host form disposes the panel it contains.
            this._host.Dispose();
            Directory.Delete(this._dir, true);
        }

        private void Add(string source, string target, int type)
        {
            // Goes straight into the model, so ModelToForm is needed to show the item in the list.
            this._data.Items.Add(new RedirectItem(source, target, type));
            this._panel.ModelToForm();
        }

        private void Click(string button)
        {
            Field<ToolStripItem>(this._panel, button).PerformClick();
        }

        private void Select(int row)
        {
            // Cleared first, so exactly one row is selected and the command acts on that row.
            this._list.SelectedItems.Clear();
            this._list.Items[row].Selected = true;
        }

        private static Action<EditRedirectDlg> Enter(string source, string target, int type)
        {
            return dlg =>
            {
                Field<TextBox>(dlg, "textSourceUrl").Text = source;
                Field<TextBox>(dlg, "textTargetUrl").Text = target;
                // The combo index is the redirect type: 0 for 301, 1 for 302.
                Field<ComboBox>(dlg, "comboRedirectType").SelectedIndex = type;
                Field<Button>(dlg, "buttonOK").PerformClick();
            };
        }

        private static string Lines(params string[] lines)
        {
            // Joined with the platform newline, the same way multiline text boxes and the
            // generated redirect lines are compared here.
            return string.Join(Environment.NewLine, lines);
        }

        private string Rows()
        {
            // Rows come out as "source target code", joined with '|'.
            return string.Join("|", this._list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text + " " + i.SubItems[2].Text));
        }

        [Fact]
        public void NewAndEdit_EndUpInTheHtAccess()
        {
            string seenInEdit = null;
            using (Modal modal = new Modal()
                .On(Enter("/a", "http://127.0.0.1/a", 0))
                .On(Enter("/b", "http://127.0.0.1/b", 1))
                .On<EditRedirectDlg>(dlg =>
                {
                    seenInEdit = Field<TextBox>(dlg, "textSourceUrl").Text;
                    Enter("/a2", "http://127.0.0.1/a2", 1)(dlg);
                }))
            {
                // Each click opens one EditRedirectDlg, which the first two steps fill and
                // confirm.
                this.Click("buttonNewUser");
                this.Click("buttonNewUser");
                this.Select(0);
                // Double-clicking the selected row opens the edit dialog for it.
                Raise(this._list, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(0, modal.Pending);
            }

            // The edit dialog opens with the values of the chosen row.
            Assert.Equal("/a", seenInEdit);
            // The edited item keeps its place at the top of the list.
            Assert.Equal("/a2 http://127.0.0.1/a2 302|/b http://127.0.0.1/b 302", this.Rows());
            Assert.Contains(Lines("Redirect 302 /a2 http://127.0.0.1/a2", "Redirect 302 /b http://127.0.0.1/b"), ProjectLogic.INSTANCE.GenerateHtAccess());
        }

        [Fact]
        public void Delete_AsksFirst()
        {
            this.Add("/a", "http://127.0.0.1/a", 0);
            this.Add("/b", "http://127.0.0.1/b", 0);
            this.Add("/c", "http://127.0.0.1/c", 0);
            // The first question gets No and the second Yes.
            using (Modal modal = new Modal().Answer(DialogResult.No).Answer(DialogResult.Yes))
            {
                this.Select(1);
                // No keeps all three items.
                this.Click("buttonDelete");
                Assert.Equal(3, this._data.Items.Count);
                // The Delete key asks the same question again, and Yes removes the selected row.
                Raise(this._list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(0, modal.Pending);
                Assert.Equal(new[] { "Delete selected items?", "Delete selected items?" }, modal.Messages);
            }

            Assert.Equal(new[] { "/a", "/c" }, this._data.Items.Select(i => i.SourceUrl));
            // The selection stays at index 1, which now holds /c.
            Assert.Equal(1, this._list.SelectedIndices[0]);
            Assert.Contains(Lines("Redirect 301 /a http://127.0.0.1/a", "Redirect 301 /c http://127.0.0.1/c"), ProjectLogic.INSTANCE.GenerateHtAccess());
        }

        [Fact]
        public void ContextMenu_RunsTheToolbarCommands()
        {
            this.Add("/a", "http://127.0.0.1/a", 0);
            using (Modal modal = new Modal()
                .On(Enter("/b", "http://127.0.0.1/b", 0))
                .On(Enter("/a2", "http://127.0.0.1/a2", 0))
                .Answer(DialogResult.Yes))
            {
                // The context menu's New adds /b after /a.
                this.Click("itemNew");
                this.Select(1);
                // Up moves /b to the top, and Down then moves it back.
                this.Click("upToolStripMenuItem");
                Assert.Equal("/b /a", string.Join(" ", this._data.Items.Select(i => i.SourceUrl)));
                this.Click("downToolStripMenuItem");
                Assert.Equal("/a /b", string.Join(" ", this._data.Items.Select(i => i.SourceUrl)));
                this.Select(0);
                this.Click("itemEdit");
                this.Select(1);
                // Delete asks, gets Yes, and removes /b, so only the edited item is left.
                this.Click("itemDelete");
                Assert.Equal(0, modal.Pending);
            }

            // The edit chose index 0, so the code is now 301.
            Assert.Equal("/a2 http://127.0.0.1/a2 301", this.Rows());
        }

        [Fact]
        public void UpAndDown_MoveTheSelectedItem()
        {
            this.Add("/a", "http://127.0.0.1/a", 0);
            this.Add("/b", "http://127.0.0.1/b", 1);
            this.Add("/c", "http://127.0.0.1/c", 0);
            this.Select(2);
            // The first two clicks move /c to the top; the third, at the top, changes nothing.
            this.Click("buttonUp");
            this.Click("buttonUp");
            this.Click("buttonUp");
            Assert.Equal("/c /a /b", string.Join(" ", this._data.Items.Select(i => i.SourceUrl)));
            // Down moves /c to index 1, and the selection follows it.
            this.Click("buttonDown");
            Assert.Equal(1, this._list.SelectedIndices[0]);

            Assert.Contains(Lines("Redirect 301 /a http://127.0.0.1/a", "Redirect 301 /c http://127.0.0.1/c", "Redirect 302 /b http://127.0.0.1/b"), ProjectLogic.INSTANCE.GenerateHtAccess());
        }

        [Fact]
        public void BulkEdit_ReplacesTheList()
        {
            this.Add("/old", "http://127.0.0.1/old", 0);
            string shown = null;
            using (Modal modal = new Modal().On<BulkRedirectEditDlg>(dlg =>
            {
                // The dialog opens with the current sources, one per line with a trailing newline.
                shown = Field<TextBox>(dlg, "textSourceUrls").Text;
                // Three source lines against two targets are accepted, so the empty last line is
                // not counted.
                Field<TextBox>(dlg, "textSourceUrls").Text = Lines("/x", "/y", "");
                Field<TextBox>(dlg, "textTargetUrls").Text = Lines("http://127.0.0.1/x", "http://127.0.0.1/y");
                // One type for all rows: index 1, so 302.
                Field<ComboBox>(dlg, "comboRedirectType").SelectedIndex = 1;
                Field<Button>(dlg, "buttonOK").PerformClick();
            }))
            {
                this.Click("buttonBulkEdit");
                Assert.Equal(0, modal.Pending);
            }

            Assert.Equal(Lines("/old", ""), shown);
            Assert.Equal("/x http://127.0.0.1/x 302|/y http://127.0.0.1/y 302", this.Rows());
            Assert.Contains(Lines("Redirect 302 /x http://127.0.0.1/x", "Redirect 302 /y http://127.0.0.1/y"), ProjectLogic.INSTANCE.GenerateHtAccess());
        }

        [Fact]
        public void CsvExportAndImport()
        {
            this.Add("/a", "http://127.0.0.1/a", 0);
            // The semicolon in this target makes the export quote the field.
            this.Add("/b", "http://127.0.0.1/b?x;y", 1);
            string export = Path.Combine(this._dir, "out.csv");
            string import = Path.Combine(this._dir, "in.csv");
            // Comma separated: "bad row" is skipped, and a row with no type gets 301.
            File.WriteAllText(import, "/c,http://127.0.0.1/c,302\nbad row\n/d,http://127.0.0.1/d\n");
            Field<FileDialog>(this._panel, "exportCSVFileDialog").FileName = export;
            Field<FileDialog>(this._panel, "importCSVFileDialog").FileName = import;
            // Export dialog, its message, import dialog, its message, in that order.
            using (Modal modal = new Modal().AcceptFile().Answer(DialogResult.OK).AcceptFile().Answer(DialogResult.OK))
            {
                this.Click("buttonExport");
                this.Click("buttonImport");
                Assert.Equal(0, modal.Pending);
                // The import message counts the two rows taken in.
                Assert.Equal(new[] { "CSV exported with success !", "2 CSV imported with success !" }, modal.Messages);
            }

            // Exported with ';', CRLF line ends and the code as a number; only the field holding
            // ';' is quoted.
            Assert.Equal("/a;http://127.0.0.1/a;301\r\n/b;\"http://127.0.0.1/b?x;y\";302\r\n", File.ReadAllText(export));
            // Imported rows are appended after the existing ones.
            Assert.Equal("/a /b /c /d", string.Join(" ", this._data.Items.Select(i => i.SourceUrl)));
            Assert.Contains(Lines("Redirect 302 /c http://127.0.0.1/c", "Redirect 301 /d http://127.0.0.1/d"), ProjectLogic.INSTANCE.GenerateHtAccess());
        }

        [Theory]
        [InlineData("", "http://127.0.0.1/a")]
        [InlineData("/a", " ")]
        public void EditDialog_RefusesAnEmptyUrl(string source, string target)
        {
            // After the error box, the same dialog is still open and is cancelled, so nothing is
            // added.
            using (Modal modal = new Modal().On(Enter(source, target, 0)).Answer(DialogResult.OK)
                .On<EditRedirectDlg>(dlg => Field<Button>(dlg, "buttonCancel").PerformClick()))
            {
                this.Click("buttonNewUser");
                Assert.Equal(0, modal.Pending);
                Assert.Equal(new[] { HtAccess.Properties.Resources.Error_PleaseEnterAnUrl }, modal.Messages);
            }

            Assert.Empty(this._data.Items);
        }

        [Fact]
        public void BulkDialog_RefusesUnequalLineCounts()
        {
            // Split on '|' into lines: two sources against one target.
            string sources = "/a|/b", targets = "http://127.0.0.1/a";
            this.Add("/old", "http://127.0.0.1/old", 0);
            using (Modal modal = new Modal().On<BulkRedirectEditDlg>(dlg =>
                {
                    Field<TextBox>(dlg, "textSourceUrls").Text = Lines(sources.Split('|'));
                    Field<TextBox>(dlg, "textTargetUrls").Text = Lines(targets.Split('|'));
                    Field<Button>(dlg, "buttonOK").PerformClick();
                }).Answer(DialogResult.OK)
                .On<BulkRedirectEditDlg>(dlg => Field<Button>(dlg, "buttonCancel").PerformClick()))
            {
                this.Click("buttonBulkEdit");
                Assert.Equal(0, modal.Pending);
                Assert.Equal(new[] { HtAccess.Properties.Resources.BulkRedirectEditDlg_ErrorLines }, modal.Messages);
            }

            Assert.Equal("/old http://127.0.0.1/old 301", this.Rows());
        }
    }
}
