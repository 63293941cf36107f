using Android;
using Xunit;

namespace SalCalcEG.Tests
{
    /// <summary>
    /// Run with no network: unshare -n sh -c 'ip link set lo up &amp;&amp; dotnet test ...'.
    /// </summary>
    [Trait("Category", "Offline")]
    public class OfflineTests : PhoneTest
    {
        [Fact]
        public void OfflineDialogCannotBeDismissedRetriesAndCancelClosesTheApp()
        {
            var dialog = Device.Dialog;
            Assert.Equal(Say(Resource.String.checkInternetTile), dialog.Title);
            Assert.False(dialog.Cancelable);

            Device.Back();
            Assert.Same(dialog, Device.Dialog);

            Device.Press(Say(Resource.String.checkInternetRetry));
            Assert.NotNull(Device.Dialog);
            Assert.NotSame(dialog, Device.Dialog);

            Device.Press(Say(Resource.String.checkInternetCancel));
            Assert.Null(Device.Dialog);
            Assert.Empty(Device.Stack);
        }
    }
}
