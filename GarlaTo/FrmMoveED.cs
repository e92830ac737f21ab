using System;
using System.Windows.Forms;

namespace GarlaTo
{
    /// <summary>
    /// Форма вибору каталогу призначення для переміщення (копіювання) ЕД.
    /// Показує дерево каталогів головної форми; каталогом призначення є вибраний вузол дерева.
    /// При закритті дерево повертається до попереднього батьківського елемента.
    /// </summary>
    public partial class FrmMoveED : Form
    {
        TreeView VarTvDirView;
        Control VarParent;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="VarTvDirView">дерево каталогів головної форми</param>
        public FrmMoveED(TreeView VarTvDirView)
        {
            InitializeComponent();
            this.VarTvDirView = VarTvDirView;
            VarParent = VarTvDirView.Parent;
            VarTvDirView.Dock = DockStyle.Fill;
            Controls.Add(VarTvDirView);
            VarTvDirView.BringToFront();
        }

        /// <summary>
        /// Повертає дерево каталогів до попереднього батьківського елемента
        /// </summary>
        private void FrmMoveED_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (VarParent != null) VarParent.Controls.Add(VarTvDirView);
        }
    }
}
