// Replacement for the NotifyIconNS library: the program's icon in the tray, through
// System.Windows.Forms.NotifyIcon.
namespace NotifyIconNS
{
    using System;
    using System.Drawing;

    public class NotifyIcon : IDisposable
    {
        private System.Windows.Forms.NotifyIcon icon = new System.Windows.Forms.NotifyIcon();

        public event EventHandler Click;

        public void Add()
        {
            this.icon.Icon = SystemIcons.Application;
            this.icon.Click += delegate(object sender, EventArgs e)
            {
                if (this.Click != null)
                {
                    this.Click(this, e);
                }
            };
            this.icon.Visible = true;
        }

        public void Dispose()
        {
            this.icon.Dispose();
        }
    }
}
