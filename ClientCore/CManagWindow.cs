/*
 * Keeps one status-strip item per tracked form: either a button that brings its form forward or a
 * progress bar. Each item is named by its form's hash code as a string, and that name is the key
 * used to find the item again on click, on lookup and on removal. Calls made off a form's UI
 * thread are sent back to that thread with Invoke before the list or the strip is touched.
 * InitForm adds a form through the shared static instance and hooks its FormClosed event, so
 * closing the form removes its item, and the strip is hidden once no tracked form remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ClientCore
{
    public class CManagWindow
    {
        /// <summary>
        /// Shared instance used by InitForm; while it is null, InitForm does nothing.
        /// </summary>
        public static CManagWindow manWnd; //global form manager

        /// <summary>Kind of item a form gets in the strip (the VarFlagType of AddForm): 1 is a button.</summary>
        public enum TypeManagForm { TreeFormAtt = 1 }
        
        private Form frmMain;
        public Form _frmMain { get { return frmMain; } }

        private ToolStrip ts;

        /// <summary>
        /// Forms that currently have an item in the strip; its count decides whether the strip is
        /// shown.
        /// </summary>
        List<Form> lstForms;

        /// <summary>
        /// A StatusStrip is stored in a ToolStrip field, its base class. The list is new and empty
        /// here, so the strip always starts hidden.
        /// </summary>
        public CManagWindow(Form frmMain, StatusStrip ts)
        {
            this.frmMain = frmMain;
            this.ts = ts;

            lstForms = new List<Form>();
            if (lstForms.Count <= 0)
                this.ts.Visible = false;
        }

        /// <summary>
        /// Looks for the MDI child whose hash code string equals the clicked button's Name. It
        /// activates that child and, if the child is minimized, sets it to the active child's
        /// window state or to Normal. The loop keeps going after a match.
        /// </summary>
        private void btnForm_Click(object sender, EventArgs e)
        {
            ToolStripButton btn = (ToolStripButton)sender;
            bool IsSearch = false;
            foreach (Form frm in frmMain.MdiChildren)
            {
                if (frm.GetHashCode().ToString() == btn.Name)
                {
                    frm.Activate();
                    if (frm.WindowState == FormWindowState.Minimized)
                    {
                        if (frmMain.ActiveMdiChild.WindowState != FormWindowState.Minimized)
                        {
                            frm.WindowState = frmMain.ActiveMdiChild.WindowState;
                        }
                        else
                        {
                            frm.WindowState = FormWindowState.Normal;
                        }
                    }
                    IsSearch = true;
                }
            }
            // When no MDI child matched, the form kept in the button's Tag is activated instead
            // and restored if it is minimized.
            if (!IsSearch)
            {
                Form frm = (Form)btn.Tag;
                frm.Activate();
                if (frm.WindowState == FormWindowState.Minimized)
                {
                    frm.WindowState = FormWindowState.Normal;
                }
            }
        
        }

        delegate void AddFormThreading_Delegate(Form frm, int VarFlagType, int VarProgressBarMinimum = 0, int VarProgressBarMaximum = 100);
        /// <summary>
        /// Runs AddForm on the thread that owns frm: Invoke calls this same method there, where
        /// InvokeRequired is false and the else branch runs.
        /// </summary>
        public void AddFormThreading(Form frm, int VarFlagType, int VarProgressBarMinimum = 0, int VarProgressBarMaximum = 100)
        {
            if (frm.InvokeRequired)
            {
                frm.Invoke(new AddFormThreading_Delegate(this.AddFormThreading), new object[] { frm, VarFlagType, VarProgressBarMinimum, VarProgressBarMaximum });
            }
            else
            {
                AddForm(frm, VarFlagType, VarProgressBarMinimum, VarProgressBarMaximum);
            }
        }

        delegate ToolStrip TsThreading_Delegate(Form frm);
        /// <summary>
        /// Использовать данную функцию для работы с ts
        /// </summary>
        /// <param name="frm"></param>
        /// <returns></returns>
        private ToolStrip TsThreading(Form frm)
        {
            // Both branches return the ts field; the value returned by Invoke is not used.
            if (frm.InvokeRequired)
            {
                frm.Invoke(new TsThreading_Delegate(this.TsThreading), new object[] { frm });
            }
            return ts;
        }

        /// <summary>
        /// VarFlagType 1 adds a button and 2 adds a progress bar with the given range; any other
        /// value adds nothing and leaves the form untracked. Nothing here checks for duplicates, so
        /// a form passed twice is listed twice; InitForm does that check.
        /// </summary>
        public void AddForm(Form frm, int VarFlagType, int VarProgressBarMinimum = 0, int VarProgressBarMaximum = 100)
        {
            if (frm.InvokeRequired)
            {
                AddFormThreading(frm, VarFlagType, VarProgressBarMinimum, VarProgressBarMaximum);
                return;
            }
            //VarFlagType = 1 кнопка
            //VarFlagType = 2 прогрес бар
            switch (VarFlagType)
            {
                case 1:
                    lstForms.Add(frm);

                    TsThreading(frm).Visible = true;
                    // The fourth argument becomes the item Name, the key that DelForm, FindForm
                    // and btnForm_Click search for.
                    ToolStripButton btn = new ToolStripButton(
                        frm.Text,
                        null, //иконка
                        new EventHandler(btnForm_Click),
                        frm.GetHashCode().ToString());
                    btn.Tag = frm;
                    btn.CheckState = CheckState.Checked;
                    TsThreading(frm).Items.Add(btn);
                    break;
                case 2:
                	{
						lstForms.Add(frm);

						TsThreading(frm).Visible = true;
						// Uses the same hash-code name as a button, so DelForm and FindForm handle
						// both kinds of item alike.
						ToolStripProgressBar tspb = new ToolStripProgressBar(frm.GetHashCode().ToString());
						tspb.Minimum = VarProgressBarMinimum;
						tspb.Maximum = VarProgressBarMaximum;
						TsThreading(frm).Items.Add(tspb);
						break;
                	}
                default:
                    break;
            }

        }

        delegate void DelFormThreading_Delegate(Form VarForm);
        public void DelFormThreading(Form VarForm)
        {
            if (VarForm.InvokeRequired)
            {
                VarForm.Invoke(new DelFormThreading_Delegate(this.DelFormThreading), new object[] { VarForm });
            }
            else
            {
                DelForm(VarForm);
            }
        }

        /// <summary>
        /// Only a tracked form is affected: its list entry and the first strip item with its name
        /// are removed. The search does not descend into child items, and the strip hides when the
        /// list becomes empty.
        /// </summary>
        public void DelForm(Form frm)
        {
            if (lstForms.Contains(frm))
            {
                lstForms.Remove(frm);
                ToolStripItem[] tsi = ts.Items.Find(frm.GetHashCode().ToString(), false);
                ts.Items.Remove(tsi[0]);

                if ( lstForms.Count <= 0 )
                    ts.Visible = false;
            }
        }

        /// <summary>
        /// Returns the strip item of a tracked form, or null if the form is not in the list.
        /// </summary>
        public ToolStripItem FindForm(Form frm)
        {
            if (lstForms.Contains(frm))
            {
                return ts.Items.Find(frm.GetHashCode().ToString(), false)[0];
            }
            return null;
        }

        /// <summary>
        /// The Contains check keeps a form from being added twice. Any exception, including one
        /// from AddForm, is swallowed.
        /// </summary>
        public static void InitForm(Form frm, int VarFlagType = 1)
        {
            try
            {
                if (CManagWindow.manWnd != null && !CManagWindow.manWnd.lstForms.Contains(frm))
                {
                    CManagWindow.manWnd.AddForm(frm, VarFlagType);
                    frm.FormClosed += new FormClosedEventHandler(CManagWindow.manWnd.frm_FormClosed);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Goes through DelFormThreading so the removal runs on the closed form's thread.
        /// </summary>
        public void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DelFormThreading((Form)sender);
        }
    }
}
