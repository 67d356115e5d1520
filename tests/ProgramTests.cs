/*
 * Checks the program end to end. Each test starts it through App.Run on fresh shows and myshows
 * folders, sometimes with show files written first. It then reads and sets the program's private
 * fields by name, clicks its buttons and menus and answers its modal dialogs. Every modal dialog
 * is recorded in app.Dialogs as caption and text, so an assertion on that list also proves that no
 * other dialog appeared. Expected names, addresses and years are computed from today's date, so
 * the tests hold in any month.
 */
namespace Dbasic.Tests
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Dbasic.EnhancedControls;
    using MSRC.Html;
    using Xunit;

    /// <summary>
    /// One test a job of the program, each through the program's own controls and handlers.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// English name of today's month, which the month list shows at start; show file names use
        /// its lower-case form.
        /// </summary>
        private static string Month
        {
            get { return new CultureInfo("en-US").DateTimeFormat.GetMonthName(DateTime.Now.Month); }
        }

        // This month's show under the first of the offline spellings.
        private static string ThisShow
        {
            // For March 2007 this gives shows/tonightsky_march07.swf. Runs that write this file
            // see the program pick it over the tonights_sky_march_2007 spelling.
            get { return "shows/tonightsky_" + Month.ToLower() + DateTime.Now.ToString("yy") + ".swf"; }
        }

        /// <summary>
        /// The cast holds for images the program builds as bitmaps, such as an image button's
        /// MyBitmap and a form's background layer.
        /// </summary>
        private static Color Pixel(Image image, int x, int y)
        {
            return ((Bitmap)image).GetPixel(x, y);
        }

        /// <summary>
        /// Reads pixel (1, 1) of an art file beside the program, so a status light can be matched
        /// to the image it was loaded from.
        /// </summary>
        private static Color Art(string file)
        {
            return Pixel(Image.FromFile(Path.Combine(App.Dir, file)), 1, 1);
        }

        [Fact]
        public void StartShowsTheMainWindowOnThisMonthOffline()
        {
            App.Run(delegate(App app)
            {
                CEnhancedForm main = app.Get<CEnhancedForm>("__main_frmmain");
                Assert.Same(main, app.Program.mainForm);
                Assert.True(main.Visible);
                Assert.Equal(new Size(480, 536), main.ClientSize);
                Assert.Equal(new string[] { "Program", "System" }, new string[] { main.Menu.MenuItems[0].Text, main.Menu.MenuItems[1].Text });
                Assert.Equal(Month, app.Get<CEnhancedCombo>("__main_cmbmonth").Text);
                ArrayList years = new ArrayList();
                // Years run from 2005 to the current year, and in December one year further.
                for (int year = 2005; year <= DateTime.Now.Year + ((DateTime.Now.Month == 12) ? 1 : 0); year++)
                {
                    years.Add(year.ToString());
                }
                Assert.Equal(years.ToArray(), new ArrayList(app.Get<CEnhancedCombo>("__main_cmbyear").Items).ToArray());
                Assert.Equal(DateTime.Now.Year.ToString(), app.Get<CEnhancedCombo>("__main_cmbyear").Text);
                Assert.Equal("offline", app.Get<CEnhancedImageButton>("__main_buttonoffline").Text);
                // With no show file written, the offline name uses the tonights_sky_month_year
                // spelling.
                Assert.Equal("shows/tonights_sky_" + Month.ToLower() + "_" + DateTime.Now.Year + ".swf", app.Var("swfmovie"));
                Assert.True(app.Get<CEnhancedTimer>("__main_timerreg").Enabled);
                // The tray icon is registered among the library objects, so its Click goes through
                // MetapelEruim to the handler of its registered name.
                Assert.True(app.Program.CEnhancedObject.htShemotAzamim.Contains(app.Get<NotifyIconNS.NotifyIcon>("__main_ni")));
                Assert.True(Directory.Exists(Path.Combine(App.Dir, "myshows")));
                CEnhancedLabel banner = app.Get<CEnhancedLabel>("__main_labban");
                string first = banner.Text;
                // The banner scrolls. After 700 ms the label shows another window of the text,
                // which is a part of the banner written twice and so may wrap around its end.
                app.Wait(700);
                Assert.NotEqual(first, banner.Text);
                Assert.Contains(banner.Text, app.Var("banner") + app.Var("banner"));
                Assert.Contains(app.Var("swfmovie"), app.Var("banner"));
                Assert.Empty(app.Dialogs);
            });
        }

        [Fact]
        public void ChoosingAShowSetsTheFileNameAndBanner()
        {
            App.Run(delegate(App app)
            {
                // buttfileload marks a chosen local show. It is made visible by hand so that each
                // list change can be seen to hide it.
                CEnhancedImageButton local = app.Get<CEnhancedImageButton>("__main_buttfileload");
                local.Visible = true;
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 2;
                Assert.False(local.Visible);
                local.Visible = true;
                app.Get<CEnhancedCombo>("__main_cmbyear").SelectedIndex = 2;
                Assert.False(local.Visible);
                // Index 2 of each list is March and 2007, since the years start at 2005.
                Assert.Equal("shows/tonights_sky_march_2007.swf", app.Var("swfmovie"));
                // The banner is the file name with ten spaces on each side.
                Assert.Equal("          shows/tonights_sky_march_2007.swf          ", app.Var("banner"));
                app.Click("buttonoffline");
                // Online, the name becomes a web address numbered by month. For March 2007 the
                // formula below gives 3 - 1 + 12 × 2 - 5 = 21.
                Assert.Equal("http://hubblesite.org/explore_astronomy/tonights_sky/db/21/movie.swf", app.Var("swfmovie"));
                Assert.Equal("          " + app.Var("swfmovie") + "          ", app.Var("banner"));
                local.Visible = true;
                // cmdthis returns both lists to the current month and year and drops the local
                // mark.
                app.Click("cmdthis");
                Assert.False(local.Visible);
                Assert.Equal(Month, app.Get<CEnhancedCombo>("__main_cmbmonth").Text);
                Assert.Equal(DateTime.Now.Year.ToString(), app.Get<CEnhancedCombo>("__main_cmbyear").Text);
                // The same numbering for today. July 2005 gives 7 - 1 + 0 - 5 = 1, the first show.
                Assert.Equal("http://hubblesite.org/explore_astronomy/tonights_sky/db/" + (DateTime.Now.Month - 1 + (12 * (DateTime.Now.Year - 2005)) - 5) + "/movie.swf", app.Var("swfmovie"));
            });
        }

        [Fact]
        public void OnlineButtonTogglesItsLabelAndTheFileName()
        {
            App.Run(delegate(App app)
            {
                CEnhancedImageButton button = app.Get<CEnhancedImageButton>("__main_buttonoffline");
                // One click switches to online and a web address; a second click switches back to
                // the offline file name.
                app.Click("buttonoffline");
                Assert.Equal("online", button.Text);
                Assert.StartsWith("http://", app.Var("swfmovie"));
                app.Click("buttonoffline");
                Assert.Equal("offline", button.Text);
                Assert.StartsWith("shows/", app.Var("swfmovie"));
            });
        }

        [Fact]
        public void PlayWritesTheIndexAndSendsTheViewerToIt()
        {
            App.Run(delegate(App app)
            {
                CEnhancedImageButton status = app.Get<CEnhancedImageButton>("__main_buttstatus");
                // With the file present, the composed name is the tonightsky spelling.
                Assert.Equal(ThisShow, app.Var("swfmovie"));
                // Play writes index.htm around the show and sends the viewer to it; the viewer's
                // Text holds the address it was given.
                app.Click("buttstart");
                string index = File.ReadAllText(Path.Combine(App.Dir, "index.htm"));
                Assert.Contains("<param name='movie' value='" + ThisShow + "' />", index);
                Assert.Contains("<embed src='" + ThisShow + "'", index);
                Assert.Equal("file://" + App.Dir + "/index.htm", app.Get<dzHtmlView>("__main_hc").Text);
                // While playing, the still screen image hides, the status light turns green, Stop
                // and Start swap, and the banner stops, showing the name after one space.
                Assert.False(app.Get<CEnhancedImage>("__main_imgscreen").Visible);
                Assert.Equal(Art("led-g.gif"), Pixel(status.MyBitmap, 1, 1));
                Assert.True(app.Get<CEnhancedImageButton>("__main_buttstop").Enabled);
                Assert.False(app.Get<CEnhancedImageButton>("__main_buttstart").Enabled);
                Assert.False(app.Get<CEnhancedTimer>("__main_timerbanner").Enabled);
                Assert.Equal(" " + ThisShow, app.Get<CEnhancedLabel>("__main_labban").Text);
                // The status button explains itself in a message, the only dialog of this test.
                app.Click("buttstatus");
                Assert.Equal(new string[] { " Function: Orange when playback is stopped, green when playing." }, app.Dialogs);
            }, ThisShow);
        }

        [Fact]
        public void PlayRefusesEarlyAndMissingShows()
        {
            App.Run(delegate(App app)
            {
                // Indexes 5 and 0 make June 2005, which comes before the first show and is refused
                // by date. Index 6 makes July 2005, which passes that check but has no file, since
                // this run writes none.
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 5;
                app.Get<CEnhancedCombo>("__main_cmbyear").SelectedIndex = 0;
                app.Click("buttstart");
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 6;
                app.Click("buttstart");
                Assert.Equal(new string[] { " " + app.Name + ": The first available show is of July 2005", " " + app.Name + ": Show not found or not yet available." }, app.Dialogs);
                // Neither refusal starts playback or writes index.htm.
                Assert.True(app.Get<CEnhancedImageButton>("__main_buttstart").Enabled);
                Assert.False(File.Exists(Path.Combine(App.Dir, "index.htm")));
            });
        }

        [Fact]
        public void StopClearsTheViewerAndStartsTheBanner()
        {
            App.Run(delegate(App app)
            {
                app.Click("buttstart");
                // Stop undoes Play: the viewer is cleared, the screen image and Start come back,
                // the light turns yellow and the banner scrolls again.
                app.Click("buttstop");
                Assert.Equal("", app.Get<dzHtmlView>("__main_hc").Text);
                Assert.True(app.Get<CEnhancedImage>("__main_imgscreen").Visible);
                Assert.Equal(Art("led-y.gif"), Pixel(app.Get<CEnhancedImageButton>("__main_buttstatus").MyBitmap, 1, 1));
                Assert.True(app.Get<CEnhancedImageButton>("__main_buttstart").Enabled);
                Assert.False(app.Get<CEnhancedImageButton>("__main_buttstop").Enabled);
                Assert.True(app.Get<CEnhancedTimer>("__main_timerbanner").Enabled);
            }, ThisShow);
        }

        [Fact]
        public void FullScreenPlaysOnTheViewerFormAndXClosesIt()
        {
            App.Run(delegate(App app)
            {
                CEnhancedForm html = app.Get<CEnhancedForm>("__main_frmhtml");
                dzHtmlView viewer = app.Get<dzHtmlView>("__main_hcf");
                // buttfull plays on the separate frmhtml form, which fills the primary screen
                // without a border, and its own viewer hcf gets the index address.
                app.Click("buttfull");
                Assert.True(html.Visible);
                Assert.Equal(Screen.PrimaryScreen.Bounds, html.Bounds);
                Assert.Equal(FormBorderStyle.None, html.FormBorderStyle);
                Assert.Equal("file://" + App.Dir + "/index.htm", viewer.Text);
                Assert.Contains(ThisShow, File.ReadAllText(Path.Combine(App.Dir, "index.htm")));
                Assert.Equal(Art("led-g.gif"), Pixel(app.Get<CEnhancedImageButton>("__main_buttstatus").MyBitmap, 1, 1));
                Assert.False(app.Get<CEnhancedTimer>("__main_timerbanner").Enabled);
                // buttclosels ends full-screen play. frmhtml is hidden but not disposed, so it can
                // be shown again, and the main window returns to its stopped state.
                app.Get<CEnhancedImageButton>("__main_buttclosels").PerformClick();
                Assert.False(html.Visible);
                Assert.False(html.IsDisposed);
                Assert.Equal("", viewer.Text);
                Assert.True(app.Get<CEnhancedImageButton>("__main_buttstart").Enabled);
                Assert.False(app.Get<CEnhancedImageButton>("__main_buttstop").Enabled);
                Assert.True(app.Get<CEnhancedTimer>("__main_timerbanner").Enabled);
                Assert.Equal(Art("led-y.gif"), Pixel(app.Get<CEnhancedImageButton>("__main_buttstatus").MyBitmap, 1, 1));
                // The rotation helpers were found and started: neither raised the error dialog.
                Assert.Empty(app.Dialogs);
                // The desktop build has no rotation helpers, and starts none.
                app.Set("cPPC", "false");
                // The finally puts the folder back even if a step throws, so later tests find the
                // helpers.
                Directory.Move(Path.Combine(App.Dir, "ppcorient"), Path.Combine(App.Dir, "ppcorient.off"));
                try
                {
                    app.Click("buttfull");
                    app.Get<CEnhancedImageButton>("__main_buttclosels").PerformClick();
                }
                finally
                {
                    Directory.Move(Path.Combine(App.Dir, "ppcorient.off"), Path.Combine(App.Dir, "ppcorient"));
                }
                // Still no error dialog, and playback ended as before.
                Assert.False(html.Visible);
                Assert.True(app.Get<CEnhancedImageButton>("__main_buttstart").Enabled);
                Assert.Empty(app.Dialogs);
            }, ThisShow);
        }

        [Fact]
        public void OpenLocalFlashListsTheFolderAndPlaysTheChoice()
        {
            App.Run(delegate(App app)
            {
                CEnhancedForm list = app.Get<CEnhancedForm>("__main_frmfileopen");
                CEnhancedListBox files = app.Get<CEnhancedListBox>("__main_lstfiles");
                CEnhancedImageButton local = app.Get<CEnhancedImageButton>("__main_buttfileload");
                // The composed offline name, which cancelling the list must leave alone.
                string composed = app.Var("swfmovie");
                App.WriteShow("myshows/B.swf");
                App.WriteShow("myshows/a.swf");
                App.WriteShow("myshows/notes.txt");
                app.Click("mnuopen");
                Assert.True(list.Visible);
                // Only .swf files are listed, sorted without regard to case, so a.swf comes before
                // B.swf and notes.txt is left out. The first file is selected on opening.
                Assert.Equal(new object[] { "a.swf", "B.swf" }, new ArrayList(files.Items).ToArray());
                Assert.Equal(0, files.SelectedIndex);
                // Closing with nothing selected changes neither the name nor the local mark.
                files.SelectedIndex = -1;
                list.Close();
                Assert.False(list.Visible);
                Assert.Equal(composed, app.Var("swfmovie"));
                Assert.False(local.Visible);
                app.Click("mnuopen");
                // Opening again lists two files, not four, so the list is refilled rather than
                // appended to.
                Assert.Equal(2, files.Items.Count);
                files.SelectedIndex = 1;
                list.Close();
                // The chosen file becomes the show, marked (local) in the banner, and Play writes
                // it into the index.
                Assert.Equal("myshows/B.swf", app.Var("swfmovie"));
                Assert.Equal("          myshows/B.swf (local)          ", app.Var("banner"));
                Assert.True(local.Visible);
                app.Click("buttstart");
                Assert.Contains("value='myshows/B.swf'", File.ReadAllText(Path.Combine(App.Dir, "index.htm")));
                app.Click("buttstop");
                app.Click("buttfileload");
                Assert.Equal(new string[] { " Function: When visible, a local flash show is selected." }, app.Dialogs);
                // Choosing a month drops the local show and goes back to the composed offline
                // name.
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 0;
                Assert.False(local.Visible);
                Assert.StartsWith("shows/", app.Var("swfmovie"));
            });
        }

        [Fact]
        public void AboutShowsItsTextAndIconAndOpensAgain()
        {
            App.Run(delegate(App app)
            {
                CEnhancedForm about = app.Get<CEnhancedForm>("__main_frmabout");
                app.Click("mnuabout");
                Assert.True(about.Visible);
                string text = app.Get<CEnhancedLabel>("__main_lababout").Text;
                // The about text starts with the name and version lines and reports the runtime
                // version.
                Assert.StartsWith(app.Name + " for the Pocket PC\r\nVer 0.61 (beta) for VGA Screens", text);
                Assert.Contains(".NET Ver " + Environment.Version + "\r\n", text);
                // The about form draws the tsky.gif art on its background layer: the pixel at (40,
                // 40) matches the art, and the one at (5, 5) is still the form's colour.
                Assert.Equal(Art("tsky.gif"), Pixel(about.BackgroundImage, 40, 40));
                Assert.Equal(about.BackColor.ToArgb(), Pixel(about.BackgroundImage, 5, 5).ToArgb());
                // Closing only hides the about form, so the menu can show it again.
                about.Close();
                Assert.False(about.Visible);
                app.Click("mnuabout");
                Assert.True(about.Visible);
            });
        }

        [Fact]
        public void RegistrationAsksForTheKeyAndKeepsTheReminder()
        {
            App.Run(delegate(App app)
            {
                CEnhancedTimer reminder = app.Get<CEnhancedTimer>("__main_timerreg");
                // Starts true, and only the first answer's callback sets it, to whether the
                // reminder was stopped while the prompt was open.
                bool heldDuringPrompt = true;
                // A wrong key brings an error message after the prompt; an empty key or Cancel
                // brings none. After each, the reminder runs and the menu stays enabled.
                app.Answer(DialogResult.OK, "not-the-key", delegate { heldDuringPrompt = !reminder.Enabled; });
                app.Click("mnuregister");
                Assert.True(reminder.Enabled);
                app.Answer(DialogResult.OK, "");
                app.Click("mnuregister");
                Assert.True(reminder.Enabled);
                app.Answer(DialogResult.Cancel, "not-the-key");
                app.Click("mnuregister");
                Assert.True(reminder.Enabled);
                Assert.True(heldDuringPrompt);
                Assert.True(app.Get<CEnhancedMenu>("__main_mnuregister").Enabled);
                Assert.Equal(new string[] { "Registration: ", " Error: Wrong registration key!", "Registration: ", "Registration: " }, app.Dialogs);
            });
        }

        [Fact]
        public void ReminderTickShowsItsMessageAndStartsAgain()
        {
            App.Run(delegate(App app)
            {
                CEnhancedTimer reminder = app.Get<CEnhancedTimer>("__main_timerreg");
                bool heldDuringMessage = false;
                app.Answer(DialogResult.OK, null, delegate { heldDuringMessage = !reminder.Enabled; });
                // Timer.OnTick raises Tick at once, without waiting for the interval.
                typeof(Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(reminder, new object[] { EventArgs.Empty });
                Assert.Equal(new string[] { " Unregistered Software: Please register " + app.Name + ".\r\nhttp://www.torvetro.example/pocket/tsky.html" }, app.Dialogs);
                // The reminder stops while its message is open and runs again afterwards.
                Assert.True(heldDuringMessage);
                Assert.True(reminder.Enabled);
            });
        }

        [Fact]
        public void BacklightMenuTogglesItsCheckMark()
        {
            App.Run(delegate(App app)
            {
                CEnhancedMenu menu = app.Get<CEnhancedMenu>("__main_mnubacklight");
                // The menu starts checked; each click flips the check mark and the backlight
                // variable between true and false.
                Assert.True(menu.Checked);
                app.Click("mnubacklight");
                Assert.False(menu.Checked);
                Assert.Equal("false", app.Var("backlight"));
                app.Click("mnubacklight");
                Assert.True(menu.Checked);
                Assert.Equal("true", app.Var("backlight"));
            });
        }

        [Fact]
        public void MinimizeAndTheTrayIconBringTheWindowBack()
        {
            App.Run(delegate(App app)
            {
                CEnhancedForm main = app.Get<CEnhancedForm>("__main_frmmain");
                NotifyIconNS.NotifyIcon tray = app.Get<NotifyIconNS.NotifyIcon>("__main_ni");
                app.Click("mnuminimize");
                // The waits let the message loop apply the window state changes.
                app.Wait(1000);
                // A field-like event keeps its handlers in a private field of the same name, so
                // the next line calls them directly with the tray as sender, as a click on the
                // icon would.
                Assert.Equal(FormWindowState.Minimized, main.WindowState);
                ((EventHandler)typeof(NotifyIconNS.NotifyIcon).GetField("Click", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tray))(tray, EventArgs.Empty);
                app.Wait(1000);
                // The tray handler restores the window and shows it.
                Assert.Equal(FormWindowState.Normal, main.WindowState);
                Assert.True(main.Visible);
            });
        }

        [Fact]
        public void ExitAsksAndWritesThePathOnYes()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\ZalroVia\tSky"))
            {
                // The Path value is removed first, so finding it after the run proves that this
                // run wrote it.
                key.DeleteValue("Path", false);
            }
            App.Run(delegate(App app)
            {
                CEnhancedForm main = app.Get<CEnhancedForm>("__main_frmmain");
                // About is opened so that quitting can be seen to dispose the other forms too.
                app.Click("mnuabout");
                // No keeps the program running.
                app.Answer(DialogResult.No);
                app.Click("mnuexit");
                Assert.True(main.Visible);
                Assert.False(app.Program.quitFlag);
                // Closing the main window asks the same question. Yes ends the program: both forms
                // are disposed and the banner timer is stopped.
                app.Answer(DialogResult.Yes);
                main.Close();
                Assert.True(main.IsDisposed);
                Assert.True(app.Get<CEnhancedForm>("__main_frmabout").IsDisposed);
                Assert.False(app.Get<CEnhancedTimer>("__main_timerbanner").Enabled);
                Assert.Equal(new string[] { " Confirmation: Sure to close " + app.Name + "?", " Confirmation: Sure to close " + app.Name + "?" }, app.Dialogs);
            });
            // On Yes the program stores its own path under its key and no Owner value.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\ZalroVia\tSky"))
            {
                Assert.Equal(App.Dir + "/tsky-vga.exe", key.GetValue("Path"));
                Assert.Null(key.GetValue("Owner"));
            }
        }

        [Fact]
        public void AnErrorHoldsTheTimersAndNoEndsTheProgram()
        {
            App.Run(delegate(App app)
            {
                CEnhancedTimer banner = app.Get<CEnhancedTimer>("__main_timerbanner");
                CEnhancedTimer reminder = app.Get<CEnhancedTimer>("__main_timerreg");
                // Emptying the banner makes the next banner tick fail. The error dialog's callback
                // records whether both timers are held while it is open, and restores a banner so
                // that later ticks succeed.
                bool held = false;
                app.Answer(DialogResult.Yes, null, delegate
                {
                    held = !banner.Enabled && !reminder.Enabled;
                    app.SetVar("banner", "abc");
                });
                app.SetVar("banner", "");
                // The wait gives the banner timer time to tick.
                app.Wait(600);
                Assert.True(held);
                // Yes goes on: both timers run again, and the error was shown once.
                Assert.True(banner.Enabled);
                Assert.True(reminder.Enabled);
                Assert.Single(app.Dialogs);
                Assert.StartsWith("Basic4ppc: An error occurred on sub __main_timerbanner_tick.", app.Dialogs[0]);
                // No at the next error quits the program and disposes the main form.
                app.Answer(DialogResult.No);
                app.SetVar("banner", "");
                app.Sub("__main_timerbanner_tick");
                Assert.True(app.Program.quitFlag);
                Assert.True(app.Get<CEnhancedForm>("__main_frmmain").IsDisposed);
                // Once the program is quitting, ShowError returns true and shows no further
                // dialog.
                Assert.True(app.Program.ShowError(new Exception("later"), "__main_buttstart_click"));
                Assert.Equal(2, app.Dialogs.Count);
            });
        }
    }
}
