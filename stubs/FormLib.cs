// Replacement for the FormLib library: shows a form full screen or in its window.
namespace FormLib
{
    using System.Drawing;
    using System.Windows.Forms;

    public class FormLib
    {
        private Form form;
        private Rectangle windowBounds;

        public FormLib(Form form, object program)
        {
            this.form = form;
            this.windowBounds = form.Bounds;
        }

        /// <summary>
        /// On, the form fills the screen without a border; off, it gets back its window.
        /// </summary>
        public void FullScreen(bool on)
        {
            if (on)
            {
                this.windowBounds = this.form.Bounds;
                this.form.FormBorderStyle = FormBorderStyle.None;
                this.form.StartPosition = FormStartPosition.Manual;
                this.form.Bounds = Screen.PrimaryScreen.Bounds;
            }
            else
            {
                this.form.FormBorderStyle = FormBorderStyle.Sizable;
                this.form.Bounds = this.windowBounds;
            }
        }
    }
}
