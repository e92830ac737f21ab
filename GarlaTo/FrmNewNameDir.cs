/*
 * Asks for a directory name and returns it to the caller through NewNameDir. The result is Cancel
 * unless the trimmed name is at most LengthNameDir characters and Ok is pressed.
 */
using System;
using System.Windows.Forms;


using DataClasses;

namespace GarlaTo
{
    public partial class FrmNewNameDir : Form
    {
        public const int LengthNameDir = 50;
        public string NewNameDir = string.Empty;
        
        public FrmNewNameDir()
        {
            InitializeComponent();
            // Starting from Cancel means closing by Exit or the window border reports no name.
            DialogResult = DialogResult.Cancel;
        }

        private void BtnExit_MouseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            // Length is measured after trimming, so "  abc  " counts as 3. On failure the form
            // stays open and NewNameDir keeps its previous value.
            if (TxtNewNameDir.Text.Trim().Length > LengthNameDir)
            {
                GlobalFunction.MessageBoxShow(this, "Назва каталогу не повинно перевищувати " + LengthNameDir.ToString() + " символів", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Stop, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                return;
            }
            NewNameDir = TxtNewNameDir.Text.Trim();
            // When the form is shown with ShowDialog, setting OK here closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
