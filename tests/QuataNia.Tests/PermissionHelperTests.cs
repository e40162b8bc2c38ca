using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Permissions.Abstractions;
using QuataNia.Common;
using Xunit;
using Essentials = Xamarin.Essentials;

namespace QuataNia.Tests
{
    public class PermissionHelperTests
    {
        [Fact]
        public async Task AMissingPermissionIsAskedForAndADenialIsReported()
        {
            var dialogs = new Alerts();
            var helper = new PermissionHelper(dialogs);
            Essentials.Permissions.DialogAnswer = Essentials.PermissionStatus.Denied;

            Assert.False(await PermissionHelper.IsPermissionGrantedAsync(Permission.Camera));
            Assert.False(await helper.IsPermissionGranted(Permission.Camera));
            Assert.Equal(new[] { "Permissions Denied" }, dialogs.Shown);

            Essentials.Permissions.DialogAnswer = Essentials.PermissionStatus.Granted;
            Assert.True(await helper.IsPermissionGranted(Permission.Camera));
            Assert.True(await PermissionHelper.IsPermissionGrantedAsync(Permission.Camera));
            Assert.Single(dialogs.Shown);
        }

        private class Alerts : IUserDialogs
        {
            public List<string> Shown { get; } = new List<string>();

            public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
            {
                Shown.Add(message);
                return Task.CompletedTask;
            }

            public IDisposable Alert(string message, string title = null, string okText = null) => throw new NotSupportedException();

            public IDisposable ActionSheet(ActionSheetConfig config) => throw new NotSupportedException();

            public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null,
                CancellationToken? cancelToken = null) => throw new NotSupportedException();
        }
    }
}
