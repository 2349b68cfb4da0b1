/*
 * Tests that the three options pages (job options, new-job defaults and external data provider)
 * load their values from the application settings and the user-settings file, and write them back.
 * Each test resolves a presenter from a container started by TestHost, edits its properties and
 * calls Save. It then checks the stored settings directly or resolves the presenter again and
 * reads them back. The constructor registers the fake views the presenters need and points the
 * user-settings file at a fresh temporary path.
 */
using System.IO;
using FendeVel.Unity.Common.Views.Options;
using FendeVel.Unity.DotNetCurVer;
using FendeVel.Unity.Jobs.Properties;
using FendeVel.Unity.Jobs.Views.JobOptions;
using FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions;
using FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions;
using Microsoft.Practices.Unity;
using Xunit;

namespace Unity.Jobs.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Each test object gets its own container, and xUnit builds a new test object for every
        /// test, so registrations do not leak between tests.
        /// </summary>
        private readonly IUnityContainer container = TestHost.Start();

        public OptionsTests()
        {
            // A separate FakeView is registered for each view interface, so each presenter can
            // resolve with a view that does nothing.
            container.RegisterInstance<IJobOptionsView>(new FakeView())
                .RegisterInstance<INewJobOptionsView>(new FakeView())
                .RegisterInstance<IExternalDataProviderOptionsView>(new FakeView());
            // A random temporary file gives each test an empty user-settings store, so
            // AutoPassThru values written by one test cannot be read by another.
            DFCurVer.SettingsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        [Fact]
        public void JobOptionsLoadEditAndSaveAllFourValues()
        {
            Settings.Default.NodeNotes = true;
            // The test expects the stored value "3" to be read as MappingTypes.NONE, which the
            // assertion two lines down checks.
            DFCurVer.WriteUserSetting("ARCHITECT", "AutoPassThru", "3");
            var page = (JobOptionsPresenter)container.Resolve<IJobOptionsPresenter>();
            Assert.True(page.NodeNotes);
            Assert.Equal(MappingTypes.NONE, page.MappingType);

            var changes = 0;
            page.PropertyChanged += (s, e) => changes++;
            // Assigning the current value back must not raise PropertyChanged, so the counter has
            // to stay at zero.
            page.RunStatusFolder = page.RunStatusFolder;
            Assert.Equal(0, changes);
            page.NodeNotes = false;
            page.MappingType = MappingTypes.ALL;
            page.RunStatusFolder = "/srv/status";
            page.Save();

            Assert.False(Settings.Default.NodeNotes);
            // After MappingType is set to ALL, Save is expected to write "2" under this key.
            Assert.Equal("2", DFCurVer.ReadUserSettings("ARCHITECT", "AutoPassThru"));
            Assert.Equal("/srv/status", FendeVel.Unity.Common.Properties.Settings.Default.RunStatusFolder);
            // Resolving the presenter again shows that the saved mapping type is loaded back from
            // storage.
            Assert.Equal(MappingTypes.ALL, ((JobOptionsPresenter)container.Resolve<IJobOptionsPresenter>()).MappingType);
        }

        [Fact]
        public void NewJobDefaultsReachTheSettingsOnlyOnSave()
        {
            Settings.Default.NoteColor = NoteColors.YELLOW;
            var page = (NewJobOptionsPresenter)container.Resolve<INewJobOptionsPresenter>();
            page.NoteColor = NoteColors.BLUE;
            page.LayoutDirection = LayoutDirections.TOP_TO_BOTTOM;
            // Edits stay on the presenter until Save is called, so the stored colour is still
            // YELLOW here.
            Assert.Equal(NoteColors.YELLOW, Settings.Default.NoteColor);

            page.Save();
            Assert.Equal(NoteColors.BLUE, Settings.Default.NoteColor);
            // The layout direction is checked through a newly resolved presenter, because the test
            // reads it back rather than reading the setting directly.
            Assert.Equal(LayoutDirections.TOP_TO_BOTTOM, ((NewJobOptionsPresenter)container.Resolve<INewJobOptionsPresenter>()).LayoutDirection);
        }

        [Fact]
        public void ExternalDataProviderOptionsSaveAndReadBack()
        {
            var page = (ExternalDataProviderOptionsPresenter)container.Resolve<IExternalDataProviderOptionsPresenter>();
            page.RowsData = 250;
            page.ProviderType = ProviderTypes.FROM_FILE;
            page.FromFileText = "/data/rows.txt";
            page.Save();

            // All three values must survive a Save followed by a new Resolve.
            var again = (ExternalDataProviderOptionsPresenter)container.Resolve<IExternalDataProviderOptionsPresenter>();
            Assert.Equal(250, again.RowsData);
            Assert.Equal(ProviderTypes.FROM_FILE, again.ProviderType);
            Assert.Equal("/data/rows.txt", again.FromFileText);
        }
    }
}
