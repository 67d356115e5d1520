// Stand-in for the MSRC.Html viewer, which renders HTML and Flash. No page is rendered here:
// the viewer shows the address it was sent, and nothing once cleared.
namespace MSRC.Html
{
    using System.Drawing;
    using System.Windows.Forms;

    public class dzHtmlView : Label
    {
        public dzHtmlView(Control parent, int left, int top, int width, int height)
        {
            this.Bounds = new Rectangle(left, top, width, height);
            this.BackColor = Color.Black;
            this.ForeColor = Color.White;
            this.TextAlign = ContentAlignment.MiddleCenter;
            parent.Controls.Add(this);
        }

        public void Navigate(string url)
        {
            this.Text = url;
        }

        public void Clear()
        {
            this.Text = "";
        }
    }
}
