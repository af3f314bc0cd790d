/*
 * Hosts the upload progress control in a dialog form. The constructor hands the control the FTP
 * setting and local file path, and the public properties forward straight to the control. The
 * Shown handler starts the upload when AutoStart is set. The designer leaves AutoStart false, so
 * callers must set it after construction and before showing the form, because it is read only
 * once, on Shown.
 */
using System;
using System.Windows.Forms;
using FTP.Logic;

namespace FTP.UI
{
    public partial class frmUploadProgress : Form
    {
        private const int CP_NOCLOSE_BUTTON = 0x200;
        /// <summary>
        /// ORs in the Win32 no-close class style so the caption close button is disabled; the form
        /// is closed through the control's ButtonCloseClicked event instead.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams myCp = base.CreateParams;
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }


        public bool ButtonCloseVisible
        {
            get { return usrCntrUploadProgress1.ButtonCloseVisible; }
            set { usrCntrUploadProgress1.ButtonCloseVisible = value; }
        }
        public bool ButtonStartStopVisible
        {
            get { return usrCntrUploadProgress1.ButtonStartStopVisible; }
            set { usrCntrUploadProgress1.ButtonStartStopVisible = value; }
        }
        public bool AutoStart
        {
            get { return usrCntrUploadProgress1.AutoStart; }
            set { usrCntrUploadProgress1.AutoStart = value; }
        }
        public bool CloseAfterUpload
        {
            get { return usrCntrUploadProgress1.CloseAfterUpload; }
            set { usrCntrUploadProgress1.CloseAfterUpload = value; }
        }
        public bool ShowTotalProgress
        {
            get { return usrCntrUploadProgress1.ShowTotalProgress; }
            set { usrCntrUploadProgress1.ShowTotalProgress = value; }
        }
        public bool Uploaded
        {
            get { return usrCntrUploadProgress1.Uploaded; }
        }

        public frmUploadProgress(FTPSetting ftpset, string filePath)
        {
            InitializeComponent();
            this.usrCntrUploadProgress1.FTPSetting = ftpset;
            this.usrCntrUploadProgress1.LocalFilePath = filePath;
        }

        private void usrCntrUploadProgress1_ButtonCloseClicked(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmUploadProgress_Shown(object sender, EventArgs e)
        {
            if (AutoStart)
            {
                usrCntrUploadProgress1.StartStopUpload();
            }
        }

    }
}
