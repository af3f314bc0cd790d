/*
 * Shows a fixed dialog with two radio buttons, preselects one from the system UI language and
 * reports the checked one through SelectedLang as "de" or "en". OK is the accept button and closes
 * with DialogResult.OK, so a caller shows the dialog modally and then reads SelectedLang.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DAControls.Dialogs
{
    /// <summary>
    /// Lets the user choose the program language, German or English, at the first start.
    /// </summary>
    public class LanguageSelectionDlg : Form
    {
        #region Fields

        #region Controls

        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.RadioButton radioGerman;
        private System.Windows.Forms.RadioButton radioEnglish;
        private System.Windows.Forms.Button buttonOK;

        #endregion Controls

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageSelectionDlg"/> class. The language
        /// of the system is preselected.
        /// </summary>
        public LanguageSelectionDlg()
        {
            // Must run first, because the radio fields stay null until it creates them.
            this.InitializeComponent();
            // Culture "de-AT" gives "de" and checks German; any other language, such as "fr",
            // checks English.
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de")
                this.radioGerman.Checked = true;
            else
                this.radioEnglish.Checked = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the chosen language: "de" or "en".
        /// </summary>
        public string SelectedLang
        {
            // Both radios sit directly on the form, so checking one unchecks the other; anything
            // but German counts as English.
            get { return this.radioGerman.Checked ? "de" : "en"; }
        }

        #endregion Properties

        #region Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelLanguage = new System.Windows.Forms.Label();
            this.radioGerman = new System.Windows.Forms.RadioButton();
            this.radioEnglish = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLanguage
            // 
            this.labelLanguage.AutoSize = true;
            this.labelLanguage.Location = new System.Drawing.Point(12, 12);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.TabIndex = 0;
            this.labelLanguage.Text = "Bitte wählen Sie Ihre Sprache / Please choose your language:";
            // 
            // radioGerman
            // 
            this.radioGerman.AutoSize = true;
            this.radioGerman.Location = new System.Drawing.Point(24, 40);
            this.radioGerman.Name = "radioGerman";
            this.radioGerman.TabIndex = 1;
            this.radioGerman.Text = "Deutsch";
            // 
            // radioEnglish
            // 
            this.radioEnglish.AutoSize = true;
            this.radioEnglish.Location = new System.Drawing.Point(24, 66);
            this.radioEnglish.Name = "radioEnglish";
            this.radioEnglish.TabIndex = 2;
            this.radioEnglish.Text = "English";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(277, 96);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            // 
            // LanguageSelectionDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 131);
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.radioGerman);
            this.Controls.Add(this.radioEnglish);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguageSelectionDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sprache / Language";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
