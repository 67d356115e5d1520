namespace Dbasic.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// Starts the program as its Main does, on an STA thread of its own, runs a test's steps from
    /// inside its message loop once the main window is up, answers its modal dialogs, and ends it.
    /// </summary>
    internal class App
    {
        public b4p Program;
        // The caption and text of each modal dialog, in order, as "caption: text".
        public List<string> Dialogs = new List<string>();
        private Queue<Func<Form, DialogResult>> answers = new Queue<Func<Form, DialogResult>>();
        private List<Form> answered = new List<Form>();

        // The program's folder, beside tsky-vga.exe.
        public static string Dir
        {
            get { return Path.GetDirectoryName(typeof(b4p).Assembly.Location); }
        }

        /// <summary>
        /// Runs the program on clean folders, with the show files given written first.
        /// </summary>
        public static void Run(Action<App> steps, params string[] shows)
        {
            App app = new App();
            Exception error = null;
            foreach (string folder in new string[] { "shows", "myshows" })
            {
                if (Directory.Exists(Path.Combine(Dir, folder)))
                {
                    Directory.Delete(Path.Combine(Dir, folder), true);
                }
            }
            File.Delete(Path.Combine(Dir, "index.htm"));
            foreach (string show in shows)
            {
                WriteShow(show);
            }
            Thread thread = new Thread(delegate()
            {
                app.Program = (b4p)FormatterServices.GetUninitializedObject(typeof(b4p));
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50, Enabled = true };
                timer.Tick += delegate { app.AnswerDialogs(); };
                EventHandler idle = null;
                idle = delegate
                {
                    Application.Idle -= idle;
                    try
                    {
                        steps(app);
                    }
                    catch (Exception exception)
                    {
                        error = exception;
                    }
                    if (!app.Program.quitFlag)
                    {
                        app.Program.quitFlag = true;
                        app.Program.mainForm.Close();
                    }
                };
                Application.Idle += idle;
                typeof(b4p).GetConstructor(new Type[] { typeof(string[]) }).Invoke(app.Program, new object[] { new string[0] });
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(120000), "The program did not end.");
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        // The program's name, the caption of its main window.
        public string Name
        {
            get { return this.Get<Form>("__main_frmmain").Text; }
        }

        public T Get<T>(string name)
        {
            return (T)typeof(b4p).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.Program);
        }

        public string Var(string name)
        {
            return this.Get<string>("var__main_" + name);
        }

        public void Set(string name, object value)
        {
            typeof(b4p).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.Program, value);
        }

        public void SetVar(string name, string value)
        {
            this.Set("var__main_" + name, value);
        }

        public void Sub(string name)
        {
            ((b4p.del0)this.Program.htSubs[name])();
        }

        public void Click(string name)
        {
            object control = this.Program.htControls["__main_" + name];
            if (control is MenuItem)
            {
                ((MenuItem)control).PerformClick();
            }
            else
            {
                ((Button)control).PerformClick();
            }
        }

        /// <summary>
        /// Queues the answer to the next modal dialog; text is typed into an input box first, and
        /// atDialog runs while the dialog is open.
        /// </summary>
        public void Answer(DialogResult result, string text = null, Action atDialog = null)
        {
            this.answers.Enqueue(delegate(Form form)
            {
                foreach (Control control in form.Controls)
                {
                    if ((control is TextBox) && (text != null))
                    {
                        control.Text = text;
                    }
                }
                if (atDialog != null)
                {
                    atDialog();
                }
                return result;
            });
        }

        /// <summary>
        /// Lets the program run its message loop for that long.
        /// </summary>
        public void Wait(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void WriteShow(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Dir, path)));
            File.WriteAllText(Path.Combine(Dir, path), "swf");
        }

        private void AnswerDialogs()
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (form.Modal && !this.answered.Contains(form))
                {
                    this.answered.Add(form);
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    this.Dialogs.Add(form.Text + ": " + ((text == null) ? "" : text.GetValue(form)));
                    form.DialogResult = (this.answers.Count > 0) ? this.answers.Dequeue()(form) : DialogResult.OK;
                }
            }
        }
    }
}
