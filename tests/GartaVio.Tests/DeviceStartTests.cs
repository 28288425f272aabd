/*
 * Starts a device with a fresh data folder against the default back end, taps sign-in with both
 * fields empty, and presses back. screens[0] is the start and screens[2] shows that back left the
 * same activity stack.
 */
using Xunit;

namespace GartaVio.Tests
{
    // The start: the device console opens MainActivity with the sign-in screen on top.
    public class DeviceStartTests : IClassFixture<ServerProcess>
    {
        readonly ServerProcess server;

        public DeviceStartTests(ServerProcess server) => this.server = server;

        [Fact]
        public void The_device_starts_on_sign_in_which_refuses_empty_fields_and_ignores_back()
        {
            var screens = new DeviceProcess().Run(server.Url, "tap loginBtn", "back");

            Assert.Contains("activities: MainActivity > LoginActivity", screens[0]);
            foreach (var view in new[] { "et_username EditText", "et_password EditText", "loginBtn Button" })
                Assert.Contains(view, screens[0]);
            Assert.Contains("toast: Username and password cannot be empty.", screens[1]);
            Assert.Contains("activities: MainActivity > LoginActivity", screens[2]);
            Assert.Contains("loginBtn Button", screens[2]);
        }
    }
}
