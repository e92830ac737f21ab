/*
 * Shows a message in a read-only box, with an optional details pane and an optional Ok item, and
 * can close itself after a countdown. The constructor fills both text boxes, picks which menu
 * items show and starts a one-second timer when an interval is given. Each tick lowers the
 * remaining seconds, and at zero the form closes with Cancel. The Exit item and the timeout both
 * give Cancel, and only the Ok item gives OK.
 */
using System;
using System.Windows.Forms;

namespace DataClasses
{
    public partial class FrmMessageBoxShow : Form
    {
        private TimeSpan VarTimeSpan;
        /// <summary>
        /// Seconds left before the form closes itself, counted down by the timer.
        /// </summary>
        private int VarTime;
        private string VarCaption = string.Empty;

        /// <summary>
        /// VarIsDetailsErr shows the Details item only when it equals 1; any other value hides it.
        /// </summary>
        public FrmMessageBoxShow(string VarMessageErr, int VarInterval = GlobalVariable.IntervalViewFrmSeconds, string VarMessageDetailsErr = "", bool VarIsTsmiTsmiOkErr = false, int VarIsDetailsErr = 0, string VarCaption = "", MessageBoxIcon VarMessageBoxIcon = MessageBoxIcon.Hand)
        {
            InitializeComponent();
            this.VarCaption = VarCaption;
            this.Text = this.VarCaption;

            RtbMessageErr.Text = VarMessageErr;
            RtbMessageDetailsErr.Text = VarMessageDetailsErr;
            TsmiDetailsErr.Visible = (VarIsDetailsErr == 1);
            TsmiTsmiOkErr.Visible = VarIsTsmiTsmiOkErr;
            // Cancel is the starting result, and only the Ok handler replaces it with OK.
            DialogResult = DialogResult.Cancel;

            // An interval of zero or less leaves the timer off, so the form stays until the user
            // closes it.
            if (VarInterval > 0)
            {
                // Converts through a TimeSpan and back, so VarTime equals VarInterval; for
                // example, 300 gives 300 ticks of countdown plus one final tick that closes the
                // form.
                VarTime = Convert.ToInt32(new TimeSpan(0, 0, 0, VarInterval, 0).TotalSeconds);
                TmCloseFrm.Interval = Convert.ToInt32(new TimeSpan(0, 0, 0, 1, 0).TotalMilliseconds);
                TmCloseFrm.Enabled = true;
            }
            else
            {
                TmCloseFrm.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void TsmiDetailsErr_Click(object sender, EventArgs e)
        {
            // The details pane starts collapsed, so the first click shows it and the next click
            // hides it again.
            if (ScViewErr1.Panel2Collapsed)
            {
                ScViewErr1.Panel2Collapsed = false;
            }
            else
            {
                ScViewErr1.Panel2Collapsed = true;
            }
        }

        private void TsmiExitErr_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
            this.Dispose();
        }

        private void TsmiTsmiOkErr_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
            this.Dispose();
        }

        private void FrmMessageBoxShow_Shown(object sender, EventArgs e)
        {
            try
            {
                TopMost = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " a:w:21");
            }
        }

        private void TmCloseFrm_Tick(object sender, EventArgs e)
        {
            if (VarTime > 0)
            {
                VarTime = VarTime - 1;
                VarTimeSpan = new TimeSpan(0, 0, VarTime);
            }
            else
            {
                // Stops the timer first so no further tick runs while the form is closing.
                TmCloseFrm.Stop();
                DialogResult = DialogResult.Cancel;
                Close();
                this.Dispose();
            }
        }
    }
}
