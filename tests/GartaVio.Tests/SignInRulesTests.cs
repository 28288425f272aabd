/*
 * Checks how GalbeliaService answers an unauthorized reply by calling it directly, with
 * GALBELIA_SERVER pointing it at the class's back end. GalbeliaService.Instance and Settings are
 * shared process-wide, so the class joins the AppData collection, whose classes xUnit does not run
 * in parallel with each other.
 */
using BelneLin.Data;
using BelneLin.Helpers;
using Xunit;

namespace GartaVio.Tests
{
    // The token rules the sign-in jobs rest on, through 002's GalbeliaService against the back-end stand-in.
    [Collection(AppData.Name)]
    public class SignInRulesTests : IClassFixture<ServerProcess>
    {
        public SignInRulesTests(ServerProcess server) => Environment.SetEnvironmentVariable("GALBELIA_SERVER", server.Url);

        [Fact]
        public async Task A_401_refreshes_the_token_once_and_a_failed_refresh_reports_the_expired_sign_in()
        {
            var expired = 0;
            Action onExpired = () => expired++;
            GalbeliaService.Instance.UnauthorizedResponse += onExpired;
            try
            {
                await GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");
                var refreshToken = Settings.RefreshToken;
                // An access token the back end does not know makes the next call get a 401, which
                // the service answers with a refresh; GetSites still returns data, and both tokens
                // are replaced.
                Settings.AccessToken = "stale";

                Assert.NotEmpty(await GalbeliaService.Instance.GetSites());
                Assert.NotEqual("stale", Settings.AccessToken);
                Assert.NotEqual(refreshToken, Settings.RefreshToken);
                Assert.Equal(0, expired);

                Settings.AccessToken = "stale";
                // With the refresh token unknown too, the refresh fails, so PostData gives null
                // and UnauthorizedResponse fires once.
                Settings.RefreshToken = "unknown";
                Assert.Null(await GalbeliaService.Instance.PostData<object>(GalbeliaService.SPEDServiceURL, "Sites", new { }));
                Assert.Equal(1, expired);
            }
            finally
            {
                // Unsubscribed in finally because the singleton outlives this test.
                GalbeliaService.Instance.UnauthorizedResponse -= onExpired;
            }
        }
    }
}
