using System.IO;
using HydroView_IV.Classes;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly App app;
        public StartTests(App app) { this.app = app; }

        [Fact]
        public void FirstStartCreatesTheSettingsAndShowsTheOverview()
        {
            Assert.True(File.Exists(App.Database));
            Assert.Equal(App.SerialNumber, ClassGlobal.SerialNumber);
            Assert.Equal(App.SerialNumber, ClassDatabase.SerialNumber);
            Assert.True(app.OnUi(() => ClassGlobal.Overview.Visible && !ClassGlobal.Splash.lblMessage.Visible));
        }
    }
}
