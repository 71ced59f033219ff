using System.Windows.Forms;

namespace LuaBoard
{
    /// <summary>The program's name and version; OK closes it.</summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Text = "About LuaBoard";
            ClientSize = new System.Drawing.Size(260, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;

            Label label = new Label();
            // Both values come from the assembly's product and version attributes.
            label.Text = string.Format("{0} {1}", Application.ProductName, Application.ProductVersion);
            label.SetBounds(12, 15, 236, 20);
            Controls.Add(label);

            Button ok = new Button();
            ok.Text = "OK";
            // With this DialogResult, pressing the button closes a dialog opened by ShowDialog,
            // and AcceptButton lets Enter press it.
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(173, 55, 75, 23);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
