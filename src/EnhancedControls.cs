namespace Dbasic.EnhancedControls
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A runtime control. AddEvents connects the control's own events to the handlers named after
    /// the control and the event, and AddRunTimeEvent sends one of them to another handler.
    /// </summary>
    public interface IEnhancedControl
    {
        void AddEvents();

        void AddRunTimeEvent(string eventName, string subName);
    }

    public class CEnhancedObject
    {
        // Each library object and the name it was registered under.
        public Hashtable htShemotAzamim = new Hashtable();
        private Hashtable htRunTimeSubs = new Hashtable();
        private b4p program;

        public CEnhancedObject(b4p program)
        {
            this.program = program;
        }

        /// <summary>
        /// Runs the handler of an event: the sub that AddRunTimeEvent chose for it, else the one
        /// named after the object and the event. A name that htSubs lacks does nothing.
        /// </summary>
        public void RunEvent(string name, string eventName, params object[] args)
        {
            string key = name + "_" + eventName.ToLower(b4p.cul);
            Delegate sub = (Delegate)this.program.htSubs[(string)this.htRunTimeSubs[key] ?? key];
            if (sub != null)
            {
                sub.DynamicInvoke(args);
            }
        }

        /// <summary>
        /// Sends that event of the object to subName from now on.
        /// </summary>
        public void SetRunTimeSub(string name, string eventName, string subName)
        {
            this.htRunTimeSubs[name + "_" + eventName.ToLower(b4p.cul)] = subName;
        }

        /// <summary>
        /// The shared event handler of library objects. The event is the one that the object's
        /// class declares, and it goes to the handler of the name the object was registered under.
        /// </summary>
        public void MetapelEruim(object sender, EventArgs e)
        {
            if (this.htShemotAzamim.Contains(sender))
            {
                this.RunEvent((string)this.htShemotAzamim[sender], sender.GetType().GetEvents()[0].Name);
            }
        }

        public void AddRunTimeEvent(object obj, string name, string eventName, string subName)
        {
            this.SetRunTimeSub(name, eventName, subName);
            obj.GetType().GetEvent(eventName).AddEventHandler(obj, new EventHandler(delegate { this.RunEvent(name, eventName); }));
        }

        /// <summary>
        /// Controls and objects are kept in htControls as "__" + module + "_" + lower-case name.
        /// </summary>
        public object GetControlStringOrRef(string module, string name)
        {
            return this.program.htControls["__" + module + "_" + name.ToLower(b4p.cul)];
        }
    }

    /// <summary>
    /// A form with a client area of 480 x 536. graphics draws on the form's own layer, which the
    /// form shows behind its controls. The first form shown is the program's main form.
    /// </summary>
    public class CEnhancedForm : Form, IEnhancedControl
    {
        public string name = "";
        public Graphics graphics;
        public bool cancelClose;
        private b4p program;
        private bool addEvents;

        public CEnhancedForm(b4p program)
        {
            this.program = program;
            this.ClientSize = new Size(480, 536);
            this.BackgroundImageLayout = ImageLayout.None;
            this.BackgroundImage = new Bitmap(480, 536);
            this.graphics = Graphics.FromImage(this.BackgroundImage);
        }

        public void AddEvents()
        {
            this.addEvents = true;
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }

        public void drawImage(Graphics g, Image image, int x1, int y1, int x2, int y2)
        {
            g.DrawImage(image, new Rectangle(x1, y1, x2 - x1, y2 - y1));
            this.Invalidate();
        }

        public void show()
        {
            if (this.program.mainForm == null)
            {
                this.program.mainForm = this;
                this.program.shownForm = this;
            }
            this.Show();
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.BringToFront();
            this.Activate();
        }

        public void close()
        {
            this.Close();
        }

        /// <summary>
        /// The close handler runs unless the program is quitting, and may keep the form open once
        /// through cancelClose. A form other than the main form is only hidden, so that it can be
        /// shown again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (this.program.quitFlag)
            {
                return;
            }
            if (this.addEvents)
            {
                this.program.CEnhancedObject.RunEvent(this.name, "close");
            }
            if (this.cancelClose)
            {
                e.Cancel = true;
                this.cancelClose = false;
            }
            else if (this != this.program.mainForm)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (this == this.program.mainForm)
            {
                this.program.CloseProgram();
            }
        }
    }

    public class CEnhancedMenu : MenuItem, IEnhancedControl
    {
        public string name = "";
        private b4p program;

        public CEnhancedMenu(b4p program)
        {
            this.program = program;
        }

        /// <summary>
        /// Adds the item to the main menu of the form of that name, or under the menu of that
        /// name. The form's client area keeps its size below a new menu bar.
        /// </summary>
        public void AddToObject(string parentName)
        {
            object parent = this.program.htControls[parentName];
            if (parent is MenuItem)
            {
                ((MenuItem)parent).MenuItems.Add(this);
                return;
            }
            Form form = (Form)parent;
            Size size = form.ClientSize;
            if (form.Menu == null)
            {
                form.Menu = new MainMenu();
            }
            form.Menu.MenuItems.Add(this);
            form.ClientSize = size;
        }

        public void AddEvents()
        {
            this.Click += delegate { this.program.CEnhancedObject.RunEvent(this.name, "click"); };
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }
    }

    public class CEnhancedTimer : Timer, IEnhancedControl
    {
        public string name = "";
        private b4p program;

        public CEnhancedTimer(b4p program)
        {
            this.program = program;
        }

        public void AddEvents()
        {
            this.Tick += delegate { this.program.CEnhancedObject.RunEvent(this.name, "tick"); };
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }
    }

    /// <summary>
    /// A drop-down list. A new selection runs selectionchanged with its index and text.
    /// </summary>
    public class CEnhancedCombo : ComboBox, IEnhancedControl
    {
        public string name = "";
        private b4p program;

        public CEnhancedCombo(b4p program)
        {
            this.program = program;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public void AddEvents()
        {
            this.SelectedIndexChanged += delegate { this.program.CEnhancedObject.RunEvent(this.name, "selectionchanged", this.SelectedIndex.ToString(b4p.cul), this.Text); };
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }
    }

    public class CEnhancedListBox : ListBox, IEnhancedControl
    {
        public string name = "";
        private b4p program;

        public CEnhancedListBox(b4p program)
        {
            this.program = program;
        }

        public void AddEvents()
        {
            this.SelectedIndexChanged += delegate { this.program.CEnhancedObject.RunEvent(this.name, "selectionchanged", this.SelectedIndex.ToString(b4p.cul), this.Text); };
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }
    }

    public class CEnhancedLabel : Label
    {
        public string name = "";

        public CEnhancedLabel(b4p program)
        {
        }
    }

    public class CEnhancedButton : Button, IEnhancedControl
    {
        public string name = "";
        private b4p program;

        public CEnhancedButton(b4p program)
        {
            this.program = program;
        }

        public void AddEvents()
        {
            this.Click += delegate { this.program.CEnhancedObject.RunEvent(this.name, "click"); };
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }
    }

    public class CEnhancedTextBox : TextBox, IEnhancedControl
    {
        public string name = "";
        private b4p program;

        public CEnhancedTextBox(b4p program)
        {
            this.program = program;
        }

        public bool multiline
        {
            get { return this.Multiline; }
            set { this.Multiline = value; }
        }

        public void AddEvents()
        {
            this.TextChanged += delegate { this.program.CEnhancedObject.RunEvent(this.name, "textchanged"); };
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }
    }

    /// <summary>
    /// A button that shows MyBitmap, stretched or centred by imageMode, with its Text over it.
    /// With Transparent, the program's transColor is see-through in the bitmap.
    /// </summary>
    public class CEnhancedImageButton : Button, IEnhancedControl
    {
        public string name = "";
        public bool Transparent;
        private b4p program;

        public CEnhancedImageButton(b4p program)
        {
            this.program = program;
        }

        public string imageMode
        {
            get { return (this.BackgroundImageLayout == ImageLayout.Center) ? "cCenterImage" : "cStretchImage"; }
            set { this.BackgroundImageLayout = (value == "cCenterImage") ? ImageLayout.Center : ImageLayout.Stretch; }
        }

        public Image MyBitmap
        {
            get
            {
                return this.BackgroundImage;
            }
            set
            {
                Bitmap bitmap = new Bitmap(value);
                if (this.Transparent)
                {
                    bitmap.MakeTransparent(this.program.transColor);
                }
                this.BackgroundImage = bitmap;
            }
        }

        public void AddEvents()
        {
            this.Click += delegate { this.program.CEnhancedObject.RunEvent(this.name, "click"); };
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }
    }

    public class CEnhancedImage : PictureBox, IEnhancedControl
    {
        public string name = "";
        private b4p program;

        public CEnhancedImage(b4p program)
        {
            this.program = program;
        }

        public string MyImageMode
        {
            get { return (this.SizeMode == PictureBoxSizeMode.CenterImage) ? "cCenterImage" : "cStretchImage"; }
            set { this.SizeMode = (value == "cCenterImage") ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.StretchImage; }
        }

        public Image MyBitmap
        {
            get { return this.Image; }
            set { this.Image = value; }
        }

        public void AddEvents()
        {
            this.Click += delegate { this.program.CEnhancedObject.RunEvent(this.name, "click"); };
        }

        public void AddRunTimeEvent(string eventName, string subName)
        {
            this.program.CEnhancedObject.SetRunTimeSub(this.name, eventName, subName);
        }
    }
}
