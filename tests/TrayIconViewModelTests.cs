/*
 * Tests the tray view model with the test class itself acting as both services. It reports one
 * window, dark mode and a settable build number, and records each attribute write as "id=value"
 * and each error message in one list. xUnit creates a new instance per test, so each test gets its
 * own temp config file, which is deleted on dispose.
 */
using CommunityToolkit.Mvvm.Input;
using Xunit;
using MicaForEveryone.Core.Interfaces;
using MicaForEveryone.Core.Ui.ViewModels;

namespace MicaForEveryone.Tests
{
    public class TrayIconViewModelTests : IWindowService, IViewService, IDisposable
    {
        /// <summary>
        /// GetTempFileName already creates an empty file, so the missing-file branch of reload is
        /// not taken here.
        /// </summary>
        private readonly string _path = Path.GetTempFileName();
        private readonly List<string> _calls = [];

        public int BuildNumber { get; set; } = 22621;
        public bool IsDarkMode => true;
        public IEnumerable<IntPtr> GetWindows() => [1];
        void IWindowService.SetWindowAttribute(IntPtr window, int attribute, int value) => _calls.Add($"{attribute}={value}");
        void IViewService.ShowSettings() { }
        void IViewService.ShowError(string message) => _calls.Add(message);
        void IViewService.OpenFile(string path) { }
        void IViewService.Exit() { }
        public void Dispose() => File.Delete(_path);

        private TrayIconViewModel NewModel() => new(_path, this, this);
        /// <summary>
        /// Each reload uses a fresh model, so the applied values can only come from the saved file,
        /// not from in-memory state.
        /// </summary>
        private Task ReloadAsync() => ((IAsyncRelayCommand)NewModel().ReloadConfigAsyncCommand).ExecuteAsync(null);

        [Theory]
        [InlineData("BackdropType", "Mica", 22621, "38=2")]
        [InlineData("BackdropType", "Mica", 22000, "1029=1")]
        [InlineData("TitlebarColorMode", "System", 22621, "20=1")]
        [InlineData("CornerPreference", "RoundedSmall", 22621, "33=3")]
        public async Task ChangeAppliesSavesAndReloads(string command, string name, int build, string attribute)
        {
            BuildNumber = build;
            // Finds the command by name through the interface, so the command argument must
            // complete a real property name.
            var change = typeof(ITrayIconViewModel).GetProperty($"Change{command}AsyncCommand").GetValue(NewModel());
            await ((IAsyncRelayCommand<string>)change).ExecuteAsync(name);
            Assert.Contains(attribute, _calls);
            _calls.Clear();
            await ReloadAsync();
            Assert.Contains(attribute, _calls);
        }

        [Fact]
        public async Task ReloadOfUnknownNameShowsErrorAndAppliesNothing()
        {
            // "Red" is not a TitlebarColorMode member, so deserialization throws. The single
            // recorded call must be the error message mentioning the property, which shows no
            // attribute was written.
            File.WriteAllText(_path, "{\"TitlebarColor\":\"Red\"}");
            await ReloadAsync();
            Assert.Contains("TitlebarColor", Assert.Single(_calls));
        }
    }
}
