/*
 * Each test arranges an in-memory gateway and checks how a MainViewModel built on it follows that
 * gateway. SetProfiles replaces the gateway's profile list, and that setter raises
 * ProfilesChanged. Setting SelectedProfileId raises the same event. The view factories passed to
 * the model return null unless a test needs views.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Fentetia.Interop;
using Fentetia.Pcee.Selector;
using Xunit;

namespace Fentetia.Pcee.Tests
{
    public class MainViewModelTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts with a fresh gateway.
        /// </summary>
        private readonly FentetiaGateway gateway = new FentetiaGateway();

        [Fact]
        public void CustomProfilesFollowTheServiceWhenAnEditorIsInstalled()
        {
            this.gateway.FentetiaProfileEditorCommand = "editor";
            // The profiles are set before the model is built, so its constructor already sees ids
            // 3 and 4.
            this.SetProfiles(new ProfileInfo { Id = 3, Name = "Mine" }, new ProfileInfo { Id = 4, Name = "Other" });
            var model = this.CreateModel();

            // After this change id 4 is gone, id 3 is renamed and id 5 is new. The model is
            // expected to show exactly 3 and 5.
            this.SetProfiles(new ProfileInfo { Id = 3, Name = "Renamed" }, new ProfileInfo { Id = 5, Name = "New" });

            Assert.Equal(new[] { "Movie", "Music", "Game" }, model.Profiles.BuiltInProfiles.Select(p => p.Name));
            Assert.Equal(new[] { "3 Renamed", "5 New" }, model.Profiles.CustomProfiles.Select(p => p.Id + " " + p.Name));
        }

        [Fact]
        public void CustomProfilesStayOutWithoutAnEditor()
        {
            // FentetiaProfileEditorCommand is left null here, which the gateway's contract treats
            // as no editor installed.
            var model = this.CreateModel();

            this.SetProfiles(new ProfileInfo { Id = 3, Name = "Mine" });

            Assert.Empty(model.Profiles.CustomProfiles);
            Assert.Equal(3, model.Profiles.BuiltInProfiles.Count);
        }

        [Fact]
        public void SelectingAProfileTellsTheServiceAndMarksOnlyIt()
        {
            this.gateway.FentetiaProfileEditorCommand = "editor";
            this.SetProfiles(new ProfileInfo { Id = 3, Name = "Mine" });
            var model = this.CreateModel();
            // The gateway's selected id starts at the int default of 0, so only the first built-in
            // profile is marked at first.
            Assert.Equal(new[] { 0 }, model.Profiles.Where(p => p.IsSelected).Select(p => p.Id));

            model.SelectProfile(3);
            Assert.Equal(3, this.gateway.SelectedProfileId);
            Assert.Equal(new[] { 3 }, model.Profiles.Where(p => p.IsSelected).Select(p => p.Id));

            // A selection made on the gateway's side raises ProfilesChanged, and the marks are
            // expected to follow it.
            this.gateway.SelectedProfileId = 1;
            Assert.Equal(new[] { 1 }, model.Profiles.Where(p => p.IsSelected).Select(p => p.Id));
        }

        [Fact]
        public void OpenSelectorReusesTheOpenViewAndMakesANewOneAfterItCloses()
        {
            var views = new System.Collections.Generic.List<FakeSelectorView>();
            // The first factory records every view it makes, so the test can count how many views
            // were created.
            var model = new MainViewModel(m => { var v = new FakeSelectorView(); views.Add(v); return v; }, m => null, this.gateway);

            model.OpenSelector();
            model.OpenSelector();
            Assert.Single(views);
            Assert.Equal(2, views[0].ShowCount);

            // Raising Closed is expected to make the model drop the view, so the next open creates
            // a second one.
            views[0].Close();
            model.OpenSelector();
            Assert.Equal(2, views.Count);
            Assert.Equal(1, views[1].ShowCount);
        }

        [Fact]
        public void OpenEditorRunsTheEditorCommand()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pcee4_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, "editor.sh");
            string mark = Path.Combine(folder, "ran");
            // The script only creates the mark file. It needs /bin/sh and chmod, so this test runs
            // only on a Unix-like system.
            File.WriteAllText(script, "#!/bin/sh\ntouch '" + mark + "'\n");
            Process.Start("chmod", "+x '" + script + "'").WaitForExit();
            this.gateway.FentetiaProfileEditorCommand = script;

            this.CreateModel().OpenEditor();

            // The editor runs as a separate process, so the test polls for the mark for up to 100
            // × 100 ms, which is 10 seconds.
            for (int i = 0; i < 100 && !File.Exists(mark); i++)
            {
                Thread.Sleep(100);
            }

            Assert.True(File.Exists(mark));
            Directory.Delete(folder, true);
        }

        private MainViewModel CreateModel()
        {
            return new MainViewModel(m => null, m => null, this.gateway);
        }

        private void SetProfiles(params ProfileInfo[] customProfiles)
        {
            // Ids up to 2 are the built-in profiles. They are kept, and every other entry is
            // replaced by the given ones.
            this.gateway.Profiles = this.gateway.Profiles.Where(p => p.Id <= 2).Concat(customProfiles).ToList();
        }

        private class FakeSelectorView : ISelectorView
        {
            public event EventHandler Closed;

            public int ShowCount { get; private set; }

            public void Show()
            {
                this.ShowCount++;
            }

            public void Close()
            {
                this.Closed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
