namespace Dbasic.Tests
{
    using System;
    using System.Windows.Forms;
    using Dbasic.EnhancedControls;
    using Xunit;

    public class ProgramTests
    {
        [Fact]
        public void StartShowsTheMainWindowOnThisMonthOffline()
        {
            App.Run(delegate(App app)
            {
                CEnhancedForm main = app.Get<CEnhancedForm>("__main_frmmain");
                Console.WriteLine(main.ClientSize + " " + main.Size + " " + main.Bounds + " " + main.Visible);
                app.Wait(3000);
            });
        }
    }
}
