// Replacement for the ControlsExDevice library. The device's backlight and home screen are
// stand-ins: this machine has no backlight, and its home screen is the desktop, reached by
// minimizing the program's windows.
namespace ControlsExDevice
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class Hardware
    {
        public string NetVersion
        {
            get { return Environment.Version.ToString(); }
        }

        public void GCCollect()
        {
            GC.Collect();
        }

        public void BackLightOn()
        {
        }

        public void BackLightNormal()
        {
        }

        public void ShowTodayScreen()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Visible)
                {
                    form.WindowState = FormWindowState.Minimized;
                }
            }
        }
    }

    /// <summary>
    /// Asks for a text in a modal dialog at (x, y). It returns the text on OK and "" on Cancel.
    /// </summary>
    public class InputBox
    {
        public string Show(string prompt, string title, string defaultText, int x, int y)
        {
            using (Form form = new Form())
            {
                TextBox text = new TextBox { Text = defaultText, Bounds = new Rectangle(10, 50, 300, 20) };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(150, 80, 75, 25) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(235, 80, 75, 25) };
                form.Text = title;
                form.ClientSize = new Size(320, 115);
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(x, y);
                form.Controls.Add(new Label { Text = prompt, Bounds = new Rectangle(10, 10, 300, 35) });
                form.Controls.AddRange(new Control[] { text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return (form.ShowDialog() == DialogResult.OK) ? text.Text : "";
            }
        }
    }
}
