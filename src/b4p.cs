/*
 * Runs a player that picks a monthly .swf show by month and year, either from a remote address or
 * from files beside the program, and plays it in an HTML view. The constructor calls initialize,
 * which builds every form and control and maps each handler name to a delegate in htSubs. It then
 * calls _globals for the starting values and __main_app_start, and finally runs the message loop.
 * Handlers share string state such as var__main_online, var__main_swfmovie, var__main_banner and
 * cPPC: the selection handlers rebuild the show path, and the play handlers check it, write
 * index.htm and navigate to it. Every handler catches its own errors and passes them to ShowError.
 */
namespace Dbasic
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using ControlsExDevice;
    using Dbasic.EnhancedControls;
    using FormLib;
    using MSRC.Html;
    using NotifyIconNS;
    using Registry;

    /// <summary>
    /// Holds the whole program: the control references, the name-keyed tables used to look up
    /// handlers, controls and streams, and the handlers themselves. Each handler returns a string
    /// and passes any exception to ShowError along with its own name.
    /// </summary>
    public class b4p
    {
        public Color transColor = Color.Violet;
        public SolidBrush foreBrush = new SolidBrush(Color.Violet);
        /// <summary>
        /// Closed by __main_mnuexit_click, and by ShowError when the user chooses to stop.
        /// CloseProgram closes every other form in htControls but lets this one reach only the
        /// Dispose step.
        /// </summary>
        public CEnhancedForm mainForm;
        /// <summary>
        /// The constructor runs the message loop on this form only when it is non-null after
        /// __main_app_start. CloseProgram sets it back to null.
        /// </summary>
        public CEnhancedForm shownForm;
        /// <summary>
        /// Maps each handler's method name to its delegate. It is filled once by initialize, where
        /// a repeated name would make Hashtable.Add throw.
        /// </summary>
        public Hashtable htSubs = new Hashtable();
        /// <summary>
        /// Maps names to every control, form, timer, menu, list and library object, and each key
        /// matches the object's own name value. ShowError scans it for running timers, and
        /// CloseProgram closes, stops and disposes its contents.
        /// </summary>
        public Hashtable htControls = new Hashtable();
        public ASCIIEncoding ae = new ASCIIEncoding();
        public CEnhancedObject CEnhancedObject;
        public string sender = "";
        public CaseInsensitiveComparer caseNotCompare;
        public Comparer caseCompare;
        public CCompareNumbers numbersCompare;
        /// <summary>
        /// Open writers keyed by name. __main_generatehtml adds and removes its own entry within
        /// one call, and CloseProgram closes whatever is left.
        /// </summary>
        public Hashtable htStreams = new Hashtable();
        /// <summary>
        /// Fixed en-US culture used for every ToLower, ToString and Parse here, so the
        /// "true"/"false" strings and the numbers behave the same whatever the device's regional
        /// settings are.
        /// </summary>
        public static CultureInfo cul = new CultureInfo("en-US", false);
        /// <summary>
        /// Once set, ShowError returns true at once and shows no dialog. It is set by CloseProgram
        /// and by a No answer in ShowError.
        /// </summary>
        public bool quitFlag;
        private Random rnd = new Random();
        private Other Other;
        private string[] localVars;
        /// <summary>
        /// Registry subkey, set in _globals. __main_registration reads the Owner value under it,
        /// and __main_mnuregister_click and __main_registerpath write Owner and Path there.
        /// </summary>
        private string var__main_regkey = "";
        public string dateFormat;
        public string timeFormat;
        private string var__main_yy = "";
        private string var__main_browser = "";
        public string b4pdir;
        /// <summary>
        /// Platform flag held as the string "true" or "false" and decided in the constructor.
        /// "true" turns on the registration check, the tray icon, full-screen mode and the
        /// orientation helpers.
        /// </summary>
        private string cPPC;
        private string var__main_backlight = "";
        /// <summary>
        /// Current show: a remote address, a relative path under "shows/" or a relative path under
        /// "myshows/". Written by __main_composefilename and __main_frmfileopen_close; read by the
        /// check, page and play handlers.
        /// </summary>
        private string var__main_swfmovie = "";
        public Thread tdRunning;
        private string var__main_mm = "";
        /// <summary>
        /// Mode held as "true" for the remote show or "false" for local files; toggled by
        /// __main_buttonoffline_click.
        /// </summary>
        private string var__main_online = "";
        /// <summary>
        /// Expected key set by _globals. __main_registration compares the stored Owner value with
        /// it, and __main_mnuregister_click compares the typed entry with it before storing that
        /// entry.
        /// </summary>
        private string var__main_honyaku = "";
        /// <summary>
        /// Text shown in the banner label, padded with ten spaces on each side and rotated one
        /// character per timer tick.
        /// </summary>
        private string var__main_banner = "";
        public Exception lastError;
        private string[] var__main_args;
        private CEnhancedForm __main_frmfileopen;
        private CEnhancedImageButton __main_imagebutton27;
        private ArrayList __main_alfiles;
        private CEnhancedListBox __main_lstfiles;
        private CEnhancedForm __main_frmhtml;
        private CEnhancedImageButton __main_buttclosels;
        private CEnhancedForm __main_frmabout;
        private CEnhancedLabel __main_lababout;
        private CEnhancedForm __main_frmregistration;
        private CEnhancedButton __main_buttregister;
        private CEnhancedTextBox __main_txtregister;
        private CEnhancedLabel __main_label9;
        private CEnhancedForm __main_frmmain;
        private CEnhancedLabel __main_labban;
        private CEnhancedCombo __main_cmbmonth;
        private CEnhancedTimer __main_timerbanner;
        private CEnhancedImageButton __main_buttfileload;
        private CEnhancedImage __main_imgscreen;
        private CEnhancedImageButton __main_buttonoffline;
        private CEnhancedImageButton __main_buttstop;
        private CEnhancedImageButton __main_buttfull;
        private CEnhancedCombo __main_cmbyear;
        private CEnhancedImageButton __main_buttstart;
        private CEnhancedTimer __main_timerreg;
        private CEnhancedImageButton __main_buttstatus;
        private CEnhancedImageButton __main_cmdthis;
        private CEnhancedMenu __main_mnumenu;
        private CEnhancedMenu __main_mnuabout;
        private CEnhancedMenu __main_mnuregister;
        private CEnhancedMenu __main_mnusep1;
        private CEnhancedMenu __main_mnuopen;
        private CEnhancedMenu __main_mnusep2;
        private CEnhancedMenu __main_mnuexit;
        private CEnhancedMenu __main_mnusystem;
        private CEnhancedMenu __main_mnubacklight;
        private CEnhancedMenu __main_mnuminimize;
        private dzHtmlView __main_hcf;
        private NotifyIconNS.NotifyIcon __main_ni;
        private Registry __main_reg;
        private Hardware __main_hard;
        private InputBox __main_input;
        private dzHtmlView __main_hc;
        private FormLib __main_flib;

        /// <summary>
        /// Order matters here. CEnhancedObject and Other must exist before initialize, which loads
        /// button bitmaps through Other, and initialize must build the controls before
        /// __main_app_start touches them. _globals must also set var__main_online to "true" before
        /// __main_app_start toggles it. Any exception escaping these steps or the message loop ends
        /// in the single error box below, after which the constructor returns and Main exits.
        /// </summary>
        public b4p(string[] args)
        {
            try
            {
                this.CEnhancedObject = new CEnhancedObject(this);
                this.Other = new Other(this);
                this.dateFormat = "MM/dd/yyyy";
                this.timeFormat = "HH:mm";
                // Records the thread that builds the controls and will run the message loop.
                this.tdRunning = Thread.CurrentThread;
                this.b4pdir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                this.cPPC = "true";
                // CodeBase is a file URI. The six characters of "file:\" are stripped to leave a
                // plain directory path. Where the folder keeps its slashes ("file:/dir", as under
                // Mono), the five characters of "file:" are stripped, and cPPC stays "true", as for
                // any path without the "file:\" prefix.
                if (this.b4pdir.StartsWith("file:\\"))
                {
                    this.b4pdir = this.b4pdir.Remove(0, 6);
                    // On a Windows CE device cPPC stays "true" after stripping. Only the desktop
                    // case with this prefix sets it to "false", which turns off the registration
                    // check, the tray icon, full-screen mode and the orientation helpers.
                    if (Environment.OSVersion.Platform != PlatformID.WinCE)
                    {
                        this.cPPC = "false";
                    }
                }
                else if (this.b4pdir.StartsWith("file:"))
                {
                    this.b4pdir = this.b4pdir.Remove(0, 5);
                }
                this.var__main_args = args;
                this.initialize();
                this._globals();
                this.__main_app_start();
                // Application.Run returns only when this form closes, so from here on all work,
                // including shutdown, happens in the handlers.
                if (this.shownForm != null)
                {
                    Application.Run(this.shownForm);
                }
            }
            catch (Exception exception)
            {
                // Reached only by exceptions that escape. The start-up handler catches its own
                // errors and reports them through ShowError, so this box mostly covers failures in
                // initialize and in the constructor's own steps.
                MessageBox.Show("Error loading program.\n" + exception.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Attaches a handler name to an event of the object stored under name in htControls.
        /// Controls that implement IEnhancedControl wire the event themselves; any other object
        /// goes through CEnhancedObject with its name passed along. A name with no entry gives a
        /// null lookup, which takes the second branch.
        /// </summary>
        private void AddRuntimeEvent(string name, string eventName, string subName)
        {
            if (this.htControls[name] is IEnhancedControl)
            {
                ((IEnhancedControl)this.htControls[name]).AddRunTimeEvent(eventName, subName);
            }
            else
            {
                this.CEnhancedObject.AddRunTimeEvent(this.htControls[name], name, eventName, subName);
            }
        }

        /// <summary>
        /// Equality for values kept as strings, where an empty string and "0" count as the same
        /// value in either order. ("", "0") and ("0", "") give true and ("0", "0") gives true, but
        /// ("", "00") gives false because every other pair must match exactly.
        /// </summary>
        public bool CompareEqual(string lSide, string rSide)
        {
            if (((lSide == "") && (rSide == "0")) || ((lSide == "0") && (rSide == "")))
            {
                return true;
            }
            return (lSide == rSide);
        }

        /// <summary>
        /// One-sided form of CompareEqual: only an empty left side matches a "0" right side.
        /// __main_exitprogram uses it with the dialog result and "7", and __main_checkshowfiles
        /// uses it with the year and "2005", so the right side is never empty there.
        /// </summary>
        public bool LCompareEqual(string lSide, string rSide)
        {
            if ((lSide == "") && (rSide == "0"))
            {
                return true;
            }
            return (lSide == rSide);
        }

        /// <summary>
        /// Mirror of LCompareEqual: only a "0" left side matches an empty right side.
        /// __main_registration passes the stored Owner value on the left and the expected key on
        /// the right. The check therefore passes on an exact match, or when the stored value is "0"
        /// and the key is empty.
        /// </summary>
        public bool RCompareEqual(string lSide, string rSide)
        {
            if ((lSide == "0") && (rSide == ""))
            {
                return true;
            }
            return (lSide == rSide);
        }

        /// <summary>
        /// Reports a handler's exception and lets the user decide whether to go on. Returns true
        /// when the program is stopping: either quitFlag was already set, in which case no box
        /// appears, or the user answered No. Returns false after Yes. The handlers here ignore the
        /// result and return "" either way.
        /// </summary>
        public bool ShowError(Exception ex, string subName)
        {
            // Restores the pointer in case the failing handler had switched to the wait cursor, as
            // both play handlers do.
            Cursor.Current = Cursors.Default;
            if (this.quitFlag)
            {
                return true;
            }
            ArrayList list = new ArrayList();
            // Pauses every enabled System.Windows.Forms.Timer in htControls while the box is up,
            // because the modal dialog still pumps messages and their Tick handlers could raise
            // more errors beneath it. Only timers that were running are listed, so the later loop
            // restarts exactly those.
            foreach (DictionaryEntry entry in this.htControls)
            {
                object objControl = entry.Value;
                if ((objControl is System.Windows.Forms.Timer) && ((System.Windows.Forms.Timer)objControl).Enabled)
                {
                    ((System.Windows.Forms.Timer)objControl).Enabled = false;
                    list.Add(objControl);
                }
            }
            if (MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                // quitFlag is set before the form closes, so any error raised during shutdown
                // returns at once without another dialog.
                this.quitFlag = true;
                if (this.mainForm != null)
                {
                    this.mainForm.Close();
                }
                return true;
            }
            // After Yes, the timers disabled above are turned back on; timers that were already
            // off stay off.
            foreach (System.Windows.Forms.Timer timer2 in list)
            {
                timer2.Enabled = true;
            }
            return false;
        }

        /// <summary>
        /// Tears down everything the name tables hold. quitFlag is set first so that errors during
        /// teardown skip the dialog in ShowError. Open streams are closed before the controls are
        /// disposed, and both tables are cleared at the end, so a second call finds nothing left to
        /// close.
        /// </summary>
        public void CloseProgram()
        {
            this.quitFlag = true;
            this.shownForm = null;
            if (this.CEnhancedObject.htShemotAzamim != null)
            {
                this.CEnhancedObject.htShemotAzamim.Clear();
            }
            foreach (DictionaryEntry entry in this.htStreams)
            {
                ((IStream)entry.Value).Close();
            }
            this.htStreams.Clear();
            foreach (DictionaryEntry entry2 in this.htControls)
            {
                object objControl = entry2.Value;
                // Forms other than mainForm are closed here. mainForm is not closed, but being
                // disposable it still reaches the Dispose step below, as do timers after they are
                // stopped.
                if ((objControl is CEnhancedForm) && (objControl != this.mainForm))
                {
                    ((CEnhancedForm)objControl).Close();
                }
                else if (objControl is System.Windows.Forms.Timer)
                {
                    ((System.Windows.Forms.Timer)objControl).Enabled = false;
                }
                // Each Dispose is wrapped separately so that one failing object does not stop the
                // loop from disposing the rest.
                try
                {
                    if ((objControl != null) && (objControl is IDisposable))
                    {
                        ((IDisposable)objControl).Dispose();
                    }
                }
                catch
                {
                }
            }
            // Enumeration of htControls is finished, so clearing it here is allowed; clearing it
            // inside the loop would invalidate the enumerator.
            this.htControls.Clear();
            GC.Collect();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sets the starting values: online and backlight as "true", the registry subkey and the
        /// expected registration key. __main_app_start relies on online being "true" here, because
        /// its call to __main_buttonoffline_click flips it, so the program opens in local-file
        /// mode.
        /// </summary>
        private string _globals()
        {
            this.var__main_online = "true";
            this.var__main_backlight = "true";
            this.var__main_regkey = @"Software\ZalroVia\tSky";
            this.var__main_honyaku = "REGISTRATION-KEY-PLACEHOLDER";
            return "";
        }

        /// <summary>
        /// Leaves the full-screen view opened by __main_buttfull_click. It empties that view,
        /// closes the form and returns the main controls to the stopped state: Stop disabled, Start
        /// enabled, the banner scrolling again and the yellow status bitmap showing.
        /// </summary>
        private string __main_buttclosels_click()
        {
            try
            {
                this.__main_hcf.Clear();
                if (this.cPPC.ToLower(cul) == "true")
                {
                    // Runs the orientation helper when leaving full screen, on the device only. It
                    // is the counterpart of the one started in __main_buttfull_click.
                    this.Other.Shell("ppcorient/prtr0.exe", "");
                }
                this.__main_frmhtml.close();
                // bool.Parse of a lowercased literal always yields that literal's value, here
                // false; the same pattern sets every Boolean property in this class.
                this.__main_buttstop.Enabled = bool.Parse("false".ToLower(cul));
                this.__main_buttstart.Enabled = bool.Parse("true".ToLower(cul));
                this.__main_timerbanner.Enabled = bool.Parse("true".ToLower(cul));
                this.__main_buttstatus.MyBitmap = this.Other.GetBitmapFromString("led-y.gif");
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_buttclosels_click");
                return "";
            }
        }

        /// <summary>
        /// Sets both combos to the current month and year, then rebuilds the show path. The year
        /// index is Year minus 2005 because __main_app_start fills the year list from "2005" with
        /// no gaps; in 2007, for instance, index 2 selects "2007". March gives month index 2.
        /// Hiding the local-file button marks that any earlier pick from the local list is
        /// replaced.
        /// </summary>
        private string __main_cmdthis_click()
        {
            string var_result;
            try
            {
                this.__main_buttfileload.Visible = bool.Parse("false".ToLower(cul));
                this.__main_cmbmonth.SelectedIndex = DateTime.Now.Month - 1;
                this.__main_cmbyear.SelectedIndex = DateTime.Now.Year - 2005;
                this.__main_composefilename();
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_cmdthis_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Checks the stored Owner value under HKEY_CURRENT_USER, the root that __main_app_start
        /// selects before calling here. A match disables the Registration menu and leaves the
        /// reminder timer off. Otherwise the timer starts and __main_timerreg_tick shows a reminder
        /// every 60 seconds. Called only when cPPC is "true".
        /// </summary>
        private string __main_registration()
        {
            try
            {
                if (this.RCompareEqual(this.Other.GetStringFromObject(this.__main_reg.GetValue(this.var__main_regkey, "Owner")), this.var__main_honyaku))
                {
                    this.__main_mnuregister.Enabled = bool.Parse("false".ToLower(cul));
                    return "";
                }
                this.__main_timerreg.Enabled = bool.Parse("true".ToLower(cul));
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_registration");
                return "";
            }
        }

        /// <summary>
        /// Closes mainForm when one is set; otherwise tears everything down directly through
        /// CloseProgram.
        /// </summary>
        private string __main_mnuexit_click()
        {
            try
            {
                if (this.mainForm != null)
                {
                    this.mainForm.Close();
                }
                else
                {
                    this.CloseProgram();
                }
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_mnuexit_click");
                return "";
            }
        }

        /// <summary>
        /// Explains the small button that __main_frmfileopen_close makes visible after a file is
        /// picked from the local list. The month, year and this-month handlers hide it again.
        /// </summary>
        private string __main_buttfileload_click()
        {
            string var_result;
            try
            {
                MessageBox.Show("When visible, a local flash show is selected.", " Function", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_buttfileload_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Flips var__main_backlight between "true" and "false" and applies it. "true" forces the
        /// backlight on and ticks the menu item; "false" calls BackLightNormal and clears the tick.
        /// </summary>
        private string __main_mnubacklight_click()
        {
            string var_result;
            try
            {
                this.var__main_backlight = bool.Parse(this.var__main_backlight.ToLower(cul)) ? "false" : "true";
                if (this.var__main_backlight.ToLower(cul) == "true")
                {
                    this.__main_hard.BackLightOn();
                    this.__main_mnubacklight.Checked = bool.Parse("true".ToLower(cul));
                }
                else
                {
                    this.__main_hard.BackLightNormal();
                    this.__main_mnubacklight.Checked = bool.Parse("false".ToLower(cul));
                }
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_mnubacklight_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Runs when the local-file list form closes and makes the selected file the current show.
        /// With no selection, SelectedIndex is -1 and nothing changes. Otherwise, picking an entry
        /// "a.swf" sets var__main_swfmovie to "myshows/a.swf", puts that path marked "(local)" into
        /// the banner with ten spaces on each side, and shows the local-file button. The path is
        /// relative, so local mode tests it against b4pdir.
        /// </summary>
        private string __main_frmfileopen_close()
        {
            string var__main_idx = "";
            string var_result;
            try
            {
                // The index is turned into its invariant string form and parsed back below.
                // Because it comes from an int, it is never empty, so the fallbacks to 0 do not
                // come into play.
                var__main_idx = this.__main_lstfiles.SelectedIndex.ToString(cul);
                if (((var__main_idx == "") ? 0 : double.Parse(var__main_idx, cul)) < 0)
                {
                    var_result = "";
                    return var_result;
                }
                this.var__main_swfmovie = "myshows/" + this.__main_lstfiles.Items[(var__main_idx == "") ? 0 : ((int)double.Parse(var__main_idx, cul))].ToString();
                this.var__main_banner = "          " + this.var__main_swfmovie + " (local)          ";
                this.__main_buttfileload.Visible = bool.Parse("true".ToLower(cul));
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_frmfileopen_close");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// A new year replaces a file picked from the local list, so the local-file button is
        /// hidden and the show path is rebuilt from both combos' SelectedIndex.
        /// </summary>
        private string __main_cmbyear_selectionchanged(string var__main_index, string var__main_value)
        {
            try
            {
                this.__main_buttfileload.Visible = bool.Parse("false".ToLower(cul));
                this.__main_composefilename();
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_cmbyear_selectionchanged");
                return "";
            }
        }

        /// <summary>
        /// Reminder for unregistered use, ticking every 60000 ms as set in initialize. The timer is
        /// stopped while the modal box is open so that ticks cannot queue up further boxes. It is
        /// then restarted, so the next reminder comes a full interval after the box is dismissed.
        /// </summary>
        private string __main_timerreg_tick()
        {
            string var_result;
            try
            {
                this.__main_timerreg.Enabled = bool.Parse("false".ToLower(cul));
                MessageBox.Show("Please register Tonight's Sky.\r\nhttp://www.torvetro.example/pocket/tsky.html", " Unregistered Software", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                this.__main_timerreg.Enabled = bool.Parse("true".ToLower(cul));
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_timerreg_tick");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Toggles var__main_online between "true" and "false"; __main_composefilename then
        /// relabels the button and rebuilds the show path for the new mode. Starting from "true",
        /// one click gives "false" and the label "offline".
        /// </summary>
        private string __main_buttonoffline_click()
        {
            string var_result;
            try
            {
                this.var__main_online = bool.Parse(this.var__main_online.ToLower(cul)) ? "false" : "true";
                this.__main_composefilename();
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_buttonoffline_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Brings the main form back. The tray icon is created only when cPPC is "true", and its
        /// Click is wired to CEnhancedObject.MetapelEruim when it is created.
        /// </summary>
        private string __main_ni_click()
        {
            try
            {
                this.__main_frmmain.show();
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_ni_click");
                return "";
            }
        }

        /// <summary>
        /// Asks for the key in an input box while the reminder is paused. An exact match with
        /// var__main_honyaku stores it as Owner, disables this menu item and returns with the timer
        /// still off, so the next start passes __main_registration. A non-empty mismatch shows an
        /// error, an empty entry shows nothing, and in both cases the reminder starts again.
        /// </summary>
        private string __main_mnuregister_click()
        {
            string var_result;
            string var__main_key = "";
            string var__main_try = "";
            try
            {
                this.__main_timerreg.Enabled = bool.Parse("false".ToLower(cul));
                var__main_key = this.__main_input.Show("Please enter your registration key\r\nand press the [OK] button.", "Registration", "", 0, 0);
                var__main_try = var__main_key;
                if (var__main_try == this.var__main_honyaku)
                {
                    // Selects the same root the start-up check reads from, so the Owner value
                    // lands where __main_registration looks for it.
                    this.__main_reg.RootKey(0x80000001);
                    this.__main_reg.SetStringValue(this.var__main_regkey, "Owner", this.var__main_honyaku);
                    MessageBox.Show("The software is now registered. Thank you!", " Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    this.__main_mnuregister.Enabled = bool.Parse("false".ToLower(cul));
                    var_result = "";
                    return var_result;
                }
                if (var__main_try != "")
                {
                    MessageBox.Show("Wrong registration key!", " Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                this.__main_timerreg.Enabled = bool.Parse("true".ToLower(cul));
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_mnuregister_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Builds var__main_swfmovie and the banner from the two combos and the current mode, and
        /// relabels the mode button. Both combos need a selection, because the arithmetic and the
        /// Items lookups use SelectedIndex directly; in local mode a -1 index makes the Items
        /// lookup throw, and that error is reported through ShowError.
        /// </summary>
        private string __main_composefilename()
        {
            string var__main_idx = "";
            string var_result;
            try
            {
                if (this.var__main_online.ToLower(cul) == "true")
                {
                    this.__main_buttonoffline.Text = "online";
                    // The remote show number counts months with July 2005 as 1: month index plus
                    // 12 times year index, minus 5. July 2005 gives 6 + 0 - 5 = 1, and March 2007
                    // gives 2 + 24 - 5 = 21. Months before July 2005 give 0 or less, which
                    // __main_checkshowfiles rejects.
                    var__main_idx = (this.__main_cmbmonth.SelectedIndex + (12 * this.__main_cmbyear.SelectedIndex) - 5).ToString(cul);
                    this.var__main_swfmovie = "http://hubblesite.org/explore_astronomy/tonights_sky/db/" + var__main_idx + "/movie.swf";
                }
                else
                {
                    this.__main_buttonoffline.Text = "offline";
                    this.var__main_mm = this.__main_cmbmonth.Items[this.__main_cmbmonth.SelectedIndex].ToString();
                    this.var__main_yy = this.__main_cmbyear.Items[this.__main_cmbyear.SelectedIndex].ToString();
                    // The offline file name is tried in three spellings, falling back while none
                    // exists. For March 2007 these are shows/tonightsky_march07.swf, then
                    // shows/tonights_sky_march2007.swf, then shows/tonights_sky_march_2007.swf.
                    // The third is kept even if it is also missing, and __main_checkshowfiles
                    // reports that case.
                    this.var__main_swfmovie = "shows/tonightsky_" + this.var__main_mm.ToLower(cul) + this.Other.SubString(this.var__main_yy, 2, 2) + ".swf";
                    // bool.ToString gives "False" for a missing file, which is lowered here to
                    // "false" for the comparison. Each later spelling is tried only if the one
                    // before it is absent.
                    if (File.Exists(Path.Combine(this.b4pdir, this.var__main_swfmovie)).ToString(cul).ToLower(cul) == "false")
                    {
                        this.var__main_swfmovie = "shows/tonights_sky_" + this.var__main_mm.ToLower(cul) + this.var__main_yy.ToLower(cul) + ".swf";
                    }
                    if (File.Exists(Path.Combine(this.b4pdir, this.var__main_swfmovie)).ToString(cul).ToLower(cul) == "false")
                    {
                        this.var__main_swfmovie = "shows/tonights_sky_" + this.var__main_mm.ToLower(cul) + "_" + this.var__main_yy.ToLower(cul) + ".swf";
                    }
                }
                // Ten spaces on each side leave a gap between repeats in the scrolling banner.
                // This also runs at start-up before the banner timer is enabled, so the ticker
                // always has text to rotate.
                this.var__main_banner = "          " + this.var__main_swfmovie + "          ";
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_composefilename");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Start-up, run after the controls exist: creates the library objects, applies the
        /// device-only settings, fills the year list, selects this month in local mode and shows
        /// the main form. Each library object is removed from htControls by name before being
        /// added, because Hashtable.Add throws on a duplicate key. It is also entered once in
        /// CEnhancedObject.htShemotAzamim, which maps the object back to its name.
        /// </summary>
        private string __main_app_start()
        {
            string var__main_year = "";
            double var__main_count = 0;
            double var__main_limit = 0;
            string var_result;
            try
            {
                this.htControls.Remove("__main_reg");
                this.__main_reg = new Registry();
                this.htControls.Add("__main_reg", this.__main_reg);
                if (!this.CEnhancedObject.htShemotAzamim.Contains(this.__main_reg))
                {
                    this.CEnhancedObject.htShemotAzamim.Add(this.__main_reg, "__main_reg");
                }
                this.htControls.Remove("__main_input");
                this.__main_input = new InputBox();
                this.htControls.Add("__main_input", this.__main_input);
                if (!this.CEnhancedObject.htShemotAzamim.Contains(this.__main_input))
                {
                    this.CEnhancedObject.htShemotAzamim.Add(this.__main_input, "__main_input");
                }
                // 0x80000001 is HKEY_CURRENT_USER. The registration check below reads from it, and
                // the register and exit paths select the same root before writing.
                this.__main_reg.RootKey(0x80000001);
                if (this.cPPC.ToLower(cul) == "true")
                {
                    this.__main_registration();
                }
                this.htControls.Remove("__main_hard");
                this.__main_hard = new Hardware();
                this.htControls.Add("__main_hard", this.__main_hard);
                if (!this.CEnhancedObject.htShemotAzamim.Contains(this.__main_hard))
                {
                    this.CEnhancedObject.htShemotAzamim.Add(this.__main_hard, "__main_hard");
                }
                // Forces the backlight on to match var__main_backlight "true" from _globals and
                // the menu item that initialize leaves ticked.
                this.__main_hard.GCCollect();
                this.__main_hard.BackLightOn();
                this.htControls.Remove("__main_flib");
                // FormLib is bound to the full-screen form, fetched by its short name "frmHTML".
                // Full-screen mode is turned on only when cPPC is "true".
                this.__main_flib = new FormLib((System.Windows.Forms.Form)this.CEnhancedObject.GetControlStringOrRef("main", "frmHTML"), this);
                this.htControls.Add("__main_flib", this.__main_flib);
                if (!this.CEnhancedObject.htShemotAzamim.Contains(this.__main_flib))
                {
                    this.CEnhancedObject.htShemotAzamim.Add(this.__main_flib, "__main_flib");
                }
                this.__main_flib.FullScreen(bool.Parse(this.cPPC.ToLower(cul)));
                // The tray icon exists only on the device. Its Click goes to
                // CEnhancedObject.MetapelEruim, and the htShemotAzamim entry made just above ties
                // the icon to its name.
                if (this.cPPC.ToLower(cul) == "true")
                {
                    this.htControls.Remove("__main_ni");
                    this.__main_ni = new NotifyIconNS.NotifyIcon();
                    this.htControls.Add("__main_ni", this.__main_ni);
                    if (!this.CEnhancedObject.htShemotAzamim.Contains(this.__main_ni))
                    {
                        this.CEnhancedObject.htShemotAzamim.Add(this.__main_ni, "__main_ni");
                    }
                    this.__main_ni.Click += new EventHandler(this.CEnhancedObject.MetapelEruim);
                    this.__main_ni.Add();
                    this.var__main_browser = @"\windows\iexplore.exe";
                }
                else
                {
                    this.var__main_browser = "c:\\program files\\internet explorer\\iexplore.exe";
                }
                // Fills the year list from "2005" up to the current year, with the counter
                // doubling as the bound check. With the current year 2007, the loop adds "2005",
                // "2006" and "2007"; after the third pass the pre-increment has made the counter
                // 2008, which ends it. Index i therefore holds 2005 + i, which
                // __main_cmdthis_click and the show-number formula depend on.
                var__main_year = "2005";
                var__main_count = DateTime.Now.Year;
                var__main_limit = double.Parse(var__main_year, cul);
                while (var__main_limit <= var__main_count)
                {
                    this.__main_cmbyear.Items.Add(var__main_year);
                    var__main_limit = double.Parse(var__main_year, cul);
                    var__main_year = (++var__main_limit).ToString(cul);
                }
                // In December the next year is appended right after the current one, so its
                // January can already be chosen and the index rule still holds.
                if (DateTime.Now.Month.ToString(cul) == "12")
                {
                    this.__main_cmbyear.Items.Add((DateTime.Now.Year + 1).ToString(cul));
                }
                this.htControls.Remove("__main_hcf");
                // There are two separate HTML views: __main_hcf on the full-screen form serves
                // __main_buttfull_click, and __main_hc on the main form serves
                // __main_buttstart_click. The negative offsets place each view partly outside its
                // form's left and top edges.
                this.__main_hcf = new dzHtmlView((Control)this.CEnhancedObject.GetControlStringOrRef("main", "frmHTML"), -45, -110, 730, 700);
                this.htControls.Add("__main_hcf", this.__main_hcf);
                if (!this.CEnhancedObject.htShemotAzamim.Contains(this.__main_hcf))
                {
                    this.CEnhancedObject.htShemotAzamim.Add(this.__main_hcf, "__main_hcf");
                }
                this.htControls.Remove("__main_hc");
                this.__main_hc = new dzHtmlView((Control)this.CEnhancedObject.GetControlStringOrRef("main", "frmMain"), -45, -130, 570, 450);
                this.htControls.Add("__main_hc", this.__main_hc);
                if (!this.CEnhancedObject.htShemotAzamim.Contains(this.__main_hc))
                {
                    this.CEnhancedObject.htShemotAzamim.Add(this.__main_hc, "__main_hc");
                }
                this.__main_imgscreen.MyBitmap = this.Other.GetBitmapFromString("tns480.gif");
                this.__main_frmmain.drawImage(this.__main_frmmain.graphics, this.Other.GetBitmapFromString("planet.jpg"), 0, 0x145, 480, 0x247);
                // Selects the current month and year, then flips var__main_online from "true" to
                // "false". Each call rebuilds the show path, so the program opens in local mode
                // with that month's local file name already chosen.
                this.__main_cmdthis_click();
                this.__main_buttonoffline_click();
                // The banner timer is enabled only after var__main_banner holds padded text, so
                // its first tick never rotates an empty string.
                this.__main_timerbanner.Enabled = bool.Parse("true".ToLower(cul));
                // Makes sure the local-show folder that __main_mnuopen_click searches exists;
                // CreateDirectory does nothing when it already does.
                Directory.CreateDirectory(Path.Combine(this.b4pdir, "myshows"));
                this.__main_frmmain.show();
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_app_start");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Confirms closing the main form by comparing the DialogResult as a number. No is 7, which
        /// sets cancelClose so the form stays open. Yes (6) falls through, records the program path
        /// in the registry through __main_registerpath and collects garbage; this method does not
        /// call CloseProgram itself.
        /// </summary>
        private string __main_exitprogram()
        {
            string var__main_answer = "";
            string var_result;
            try
            {
                var__main_answer = ((int)MessageBox.Show("Sure to close Tonight's Sky?", " Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)).ToString(cul);
                if (this.LCompareEqual(var__main_answer, "7"))
                {
                    this.__main_frmmain.cancelClose = bool.Parse("true".ToLower(cul));
                    var_result = "";
                    return var_result;
                }
                this.__main_registerpath();
                this.__main_hard.GCCollect();
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_exitprogram");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Close event of the main form. The confirmation and the cancelClose decision are made in
        /// __main_exitprogram.
        /// </summary>
        private string __main_frmmain_close()
        {
            try
            {
                this.__main_exitprogram();
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_frmmain_close");
                return "";
            }
        }

        /// <summary>
        /// Same as the year handler: a new month discards a pick from the local list and rebuilds
        /// the show path.
        /// </summary>
        private string __main_cmbmonth_selectionchanged(string var__main_index, string var__main_value)
        {
            try
            {
                this.__main_buttfileload.Visible = bool.Parse("false".ToLower(cul));
                this.__main_composefilename();
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_cmbmonth_selectionchanged");
                return "";
            }
        }

        /// <summary>
        /// Builds the about text line by line, choosing the first line by cPPC and adding the .NET
        /// version reported by the Hardware object. It then draws the logo bitmap at 10,15 on the
        /// about form, fills that form's label and shows the form.
        /// </summary>
        private string __main_mnuabout_click()
        {
            string var__main_about = "";
            try
            {
                if (this.cPPC.ToLower(cul) == "true")
                {
                    var__main_about = "Tonight's Sky for the Pocket PC\r\n";
                }
                else
                {
                    var__main_about = "Tonight's Sky for the Desktop\r\n";
                }
                var__main_about = var__main_about + "Ver 0.61 (beta) for VGA Screens\r\n";
                var__main_about = var__main_about + "Provided as-is without liability.\r\n\r\n";
                var__main_about = var__main_about + "Sam Example\r\n";
                var__main_about = var__main_about + "info@torvetro.example\r\n";
                var__main_about = var__main_about + "www.torvetro.example/pocket/\r\n\r\n";
                var__main_about = var__main_about + "Basic4PPC Ver 6.50\r\n";
                var__main_about = var__main_about + ".NET Ver " + this.__main_hard.NetVersion + "\r\n\r\n";
                var__main_about = var__main_about + "All shows take place from the vantage of the Northern Hemisphere. Tonight's Sky is a generous service of www.hubblesite.org.\r\n";
                var__main_about = var__main_about + "Credit: NASA and STScI";
                this.__main_frmabout.drawImage(this.__main_frmabout.graphics, this.Other.GetBitmapFromString("tsky.gif"), 10, 15, 74, 79);
                this.__main_lababout.Text = var__main_about;
                this.__main_frmabout.show();
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_mnuabout_click");
                return "";
            }
        }

        /// <summary>
        /// Explains the status light. __main_checkshowfiles sets the green bitmap when playback may
        /// start, and the stop and close-full-screen handlers set the yellow one back.
        /// </summary>
        private string __main_buttstatus_click()
        {
            string var_result;
            try
            {
                MessageBox.Show("Orange when playback is stopped, green when playing.", " Function", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_buttstatus_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Decides whether the selected show can play and returns "true" or "false" as a string;
        /// both play handlers stop only on "false". An exception is reported through ShowError and
        /// yields an empty string. Local mode rejects January to June 2005 by combo position, then
        /// any file missing under b4pdir. Remote mode rejects a show number below 1. On success the
        /// status light turns green.
        /// </summary>
        private string __main_checkshowfiles()
        {
            string var__main_idx = "";
            string var_result;
            try
            {
                if (bool.Parse(this.var__main_online.ToLower(cul)) == bool.Parse("false"))
                {
                    this.var__main_mm = this.__main_cmbmonth.Items[this.__main_cmbmonth.SelectedIndex].ToString();
                    this.var__main_yy = this.__main_cmbyear.Items[this.__main_cmbyear.SelectedIndex].ToString();
                    // Month indexes 0 to 5 are January to June; with the year "2005" these come
                    // before the first show. This matches the remote rule that show number 1 is
                    // July 2005.
                    if (this.LCompareEqual(this.var__main_yy, "2005") && (this.__main_cmbmonth.SelectedIndex < 6))
                    {
                        MessageBox.Show("The first available show is of July 2005", " Tonight's Sky", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        var_result = "false";
                        return var_result;
                    }
                    // Tests the path last set by __main_composefilename or by a pick from the
                    // local list, so a local pick is checked as a "myshows/" path under b4pdir.
                    if (File.Exists(Path.Combine(this.b4pdir, this.var__main_swfmovie)).ToString(cul).ToLower(cul) == "false")
                    {
                        MessageBox.Show("Show not found or not yet available.", " Tonight's Sky", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        var_result = "false";
                        return var_result;
                    }
                }
                else
                {
                    var__main_idx = (this.__main_cmbmonth.SelectedIndex + (12 * this.__main_cmbyear.SelectedIndex) - 5).ToString(cul);
                    // Same cutoff as the local branch: June 2005 gives 5 + 0 - 5 = 0 and is
                    // refused, while July 2005 gives 1 and passes. Whether the remote show exists
                    // is not checked here.
                    if (((var__main_idx == "") ? 0 : double.Parse(var__main_idx, cul)) < 1)
                    {
                        MessageBox.Show("The first available show is of July 2005", " Tonight's Sky", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        var_result = "false";
                        return var_result;
                    }
                }
                this.__main_buttstatus.MyBitmap = this.Other.GetBitmapFromString("led-g.gif");
                var_result = "true";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_checkshowfiles");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Plays the selected show inside the main form. After the check it stops the banner, shows
        /// the path in the banner label and writes index.htm. It then clears the embedded view,
        /// points it at the page, hides the still image and swaps the button states so only Stop is
        /// enabled.
        /// </summary>
        private string __main_buttstart_click()
        {
            string var_result;
            try
            {
                if (this.__main_checkshowfiles() == "false")
                {
                    var_result = "";
                }
                else
                {
                    // The condition is the constant true, so this sets the wait cursor; the
                    // matching line near the end sets Default.
                    Cursor.Current = bool.Parse("true".ToLower(cul)) ? Cursors.WaitCursor : Cursors.Default;
                    this.__main_timerbanner.Enabled = bool.Parse("false".ToLower(cul));
                    this.__main_labban.Text = " " + this.var__main_swfmovie;
                    this.__main_hard.GCCollect();
                    this.__main_generatehtml();
                    this.__main_hc.Clear();
                    // Reads the file that __main_generatehtml has just written, so this navigation
                    // must come after that call.
                    this.__main_hc.Navigate("file://" + this.b4pdir + "/index.htm");
                    this.__main_imgscreen.Visible = bool.Parse("false".ToLower(cul));
                    this.__main_buttstop.Enabled = bool.Parse("true".ToLower(cul));
                    this.__main_buttstart.Enabled = bool.Parse("false".ToLower(cul));
                    Cursor.Current = bool.Parse("false".ToLower(cul)) ? Cursors.WaitCursor : Cursors.Default;
                    var_result = "";
                }
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_buttstart_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Writes index.htm into b4pdir as a black page whose object and embed tags both point at
        /// var__main_swfmovie. A relative show path such as "shows/x.swf" or "myshows/x.swf" is
        /// resolved against the page's own folder, so local shows must lie under b4pdir. A remote
        /// address is used as it is.
        /// </summary>
        private string __main_generatehtml()
        {
            string var__main_html = "";
            string var_result;
            try
            {
                var__main_html = var__main_html + "<html>\r\n";
                var__main_html = var__main_html + "<body style='margin: 0 0 0 0px;' bgcolor='#000000'>\r\n";
                var__main_html = var__main_html + @"<object classid='clsid:D27CDB6E-AE6D-11cf-96B8-444553540000' codebase='http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0' width='100%' height='100%'>"+"\r\n";
                var__main_html = var__main_html + "<param name='movie' value='" + this.var__main_swfmovie + @"' />"+"\r\n";
                var__main_html = var__main_html + "<param name='quality' value='high' />\r\n";
                var__main_html = var__main_html + "<param name='allowScriptAccess' value='sameDomain' />\r\n";
                var__main_html = var__main_html + @"<embed src='" + this.var__main_swfmovie + @"' width='100%' height='100%' quality='high' pluginspage='http://www.macromedia.com/go/getflashplayer' type='application/x-shockwave-flash'></embed>" + "\r\n";
                var__main_html = var__main_html + @"</object>" + "\r\n";
                var__main_html = var__main_html + "</body></html>\r\n";
                // Path.Combine returns its second argument unchanged when that argument is rooted,
                // so the file lands at b4pdir/index.htm. Both playback buttons navigate to that
                // same path. The "_main_c1" key must be absent here, because Hashtable.Add throws
                // on a duplicate. The close-and-remove below keeps it absent for the next call.
                this.htStreams.Add("_main_c1", new CStreamWriter(Path.Combine(this.b4pdir, this.b4pdir + "/index.htm"), false, Encoding.UTF8));
                ((StreamWriter)this.htStreams["_main_c1"]).WriteLine(var__main_html);
                // The writer is closed and dropped from htStreams straight away. This flushes the
                // page before either view navigates to it and frees the key for the next call.
                if (this.htStreams.Contains("_main_c1"))
                {
                    ((IStream)this.htStreams["_main_c1"]).Close();
                    this.htStreams.Remove("_main_c1");
                    GC.Collect();
                }
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_generatehtml");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Stops playback in the main form. It shows the still image again, turns the status light
        /// yellow and empties the view. It then swaps the buttons back so Start is enabled and
        /// resumes the scrolling banner.
        /// </summary>
        private string __main_buttstop_click()
        {
            try
            {
                this.__main_hard.GCCollect();
                this.__main_imgscreen.Visible = bool.Parse("true".ToLower(cul));
                this.__main_buttstatus.MyBitmap = this.Other.GetBitmapFromString("led-y.gif");
                this.__main_hc.Clear();
                this.__main_buttstop.Enabled = bool.Parse("false".ToLower(cul));
                this.__main_buttstart.Enabled = bool.Parse("true".ToLower(cul));
                this.__main_timerbanner.Enabled = bool.Parse("true".ToLower(cul));
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_buttstop_click");
                return "";
            }
        }

        /// <summary>
        /// Plays the selected show on the separate full-screen form. After the check, and with the
        /// banner stopped, it writes index.htm, empties the main form's view and shows that form's
        /// still image. It then opens the full-screen form, runs the landscape helper on the device
        /// and points the full-screen view at the page. Start and Stop keep their states until
        /// __main_buttclosels_click resets them.
        /// </summary>
        private string __main_buttfull_click()
        {
            string var_result;
            try
            {
                if (this.__main_checkshowfiles() == "false")
                {
                    var_result = "";
                }
                else
                {
                    Cursor.Current = bool.Parse("true".ToLower(cul)) ? Cursors.WaitCursor : Cursors.Default;
                    this.__main_timerbanner.Enabled = bool.Parse("false".ToLower(cul));
                    this.__main_generatehtml();
                    this.__main_hc.Clear();
                    this.__main_imgscreen.Visible = bool.Parse("true".ToLower(cul));
                    this.__main_frmhtml.show();
                    if (this.cPPC.ToLower(cul) == "true")
                    {
                        this.Other.Shell("ppcorient/lndsc90.exe", "");
                    }
                    this.__main_hcf.Navigate("file://" + this.b4pdir + "/index.htm");
                    Cursor.Current = bool.Parse("false".ToLower(cul)) ? Cursors.WaitCursor : Cursors.Default;
                    var_result = "";
                }
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_buttfull_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Scrolls the banner one character to the left every 200 ms by moving its first character
        /// to the end, so "abcd" becomes "bcda". The rotated text is stored back, so each tick
        /// continues from the last.
        /// </summary>
        private string __main_timerbanner_tick()
        {
            try
            {
                this.var__main_banner = this.Other.SubString(this.var__main_banner, 1, this.var__main_banner.Length - 1) + this.Other.SubString(this.var__main_banner, 0, 1);
                this.__main_labban.Text = this.var__main_banner;
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_timerbanner_tick");
                return "";
            }
        }

        /// <summary>
        /// Fills the local-file list form from the .swf files found under the myshows folder.
        /// FileSearch is given the name "__main_alfiles", the ArrayList registered under that key
        /// in initialize, and the result is sorted with the comparer from Other.GetComparar(1).
        /// Only file names are listed, in sorted order, so a list index maps directly to the entry
        /// that __main_frmfileopen_close prefixes with "myshows/".
        /// </summary>
        private string __main_mnuopen_click()
        {
            string var__main_x = "";
            double var__main_count = 0;
            double var__main_limit = 0;
            string var_result;
            try
            {
                this.__main_alfiles.Clear();
                this.__main_lstfiles.Items.Clear();
                this.Other.FileSearch("__main_alfiles", "myshows", "*.swf");
                this.__main_alfiles.Sort(this.Other.GetComparar(1));
                // Counts x from "0" up to Count minus 1, using the same string round trip as the
                // year loop. With three files it adds indexes 0, 1 and 2; with none the bound is
                // -1, so nothing is added.
                var__main_x = "0";
                var__main_count = this.__main_alfiles.Count - 1;
                var__main_limit = (var__main_x == "") ? 0 : double.Parse(var__main_x, cul);
                while (var__main_limit <= var__main_count)
                {
                    this.__main_lstfiles.Items.Add(Path.GetFileName(this.__main_alfiles[(var__main_x == "") ? 0 : ((int)double.Parse(var__main_x, cul))].ToString()));
                    var__main_limit = (var__main_x == "") ? 0 : double.Parse(var__main_x, cul);
                    var__main_x = (++var__main_limit).ToString(cul);
                }
                // Pre-selects the first entry only when there is one. An empty list keeps
                // SelectedIndex at -1, which __main_frmfileopen_close treats as no choice.
                if (this.__main_alfiles.Count > 0)
                {
                    this.__main_lstfiles.SelectedIndex = 0;
                }
                this.__main_frmfileopen.show();
                var_result = "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_mnuopen_click");
                var_result = "";
            }
            return var_result;
        }

        /// <summary>
        /// Records where the program lives. It selects HKEY_CURRENT_USER, makes sure the subkey
        /// exists and writes b4pdir joined with the executable's name as the Path value. Called
        /// only from __main_exitprogram after the user confirms.
        /// </summary>
        private string __main_registerpath()
        {
            try
            {
                this.__main_reg.RootKey(0x80000001);
                this.__main_reg.CreateSubKey("", this.var__main_regkey);
                this.__main_reg.SetStringValue(this.var__main_regkey, "Path", this.b4pdir + "/tsky-vga.exe");
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_registerpath");
                return "";
            }
        }

        /// <summary>
        /// Calls ShowTodayScreen on the Hardware object and leaves every form as it is.
        /// </summary>
        private string __main_mnuminimize_click()
        {
            try
            {
                this.__main_hard.ShowTodayScreen();
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_mnuminimize_click");
                return "";
            }
        }

        /// <summary>
        /// Builds the program's fixed state and can run only once per instance, because every
        /// htSubs.Add and htControls.Add throws on a key that is already present. Each handler is
        /// entered under its own method name: del2 for the two selection handlers, which take index
        /// and value strings, and del0 for the rest. Each form and control then gets a name equal
        /// to its htControls key, its layout, colours and font, its events attached through
        /// AddEvents, and a place in its form's Controls collection.
        /// </summary>
        private void initialize()
        {
            this.htSubs.Add("__main_mnuminimize_click", new del0(this.__main_mnuminimize_click));
            this.htSubs.Add("__main_registerpath", new del0(this.__main_registerpath));
            this.htSubs.Add("__main_mnuopen_click", new del0(this.__main_mnuopen_click));
            this.htSubs.Add("__main_timerbanner_tick", new del0(this.__main_timerbanner_tick));
            this.htSubs.Add("__main_buttfull_click", new del0(this.__main_buttfull_click));
            this.htSubs.Add("__main_buttstop_click", new del0(this.__main_buttstop_click));
            this.htSubs.Add("__main_generatehtml", new del0(this.__main_generatehtml));
            this.htSubs.Add("__main_buttstart_click", new del0(this.__main_buttstart_click));
            this.htSubs.Add("__main_checkshowfiles", new del0(this.__main_checkshowfiles));
            this.htSubs.Add("__main_buttstatus_click", new del0(this.__main_buttstatus_click));
            this.htSubs.Add("__main_mnuabout_click", new del0(this.__main_mnuabout_click));
            this.htSubs.Add("__main_cmbmonth_selectionchanged", new del2(this.__main_cmbmonth_selectionchanged));
            this.htSubs.Add("__main_frmmain_close", new del0(this.__main_frmmain_close));
            this.htSubs.Add("__main_exitprogram", new del0(this.__main_exitprogram));
            this.htSubs.Add("__main_app_start", new del0(this.__main_app_start));
            this.htSubs.Add("__main_composefilename", new del0(this.__main_composefilename));
            this.htSubs.Add("__main_mnuregister_click", new del0(this.__main_mnuregister_click));
            this.htSubs.Add("__main_ni_click", new del0(this.__main_ni_click));
            this.htSubs.Add("__main_buttonoffline_click", new del0(this.__main_buttonoffline_click));
            this.htSubs.Add("__main_timerreg_tick", new del0(this.__main_timerreg_tick));
            this.htSubs.Add("__main_cmbyear_selectionchanged", new del2(this.__main_cmbyear_selectionchanged));
            this.htSubs.Add("__main_frmfileopen_close", new del0(this.__main_frmfileopen_close));
            this.htSubs.Add("__main_mnubacklight_click", new del0(this.__main_mnubacklight_click));
            this.htSubs.Add("__main_buttfileload_click", new del0(this.__main_buttfileload_click));
            this.htSubs.Add("__main_mnuexit_click", new del0(this.__main_mnuexit_click));
            this.htSubs.Add("__main_registration", new del0(this.__main_registration));
            this.htSubs.Add("__main_cmdthis_click", new del0(this.__main_cmdthis_click));
            this.htSubs.Add("__main_buttclosels_click", new del0(this.__main_buttclosels_click));

            // File-list form: a disabled header strip across the top, with the list box 35 pixels
            // down, which __main_mnuopen_click fills.
            this.__main_frmfileopen = new CEnhancedForm(this);
            this.__main_frmfileopen.name = "__main_frmfileopen";
            this.__main_frmfileopen.Text = "Tonight's Sky";
            this.__main_frmfileopen.BackColor = Color.FromArgb(-2302756);
            this.__main_frmfileopen.graphics.FillRectangle(new SolidBrush(this.__main_frmfileopen.BackColor), 0, 0, this.__main_frmfileopen.Width, this.__main_frmfileopen.Height);
            this.__main_frmfileopen.AddEvents();
            this.htControls.Add("__main_frmfileopen", this.__main_frmfileopen);
            this.__main_imagebutton27 = new CEnhancedImageButton(this);
            this.__main_imagebutton27.name = "__main_imagebutton27";
            this.__main_imagebutton27.Left = 0;
            this.__main_imagebutton27.Top = 0;
            this.__main_imagebutton27.Width = 480;
            this.__main_imagebutton27.Height = 0x23;
            this.__main_imagebutton27.Text = "Local Show Files";
            this.__main_imagebutton27.BackColor = Color.FromArgb(-2830136);
            this.__main_imagebutton27.ForeColor = Color.FromArgb(-1);
            this.__main_imagebutton27.imageMode = "cStretchImage";
            this.__main_imagebutton27.Transparent = false;
            this.__main_imagebutton27.Enabled = false;
            this.__main_imagebutton27.Visible = true;
            this.__main_imagebutton27.MyBitmap = this.Other.GetBitmapFromResource("b4p.black.gif");
            this.__main_imagebutton27.Font = new Font(this.__main_imagebutton27.Font.Name, 9f, this.__main_imagebutton27.Font.Style);
            this.__main_imagebutton27.AddEvents();
            this.__main_frmfileopen.Controls.Add(this.__main_imagebutton27);
            this.htControls.Add("__main_imagebutton27", this.__main_imagebutton27);
            // Stored in htControls so that it can be found by the name __main_mnuopen_click passes
            // to FileSearch. It holds the found paths, whose file names go into the list box.
            this.__main_alfiles = new ArrayList();
            this.htControls.Add("__main_alfiles", this.__main_alfiles);
            this.__main_lstfiles = new CEnhancedListBox(this);
            this.__main_lstfiles.name = "__main_lstfiles";
            this.__main_lstfiles.Left = 0;
            this.__main_lstfiles.Top = 0x23;
            this.__main_lstfiles.Width = 480;
            this.__main_lstfiles.Height = 0x203;
            this.__main_lstfiles.Text = "";
            this.__main_lstfiles.BackColor = Color.FromArgb(-12582912);
            this.__main_lstfiles.ForeColor = Color.FromArgb(-1);
            this.__main_lstfiles.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_lstfiles.Visible = bool.Parse("true".ToLower(cul));
            this.__main_lstfiles.Font = new Font(this.__main_lstfiles.Font.Name, 9f, this.__main_lstfiles.Font.Style);
            this.__main_frmfileopen.Controls.Add(this.__main_lstfiles);
            this.htControls.Add("__main_lstfiles", this.__main_lstfiles);
            this.__main_lstfiles.AddEvents();
            // Full-screen form used by __main_buttfull_click. Its only control is the 25-by-25
            // close button handled by __main_buttclosels_click; __main_app_start attaches the
            // FormLib object and the __main_hcf view to it.
            this.__main_frmhtml = new CEnhancedForm(this);
            this.__main_frmhtml.name = "__main_frmhtml";
            this.__main_frmhtml.Text = "Tonight's Sky";
            this.__main_frmhtml.BackColor = Color.FromArgb(-16777216);
            this.__main_frmhtml.graphics.FillRectangle(new SolidBrush(this.__main_frmhtml.BackColor), 0, 0, this.__main_frmhtml.Width, this.__main_frmhtml.Height);
            this.__main_frmhtml.AddEvents();
            this.htControls.Add("__main_frmhtml", this.__main_frmhtml);
            this.__main_buttclosels = new CEnhancedImageButton(this);
            this.__main_buttclosels.name = "__main_buttclosels";
            this.__main_buttclosels.Left = 0;
            this.__main_buttclosels.Top = 0;
            this.__main_buttclosels.Width = 0x19;
            this.__main_buttclosels.Height = 0x19;
            this.__main_buttclosels.Text = "X";
            this.__main_buttclosels.BackColor = Color.FromArgb(-12582912);
            this.__main_buttclosels.ForeColor = Color.FromArgb(-32768);
            this.__main_buttclosels.imageMode = "cCenterImage";
            this.__main_buttclosels.Transparent = false;
            this.__main_buttclosels.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_buttclosels.Visible = bool.Parse("true".ToLower(cul));
            this.__main_buttclosels.MyBitmap = this.Other.GetBitmapFromResource("b4p.black.gif");
            this.__main_buttclosels.Font = new Font(this.__main_buttclosels.Font.Name, 9f, this.__main_buttclosels.Font.Style);
            this.__main_buttclosels.AddEvents();
            this.__main_frmhtml.Controls.Add(this.__main_buttclosels);
            this.htControls.Add("__main_buttclosels", this.__main_buttclosels);
            // About form: __main_mnuabout_click draws the logo to the left of this label and fills
            // the label's text.
            this.__main_frmabout = new CEnhancedForm(this);
            this.__main_frmabout.name = "__main_frmabout";
            this.__main_frmabout.Text = "Tonight's Sky";
            this.__main_frmabout.BackColor = Color.FromArgb(-8388608);
            this.__main_frmabout.graphics.FillRectangle(new SolidBrush(this.__main_frmabout.BackColor), 0, 0, this.__main_frmabout.Width, this.__main_frmabout.Height);
            this.__main_frmabout.AddEvents();
            this.htControls.Add("__main_frmabout", this.__main_frmabout);
            this.__main_lababout = new CEnhancedLabel(this);
            this.__main_lababout.name = "__main_lababout";
            this.__main_lababout.Left = 100;
            this.__main_lababout.Top = 15;
            this.__main_lababout.Width = 370;
            this.__main_lababout.Height = 0x1ef;
            this.__main_lababout.Text = "";
            this.__main_lababout.BackColor = Color.FromArgb(-8388608);
            this.__main_lababout.ForeColor = Color.FromArgb(-1);
            this.__main_lababout.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_lababout.Visible = bool.Parse("true".ToLower(cul));
            this.__main_lababout.Font = new Font(this.__main_lababout.Font.Name, 9f, this.__main_lababout.Font.Style);
            this.__main_frmabout.Controls.Add(this.__main_lababout);
            this.htControls.Add("__main_lababout", this.__main_lababout);
            this.__main_frmregistration = new CEnhancedForm(this);
            this.__main_frmregistration.name = "__main_frmregistration";
            this.__main_frmregistration.Text = "Tonight's Sky";
            this.__main_frmregistration.BackColor = Color.FromArgb(-2302756);
            this.__main_frmregistration.graphics.FillRectangle(new SolidBrush(this.__main_frmregistration.BackColor), 0, 0, this.__main_frmregistration.Width, this.__main_frmregistration.Height);
            this.__main_frmregistration.AddEvents();
            this.htControls.Add("__main_frmregistration", this.__main_frmregistration);
            this.__main_buttregister = new CEnhancedButton(this);
            this.__main_buttregister.name = "__main_buttregister";
            this.__main_buttregister.Left = 0x181;
            this.__main_buttregister.Top = 90;
            this.__main_buttregister.Width = 0x37;
            this.__main_buttregister.Height = 0x23;
            this.__main_buttregister.Text = "OK";
            this.__main_buttregister.BackColor = Color.FromArgb(-2830136);
            this.__main_buttregister.ForeColor = Color.FromArgb(-16777216);
            this.__main_buttregister.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_buttregister.Visible = bool.Parse("true".ToLower(cul));
            this.__main_buttregister.Font = new Font(this.__main_buttregister.Font.Name, 9f, this.__main_buttregister.Font.Style);
            this.__main_buttregister.AddEvents();
            this.__main_frmregistration.Controls.Add(this.__main_buttregister);
            this.htControls.Add("__main_buttregister", this.__main_buttregister);
            this.__main_txtregister = new CEnhancedTextBox(this);
            this.__main_txtregister.name = "__main_txtregister";
            this.__main_txtregister.Left = 40;
            this.__main_txtregister.Top = 90;
            this.__main_txtregister.Width = 330;
            this.__main_txtregister.Height = 0x16;
            this.__main_txtregister.Text = "torvetro";
            this.__main_txtregister.BackColor = Color.FromArgb(-1);
            this.__main_txtregister.ForeColor = Color.FromArgb(-16777216);
            this.__main_txtregister.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_txtregister.Visible = bool.Parse("true".ToLower(cul));
            this.__main_txtregister.Font = new Font(this.__main_txtregister.Font.Name, 9f, this.__main_txtregister.Font.Style);
            this.__main_txtregister.multiline = bool.Parse("false".ToLower(cul));
            this.__main_txtregister.AddEvents();
            this.__main_frmregistration.Controls.Add(this.__main_txtregister);
            this.htControls.Add("__main_txtregister", this.__main_txtregister);
            this.__main_label9 = new CEnhancedLabel(this);
            this.__main_label9.name = "__main_label9";
            this.__main_label9.Left = 0;
            this.__main_label9.Top = 0;
            this.__main_label9.Width = 480;
            this.__main_label9.Height = 40;
            this.__main_label9.Text = " Tonight's Sky Registration";
            this.__main_label9.BackColor = Color.FromArgb(-12582912);
            this.__main_label9.ForeColor = Color.FromArgb(-1);
            this.__main_label9.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_label9.Visible = bool.Parse("true".ToLower(cul));
            this.__main_label9.Font = new Font(this.__main_label9.Font.Name, 11f, this.__main_label9.Font.Style);
            this.__main_frmregistration.Controls.Add(this.__main_label9);
            this.htControls.Add("__main_label9", this.__main_label9);
            // Main form layout: the still image fills the top 285 pixels, and the month and year
            // combos and the this-month button sit at 285. The banner sits at 325, and the mode,
            // stop, start and full-screen buttons sit at 506, with the status light one pixel
            // higher.
            this.__main_frmmain = new CEnhancedForm(this);
            this.__main_frmmain.name = "__main_frmmain";
            this.__main_frmmain.Text = "Tonight's Sky";
            this.__main_frmmain.BackColor = Color.FromArgb(-8703695);
            this.__main_frmmain.graphics.FillRectangle(new SolidBrush(this.__main_frmmain.BackColor), 0, 0, this.__main_frmmain.Width, this.__main_frmmain.Height);
            this.__main_frmmain.AddEvents();
            this.htControls.Add("__main_frmmain", this.__main_frmmain);
            this.__main_labban = new CEnhancedLabel(this);
            this.__main_labban.name = "__main_labban";
            this.__main_labban.Left = 0;
            this.__main_labban.Top = 0x145;
            this.__main_labban.Width = 0x3bb;
            this.__main_labban.Height = 30;
            this.__main_labban.Text = "";
            this.__main_labban.BackColor = Color.FromArgb(-16777216);
            this.__main_labban.ForeColor = Color.FromArgb(-4144960);
            this.__main_labban.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_labban.Visible = bool.Parse("true".ToLower(cul));
            this.__main_labban.Font = new Font(this.__main_labban.Font.Name, 9f, this.__main_labban.Font.Style);
            this.__main_frmmain.Controls.Add(this.__main_labban);
            this.htControls.Add("__main_labban", this.__main_labban);
            this.__main_cmbmonth = new CEnhancedCombo(this);
            this.__main_cmbmonth.name = "__main_cmbmonth";
            this.__main_cmbmonth.Left = 0;
            this.__main_cmbmonth.Top = 0x11d;
            this.__main_cmbmonth.Width = 0xba;
            this.__main_cmbmonth.Height = 0x16;
            this.__main_cmbmonth.Text = "";
            this.__main_cmbmonth.BackColor = Color.FromArgb(-8372160);
            this.__main_cmbmonth.ForeColor = Color.FromArgb(-1);
            this.__main_cmbmonth.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_cmbmonth.Visible = bool.Parse("true".ToLower(cul));
            this.__main_cmbmonth.Font = new Font(this.__main_cmbmonth.Font.Name, 9f, this.__main_cmbmonth.Font.Style);
            // Month names in calendar order, so SelectedIndex is the month minus one, as
            // __main_cmdthis_click and the show-number formula assume. __main_composefilename also
            // lowercases the chosen name for the local file names.
            this.__main_cmbmonth.Items.Add("January");
            this.__main_cmbmonth.Items.Add("February");
            this.__main_cmbmonth.Items.Add("March");
            this.__main_cmbmonth.Items.Add("April");
            this.__main_cmbmonth.Items.Add("May");
            this.__main_cmbmonth.Items.Add("June");
            this.__main_cmbmonth.Items.Add("July");
            this.__main_cmbmonth.Items.Add("August");
            this.__main_cmbmonth.Items.Add("September");
            this.__main_cmbmonth.Items.Add("October");
            this.__main_cmbmonth.Items.Add("November");
            this.__main_cmbmonth.Items.Add("December");
            this.__main_frmmain.Controls.Add(this.__main_cmbmonth);
            this.htControls.Add("__main_cmbmonth", this.__main_cmbmonth);
            this.__main_cmbmonth.AddEvents();
            // Banner ticker: ticks every 200 ms but stays off until __main_app_start has set the
            // banner text.
            this.__main_timerbanner = new CEnhancedTimer(this);
            this.__main_timerbanner.name = "__main_timerbanner";
            this.__main_timerbanner.Enabled = bool.Parse("false".ToLower(cul));
            this.__main_timerbanner.Interval = 200;
            this.__main_timerbanner.AddEvents();
            this.htControls.Add("__main_timerbanner", this.__main_timerbanner);
            // Hidden at start; shown only after a pick from the local list, and hidden again by
            // any month, year or this-month change.
            this.__main_buttfileload = new CEnhancedImageButton(this);
            this.__main_buttfileload.name = "__main_buttfileload";
            this.__main_buttfileload.Left = 150;
            this.__main_buttfileload.Top = 0x1db;
            this.__main_buttfileload.Width = 0x23;
            this.__main_buttfileload.Height = 30;
            this.__main_buttfileload.Text = "L";
            this.__main_buttfileload.BackColor = Color.FromArgb(-1);
            this.__main_buttfileload.ForeColor = Color.FromArgb(-1);
            this.__main_buttfileload.imageMode = "cStretchImage";
            this.__main_buttfileload.Transparent = false;
            this.__main_buttfileload.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_buttfileload.Visible = bool.Parse("false".ToLower(cul));
            this.__main_buttfileload.MyBitmap = this.Other.GetBitmapFromResource("b4p.led-b.gif");
            this.__main_buttfileload.Font = new Font(this.__main_buttfileload.Font.Name, 9f, this.__main_buttfileload.Font.Style);
            this.__main_buttfileload.AddEvents();
            this.__main_frmmain.Controls.Add(this.__main_buttfileload);
            this.htControls.Add("__main_buttfileload", this.__main_buttfileload);
            this.__main_imgscreen = new CEnhancedImage(this);
            this.__main_imgscreen.name = "__main_imgscreen";
            this.__main_imgscreen.Left = 0;
            this.__main_imgscreen.Top = 0;
            this.__main_imgscreen.Width = 480;
            this.__main_imgscreen.Height = 0x11d;
            this.__main_imgscreen.BackColor = Color.FromArgb(-657956);
            this.__main_imgscreen.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_imgscreen.Visible = bool.Parse("true".ToLower(cul));
            this.__main_imgscreen.MyImageMode = "cStretchImage";
            this.__main_imgscreen.AddEvents();
            this.__main_frmmain.Controls.Add(this.__main_imgscreen);
            this.htControls.Add("__main_imgscreen", this.__main_imgscreen);
            this.__main_buttonoffline = new CEnhancedImageButton(this);
            this.__main_buttonoffline.name = "__main_buttonoffline";
            this.__main_buttonoffline.Left = 0;
            this.__main_buttonoffline.Top = 0x1fa;
            this.__main_buttonoffline.Width = 110;
            this.__main_buttonoffline.Height = 30;
            this.__main_buttonoffline.Text = "offline";
            this.__main_buttonoffline.BackColor = Color.FromArgb(-12582912);
            this.__main_buttonoffline.ForeColor = Color.FromArgb(-32640);
            this.__main_buttonoffline.imageMode = "cStretchImage";
            this.__main_buttonoffline.Transparent = false;
            this.__main_buttonoffline.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_buttonoffline.Visible = bool.Parse("true".ToLower(cul));
            this.__main_buttonoffline.MyBitmap = this.Other.GetBitmapFromResource("b4p.black.gif");
            this.__main_buttonoffline.Font = new Font(this.__main_buttonoffline.Font.Name, 8f, this.__main_buttonoffline.Font.Style);
            this.__main_buttonoffline.AddEvents();
            this.__main_frmmain.Controls.Add(this.__main_buttonoffline);
            this.htControls.Add("__main_buttonoffline", this.__main_buttonoffline);
            this.__main_buttstop = new CEnhancedImageButton(this);
            this.__main_buttstop.name = "__main_buttstop";
            this.__main_buttstop.Left = 110;
            this.__main_buttstop.Top = 0x1fa;
            this.__main_buttstop.Width = 40;
            this.__main_buttstop.Height = 30;
            this.__main_buttstop.Text = "";
            this.__main_buttstop.BackColor = Color.FromArgb(-12582912);
            this.__main_buttstop.ForeColor = Color.FromArgb(-1);
            this.__main_buttstop.imageMode = "cStretchImage";
            this.__main_buttstop.Transparent = false;
            // Stop starts disabled and Start enabled. __main_buttstart_click,
            // __main_buttstop_click and __main_buttclosels_click swap the two.
            this.__main_buttstop.Enabled = bool.Parse("false".ToLower(cul));
            this.__main_buttstop.Visible = bool.Parse("true".ToLower(cul));
            this.__main_buttstop.MyBitmap = this.Other.GetBitmapFromResource("b4p.stop.gif");
            this.__main_buttstop.Font = new Font(this.__main_buttstop.Font.Name, 8f, this.__main_buttstop.Font.Style);
            this.__main_buttstop.AddEvents();
            this.__main_frmmain.Controls.Add(this.__main_buttstop);
            this.htControls.Add("__main_buttstop", this.__main_buttstop);
            this.__main_buttfull = new CEnhancedImageButton(this);
            this.__main_buttfull.name = "__main_buttfull";
            this.__main_buttfull.Left = 0xe1;
            this.__main_buttfull.Top = 0x1fa;
            this.__main_buttfull.Width = 0xff;
            this.__main_buttfull.Height = 30;
            this.__main_buttfull.Text = "full screen";
            this.__main_buttfull.BackColor = Color.FromArgb(-12582912);
            this.__main_buttfull.ForeColor = Color.FromArgb(-32640);
            this.__main_buttfull.imageMode = "cStretchImage";
            this.__main_buttfull.Transparent = false;
            this.__main_buttfull.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_buttfull.Visible = bool.Parse("true".ToLower(cul));
            this.__main_buttfull.MyBitmap = this.Other.GetBitmapFromResource("b4p.black.gif");
            this.__main_buttfull.Font = new Font(this.__main_buttfull.Font.Name, 8f, this.__main_buttfull.Font.Style);
            this.__main_buttfull.AddEvents();
            this.__main_frmmain.Controls.Add(this.__main_buttfull);
            this.htControls.Add("__main_buttfull", this.__main_buttfull);
            // Starts empty. __main_app_start fills it from "2005", so each index maps to 2005 plus
            // the index.
            this.__main_cmbyear = new CEnhancedCombo(this);
            this.__main_cmbyear.name = "__main_cmbyear";
            this.__main_cmbyear.Left = 0xb9;
            this.__main_cmbyear.Top = 0x11d;
            this.__main_cmbyear.Width = 0x87;
            this.__main_cmbyear.Height = 0x16;
            this.__main_cmbyear.Text = "";
            this.__main_cmbyear.BackColor = Color.FromArgb(-8372160);
            this.__main_cmbyear.ForeColor = Color.FromArgb(-1);
            this.__main_cmbyear.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_cmbyear.Visible = bool.Parse("true".ToLower(cul));
            this.__main_cmbyear.Font = new Font(this.__main_cmbyear.Font.Name, 9f, this.__main_cmbyear.Font.Style);
            this.__main_frmmain.Controls.Add(this.__main_cmbyear);
            this.htControls.Add("__main_cmbyear", this.__main_cmbyear);
            this.__main_cmbyear.AddEvents();
            this.__main_buttstart = new CEnhancedImageButton(this);
            this.__main_buttstart.name = "__main_buttstart";
            this.__main_buttstart.Left = 0xb9;
            this.__main_buttstart.Top = 0x1fa;
            this.__main_buttstart.Width = 40;
            this.__main_buttstart.Height = 30;
            this.__main_buttstart.Text = "";
            this.__main_buttstart.BackColor = Color.FromArgb(-12582912);
            this.__main_buttstart.ForeColor = Color.FromArgb(-32768);
            this.__main_buttstart.imageMode = "cStretchImage";
            this.__main_buttstart.Transparent = false;
            this.__main_buttstart.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_buttstart.Visible = bool.Parse("true".ToLower(cul));
            this.__main_buttstart.MyBitmap = this.Other.GetBitmapFromResource("b4p.play.gif");
            this.__main_buttstart.Font = new Font(this.__main_buttstart.Font.Name, 10f, this.__main_buttstart.Font.Style);
            this.__main_buttstart.AddEvents();
            this.__main_frmmain.Controls.Add(this.__main_buttstart);
            this.htControls.Add("__main_buttstart", this.__main_buttstart);
            // Registration reminder: 0xea60 is 60000 ms, one minute. It starts disabled and is
            // enabled by __main_registration only when the stored key does not match.
            this.__main_timerreg = new CEnhancedTimer(this);
            this.__main_timerreg.name = "__main_timerreg";
            this.__main_timerreg.Enabled = bool.Parse("false".ToLower(cul));
            this.__main_timerreg.Interval = 0xea60;
            this.__main_timerreg.AddEvents();
            this.htControls.Add("__main_timerreg", this.__main_timerreg);
            this.__main_buttstatus = new CEnhancedImageButton(this);
            this.__main_buttstatus.name = "__main_buttstatus";
            this.__main_buttstatus.Left = 150;
            this.__main_buttstatus.Top = 0x1f9;
            this.__main_buttstatus.Width = 0x23;
            this.__main_buttstatus.Height = 0x1f;
            this.__main_buttstatus.Text = "";
            this.__main_buttstatus.BackColor = Color.FromArgb(-12582912);
            this.__main_buttstatus.ForeColor = Color.FromArgb(-16777216);
            this.__main_buttstatus.imageMode = "cStretchImage";
            this.__main_buttstatus.Transparent = false;
            this.__main_buttstatus.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_buttstatus.Visible = bool.Parse("true".ToLower(cul));
            this.__main_buttstatus.MyBitmap = this.Other.GetBitmapFromResource("b4p.led-y.gif");
            this.__main_buttstatus.Font = new Font(this.__main_buttstatus.Font.Name, 9f, this.__main_buttstatus.Font.Style);
            this.__main_buttstatus.AddEvents();
            this.__main_frmmain.Controls.Add(this.__main_buttstatus);
            this.htControls.Add("__main_buttstatus", this.__main_buttstatus);
            this.__main_cmdthis = new CEnhancedImageButton(this);
            this.__main_cmdthis.name = "__main_cmdthis";
            this.__main_cmdthis.Left = 320;
            this.__main_cmdthis.Top = 0x11d;
            this.__main_cmdthis.Width = 0xa0;
            this.__main_cmdthis.Height = 40;
            this.__main_cmdthis.Text = "this month";
            this.__main_cmdthis.BackColor = Color.FromArgb(-8388608);
            this.__main_cmdthis.ForeColor = Color.FromArgb(-32640);
            this.__main_cmdthis.imageMode = "cStretchImage";
            this.__main_cmdthis.Transparent = false;
            this.__main_cmdthis.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_cmdthis.Visible = bool.Parse("true".ToLower(cul));
            this.__main_cmdthis.MyBitmap = this.Other.GetBitmapFromResource("b4p.black.gif");
            this.__main_cmdthis.Font = new Font(this.__main_cmdthis.Font.Name, 8f, this.__main_cmdthis.Font.Style);
            this.__main_cmdthis.AddEvents();
            this.__main_frmmain.Controls.Add(this.__main_cmdthis);
            this.htControls.Add("__main_cmdthis", this.__main_cmdthis);
            // Program and System hang on the main form by name, and each item names its parent
            // through AddToObject; the parents are created before their children.
            this.__main_mnumenu = new CEnhancedMenu(this);
            this.__main_mnumenu.name = "__main_mnumenu";
            this.__main_mnumenu.Text = "Program";
            this.__main_mnumenu.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnumenu.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnumenu.AddToObject("__main_frmmain");
            this.__main_mnumenu.AddEvents();
            this.htControls.Add("__main_mnumenu", this.__main_mnumenu);
            this.__main_mnuabout = new CEnhancedMenu(this);
            this.__main_mnuabout.name = "__main_mnuabout";
            this.__main_mnuabout.Text = "About";
            this.__main_mnuabout.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnuabout.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnuabout.AddToObject("__main_mnumenu");
            this.__main_mnuabout.AddEvents();
            this.htControls.Add("__main_mnuabout", this.__main_mnuabout);
            this.__main_mnuregister = new CEnhancedMenu(this);
            this.__main_mnuregister.name = "__main_mnuregister";
            this.__main_mnuregister.Text = "Registration";
            this.__main_mnuregister.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnuregister.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnuregister.AddToObject("__main_mnumenu");
            this.__main_mnuregister.AddEvents();
            this.htControls.Add("__main_mnuregister", this.__main_mnuregister);
            this.__main_mnusep1 = new CEnhancedMenu(this);
            this.__main_mnusep1.name = "__main_mnusep1";
            this.__main_mnusep1.Text = "-";
            this.__main_mnusep1.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnusep1.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnusep1.AddToObject("__main_mnumenu");
            this.__main_mnusep1.AddEvents();
            this.htControls.Add("__main_mnusep1", this.__main_mnusep1);
            this.__main_mnuopen = new CEnhancedMenu(this);
            this.__main_mnuopen.name = "__main_mnuopen";
            this.__main_mnuopen.Text = "Open Local Flash";
            this.__main_mnuopen.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnuopen.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnuopen.AddToObject("__main_mnumenu");
            this.__main_mnuopen.AddEvents();
            this.htControls.Add("__main_mnuopen", this.__main_mnuopen);
            this.__main_mnusep2 = new CEnhancedMenu(this);
            this.__main_mnusep2.name = "__main_mnusep2";
            this.__main_mnusep2.Text = "-";
            this.__main_mnusep2.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnusep2.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnusep2.AddToObject("__main_mnumenu");
            this.__main_mnusep2.AddEvents();
            this.htControls.Add("__main_mnusep2", this.__main_mnusep2);
            this.__main_mnuexit = new CEnhancedMenu(this);
            this.__main_mnuexit.name = "__main_mnuexit";
            this.__main_mnuexit.Text = "Exit";
            this.__main_mnuexit.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnuexit.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnuexit.AddToObject("__main_mnumenu");
            this.__main_mnuexit.AddEvents();
            this.htControls.Add("__main_mnuexit", this.__main_mnuexit);
            this.__main_mnusystem = new CEnhancedMenu(this);
            this.__main_mnusystem.name = "__main_mnusystem";
            this.__main_mnusystem.Text = "System";
            this.__main_mnusystem.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnusystem.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnusystem.AddToObject("__main_frmmain");
            this.__main_mnusystem.AddEvents();
            this.htControls.Add("__main_mnusystem", this.__main_mnusystem);
            // Starts ticked to match var__main_backlight "true" and the BackLightOn call at
            // start-up; __main_mnubacklight_click keeps the two in step.
            this.__main_mnubacklight = new CEnhancedMenu(this);
            this.__main_mnubacklight.name = "__main_mnubacklight";
            this.__main_mnubacklight.Text = "Force Backlight ON";
            this.__main_mnubacklight.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnubacklight.Checked = bool.Parse("true".ToLower(cul));
            this.__main_mnubacklight.AddToObject("__main_mnusystem");
            this.__main_mnubacklight.AddEvents();
            this.htControls.Add("__main_mnubacklight", this.__main_mnubacklight);
            this.__main_mnuminimize = new CEnhancedMenu(this);
            this.__main_mnuminimize.name = "__main_mnuminimize";
            this.__main_mnuminimize.Text = "Minimize";
            this.__main_mnuminimize.Enabled = bool.Parse("true".ToLower(cul));
            this.__main_mnuminimize.Checked = bool.Parse("false".ToLower(cul));
            this.__main_mnuminimize.AddToObject("__main_mnusystem");
            this.__main_mnuminimize.AddEvents();
            this.htControls.Add("__main_mnuminimize", this.__main_mnuminimize);
        }

        /// <summary>
        /// Entry point. All the work, including the message loop, happens inside the b4p
        /// constructor, so Main ends when that loop ends or start-up fails.
        /// </summary>
        private static void Main(string[] args)
        {
            new b4p(args);
        }

        /// <summary>
        /// Handler signatures by argument count, each returning a string; htSubs holds instances of
        /// del0 and del2.
        /// </summary>
        public delegate string del0();
        public delegate string del1(string a);
        public delegate string del2(string a, string b);
        public delegate string del3(string a, string b, string c);
    }
}
