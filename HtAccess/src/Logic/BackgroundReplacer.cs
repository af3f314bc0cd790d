using System.Drawing;
using System.Windows.Forms;

namespace HtAccess.Logic
{
    /// <summary>
    /// Gives the editing panels the program's panel background.
    /// </summary>
    public static class BackgroundReplacer
    {
        /// <summary>
        /// The background of the panels.
        /// </summary>
        public static readonly Color PanelBackground = SystemColors.Window;

        /// <summary>
        /// Sets the panel background on the control and on its containers, labels and check
        /// boxes; input controls keep their own colours.
        /// </summary>
        /// <param name="control">The panel.</param>
        public static void ApplyPanelBackground(Control control)
        {
            control.BackColor = PanelBackground;
            foreach (Control child in control.Controls)
            {
                if (child is GroupBox || child is Panel || child is Label || child is CheckBox || child is PictureBox)
                    ApplyPanelBackground(child);
            }
        }
    }
}
