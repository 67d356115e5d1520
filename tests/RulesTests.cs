/*
 * These tests check rules the program's jobs rest on: how the comparison helpers treat an empty
 * string against "0", which movie a year and month selection points to, whether starting a show
 * raises a notice, which offline file spelling wins, and how the banner scrolls. Apart from the
 * comparison test, each test drives the app through the App helper by clicking buttons, setting
 * combo indices and reading program variables.
 */
namespace Dbasic.Tests
{
    using System.Runtime.Serialization;
    using Dbasic.EnhancedControls;
    using Xunit;

    /// <summary>
    /// The rules that the program's jobs rest on.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void CompareEqualTakesEmptyAsZeroInItsDirections()
        {
            // GetUninitializedObject skips every constructor, so the comparison methods run
            // without the program's startup.
            b4p program = (b4p)FormatterServices.GetUninitializedObject(typeof(b4p));
            Assert.True(program.CompareEqual("", "0") && program.CompareEqual("0", "") && program.CompareEqual("7", "7"));
            // "0" and "00" differ, so the comparison is on text, not numbers; an empty string
            // matches only "0".
            Assert.False(program.CompareEqual("", "7") || program.CompareEqual("0", "00"));
            Assert.True(program.LCompareEqual("", "0") && program.LCompareEqual("7", "7"));
            // LCompareEqual lets the empty string stand for zero only on its left side.
            Assert.False(program.LCompareEqual("0", ""));
            Assert.True(program.RCompareEqual("0", "") && program.RCompareEqual("7", "7"));
            // RCompareEqual is the mirror: the empty string counts as zero only on its right.
            Assert.False(program.RCompareEqual("", "0"));
        }

        [Fact]
        public void ShowNumberStartsWithJuly2005()
        {
            App.Run(delegate(App app)
            {
                app.Click("buttonoffline");
                app.Get<CEnhancedCombo>("__main_cmbyear").SelectedIndex = 0;
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 5;
                // Month index 5 and month index 6 give entries 0 and 1.
                Assert.Equal("http://hubblesite.org/explore_astronomy/tonights_sky/db/0/movie.swf", app.Var("swfmovie"));
                app.Click("buttstart");
                // Starting with the earlier month adds exactly one notice dialog.
                Assert.Equal(new string[] { " " + app.Name + ": The first available show is of July 2005" }, app.Dialogs);
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 6;
                Assert.Equal("http://hubblesite.org/explore_astronomy/tonights_sky/db/1/movie.swf", app.Var("swfmovie"));
                app.Click("buttstart");
                // The second start adds no dialog, since the list still holds one entry.
                Assert.Single(app.Dialogs);
                Assert.Equal("file://" + App.Dir + "/index.htm", app.Get<MSRC.Html.dzHtmlView>("__main_hc").Text);
            });
        }

        [Fact]
        public void OfflineNameIsTheFirstSpellingThatExists()
        {
            // The paths after the delegate are the files present for this run.
            App.Run(delegate(App app)
            {
                app.Get<CEnhancedCombo>("__main_cmbyear").SelectedIndex = 2;
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 2;
                // Both spellings of the first month exist, and the shorter one is the one picked.
                Assert.Equal("shows/tonightsky_march07.swf", app.Var("swfmovie"));
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 3;
                Assert.Equal("shows/tonights_sky_april2007.swf", app.Var("swfmovie"));
                app.Get<CEnhancedCombo>("__main_cmbmonth").SelectedIndex = 4;
                // Only the underscore spelling exists here, so it is found after the other
                // spellings fail.
                Assert.Equal("shows/tonights_sky_may_2007.swf", app.Var("swfmovie"));
            }, "shows/tonightsky_march07.swf", "shows/tonights_sky_march2007.swf", "shows/tonights_sky_april2007.swf", "shows/tonights_sky_april_2007.swf", "shows/tonights_sky_may_2007.swf");
        }

        [Fact]
        public void BannerMovesItsFirstCharacterToTheEnd()
        {
            App.Run(delegate(App app)
            {
                app.SetVar("banner", "abc");
                app.Sub("__main_timerbanner_tick");
                // One tick turns "abc" into "bca".
                Assert.Equal("bca", app.Var("banner"));
                Assert.Equal("bca", app.Get<CEnhancedLabel>("__main_labban").Text);
            });
        }
    }
}
