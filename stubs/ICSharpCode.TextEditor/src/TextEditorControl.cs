// Stand-in for ICSharpCode.TextEditor.TextEditorControl from the ICSharpCode.TextEditor package,
// which no registry here serves. It keeps only the members the program uses: a plain editable
// multi-line text box, without syntax highlighting, folding or line numbers.
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
    /// <summary>
    /// An editable multi-line text control.
    /// </summary>
    public class TextEditorControl : TextBox
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TextEditorControl"/> class.
        /// </summary>
        public TextEditorControl()
        {
            this.Multiline = true;
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
            this.WordWrap = false;
            this.ScrollBars = ScrollBars.Both;
            this.Font = new Font(FontFamily.GenericMonospace, 9F);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the text can be edited.
        /// </summary>
        public bool IsReadOnly
        {
            get { return this.ReadOnly; }
            set { this.ReadOnly = value; }
        }

        #endregion Properties
    }
}
