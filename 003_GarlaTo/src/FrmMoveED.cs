using System;
using System.Windows.Forms;

namespace GarlaTo
{
    /// <summary>
    /// Форма вибору каталогу призначення для переміщення (копіювання) ЕД.
    /// Показує дерево каталогів головної форми; каталогом призначення є вибраний вузол дерева.
    /// При закритті дерево повертається до попереднього батьківського елемента.
    /// </summary>
    public class FrmMoveED : Form
    {
        public FrmMoveED(TreeView VarTvDirView)
        {
            Text = "Оберіть каталог";
            Size = new System.Drawing.Size(400, 500);
            StartPosition = FormStartPosition.CenterParent;
            Button BtnOk = new Button();
            Button BtnCancel = new Button();
            BtnOk.Text = "OK";
            BtnCancel.Text = "Відміна";
            BtnOk.DialogResult = DialogResult.OK;
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnOk.Dock = BtnCancel.Dock = DockStyle.Bottom;
            AcceptButton = BtnOk;
            CancelButton = BtnCancel;
            Control VarParent = VarTvDirView.Parent;
            FormClosed += (s, e) => { if (VarParent != null) VarParent.Controls.Add(VarTvDirView); };
            VarTvDirView.Dock = DockStyle.Fill;
            Controls.Add(VarTvDirView);
            Controls.Add(BtnOk);
            Controls.Add(BtnCancel);
        }
    }
}
