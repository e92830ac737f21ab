using System.Reflection;
using System.Windows.Forms;

namespace ClientCore
{
	/// <summary>
	/// Про програму: the running program's name and version.
	/// </summary>
	public partial class frmAboutBox : Form
	{
		/// <summary>
		/// Про програму.
		/// </summary>
		public frmAboutBox()
		{
			InitializeComponent();
			Assembly VarAsm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			LblInfo.Text = Application.ProductName + System.Environment.NewLine + "Версія " + VarAsm.GetName().Version;
		}
	}
}
