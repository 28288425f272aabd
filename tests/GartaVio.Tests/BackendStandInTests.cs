using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.DL;
using BelneLin.Helpers;
using Newtonsoft.Json;
using Xunit;

namespace GartaVio.Tests
{
    // Sign-in and the first download, through 002's own GalbeliaService and ItemStore, against the
    // back-end stand-in (GALBELIA_SERVER points the app at it) and its seed accounts.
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
        public async Task Sign_in_and_LoadData_fill_the_store_with_the_employees_records()
        {
            ItemStore.Instance.ClearData();

            var signIn = await GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");
            Assert.Equal((true, false, ""), signIn);
            Assert.Equal((true, false), await GalbeliaService.Instance.GetInitData());
            Assert.Equal(4107, Settings.EmpID);

            await ItemStore.Instance.LoadData();

            var students = YMDatabase.GetItems<Student>().ToList();
            Assert.Equal(8, students.Count);
            Assert.Contains(students, x => x.StdID == "51001" && x.ServiceType == "SE" && x.Current);
            var sessions = YMDatabase.GetItems<StdSession>().ToList();
            Assert.Equal(62, sessions.Count);
            Assert.All(sessions, x => Assert.Equal("4107", x.EmpID));
            Assert.Contains(sessions, x => x.ServiceRendered == "N" && x.DOS < DateTime.Today);
            Assert.Equal(12, YMDatabase.GetItems<Schedule>().Count());
            Assert.Equal(3, YMDatabase.GetItems<CallLog>().Count());
            Assert.Equal(6, YMDatabase.GetItems<ContactStudent>().Count());
            Assert.Equal("Whitfield", ItemStore.Instance.EmpProFile.LastName);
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
