using System.Windows.Forms;

namespace MailClient
{
    /// <summary>The name of a new or renamed message folder: the caption says which, Ок accepts the name.</summary>
    public partial class FrmNameDir : Form
    {
        public FrmNameDir(string VarCaption, string VarNameDir)
        {
            InitializeComponent();
            Text = VarCaption;
            TxtNameDir.Text = VarNameDir;
        }

        /// <summary>The entered name, trimmed.</summary>
        public string NameDir { get { return TxtNameDir.Text.Trim(); } }
    }
}
