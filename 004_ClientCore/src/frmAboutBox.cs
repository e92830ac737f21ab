using System.Reflection;
using System.Windows.Forms;

namespace ClientCore
{
    /// <summary>
    /// Про програму (written anew: FrmSelectKeyCertif and GarlaTo's main form open it): the running
    /// program's name and version.
    /// </summary>
    public class frmAboutBox : Form
    {
        public frmAboutBox()
        {
            Assembly VarAsm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            Text = "Про програму";
            Width = 360; Height = 170; StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog; MaximizeBox = MinimizeBox = false; ShowInTaskbar = false;
            var LblInfo = new Label { Dock = DockStyle.Fill, Padding = new Padding(10),
                Text = Application.ProductName + System.Environment.NewLine + "Версія " + VarAsm.GetName().Version };
            var BtnOk = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { LblInfo, BtnOk });
            AcceptButton = CancelButton = BtnOk;
        }
    }
}
