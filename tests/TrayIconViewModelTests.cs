using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.Input;
using Xunit;

using MicaForEveryone.Core.Interfaces;
using MicaForEveryone.Core.Ui.ViewModels;

namespace MicaForEveryone.Tests
{
    public class TrayIconViewModelTests : IWindowService, IViewService, IDisposable
    {
        private readonly string _path = Path.GetTempFileName();
        private readonly Dictionary<int, int> _attributes = new();
        private readonly List<string> _calls = new();

        public int BuildNumber { get; set; } = 22621;
        public bool IsDarkMode => true;
        IEnumerable<IntPtr> IWindowService.GetWindows() => new[] { (IntPtr)1 };
        void IWindowService.SetWindowAttribute(IntPtr window, int attribute, int value) => _attributes[attribute] = value;
        void IViewService.ShowSettings() => _calls.Add("settings");
        void IViewService.ShowError(string message) => _calls.Add(message);
        void IViewService.OpenFile(string path) => _calls.Add(path);
        void IViewService.Exit() => _calls.Add("exit");
        public void Dispose() => File.Delete(_path);

        private Task ReloadAsync() =>
            ((IAsyncRelayCommand)new TrayIconViewModel(_path, this, this).ReloadConfigAsyncCommand).ExecuteAsync(null);

        [Theory]
        [InlineData("BackdropType", "Mica", 22621, 38, 2)]
        [InlineData("BackdropType", "Mica", 22000, 1029, 1)]
        [InlineData("TitlebarColorMode", "System", 22621, 20, 1)]
        [InlineData("CornerPreference", "RoundedSmall", 22621, 33, 3)]
        public async Task ChangeAppliesSavesAndReloads(string command, string name, int build, int attribute, int value)
        {
            BuildNumber = build;
            var model = new TrayIconViewModel(_path, this, this);
            var change = typeof(ITrayIconViewModel).GetProperty($"Change{command}AsyncCommand").GetValue(model);

            await ((IAsyncRelayCommand<string>)change).ExecuteAsync(name);
            Assert.Equal(value, _attributes[attribute]);

            _attributes.Clear();
            await ReloadAsync();
            Assert.Equal(value, _attributes[attribute]);
        }

        [Fact]
        public async Task ReloadOfUnknownNameShowsErrorAndAppliesNothing()
        {
            File.WriteAllText(_path, "{\"TitlebarColor\":\"Blue\"}");

            await ReloadAsync();

            Assert.Single(_calls);
            Assert.Empty(_attributes);
        }

        [Fact]
        public void MenuItemsReachTheViewService()
        {
            var model = new TrayIconViewModel(_path, this, this);

            model.OpenSettingsCommand.Execute(null);
            model.EditConfigCommand.Execute(null);
            model.ExitCommand.Execute(null);

            Assert.Equal(new[] { "settings", _path, "exit" }, _calls);
        }
    }
}
