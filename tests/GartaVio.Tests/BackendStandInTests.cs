using BelneLin.Data;
using BelneLin.Helpers;
using Newtonsoft.Json;
using Xunit;

namespace GartaVio.Tests
{
    // Sign-in with a verification code, through 002's own GalbeliaService, against the back-end stand-in
    // (GALBELIA_SERVER points the app at it) and its seed accounts.
    [Collection(AppData.Name)]
    public class BackendStandInTests : IClassFixture<ServerProcess>
    {
        readonly ServerProcess server;

        public BackendStandInTests(ServerProcess server)
        {
            this.server = server;
            Environment.SetEnvironmentVariable("GALBELIA_SERVER", server.Url);
        }

        [Fact]
        public async Task A_remembered_device_adds_its_trust_token_beside_the_stored_ones()
        {
            Settings.TwoFactorTrustToken = "{\"7\":\"a\"}";

            Assert.Equal((true, true, ""), await GalbeliaService.Instance.Authenticate("mosei", "Verify#2026"));
            Assert.Equal("marcus.osei@mail.example", (await GalbeliaService.Instance.GetMFAOptions()).email);
            Assert.True(await GalbeliaService.Instance.SendCode("email"));
            var code = server.WaitForLine(@"Verification code for mosei by email to \S+: (\d{6})").Groups[1].Value;
            Assert.Equal((true, false, ""), await GalbeliaService.Instance.Authenticate("mosei", "Verify#2026", code, true));

            var tokens = JsonConvert.DeserializeObject<Dictionary<string, string>>(Settings.TwoFactorTrustToken);
            Assert.Equal(new[] { "4122", "7" }, tokens.Keys.OrderBy(x => x));
            Assert.Equal("a", tokens["7"]);
            // The remembered device signs in again without a code.
            Assert.Equal((true, false, ""), await GalbeliaService.Instance.Authenticate("mosei", "Verify#2026"));
        }
    }
}
