using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Xunit;

namespace GartaVio.Tests
{
    // SyncManager's rules through 002's own managers, against the back-end stand-in: what counts as data
    // to sync, and what the Sync reply changes locally and on the back end.
    [Collection(AppData.Name)]
    public class SyncRulesTests : IClassFixture<ServerProcess>
    {
        public SyncRulesTests(ServerProcess server) => Environment.SetEnvironmentVariable("GALBELIA_SERVER", server.Url);

        [Fact]
        public async Task Offline_records_wait_for_sync_which_numbers_them_and_replays_deletes()
        {
            ItemStore.Instance.ClearData();
            await GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");
            await GalbeliaService.Instance.GetInitData();
            await ItemStore.Instance.LoadData();
            var sessions = ItemStore.Instance.SessionsManager;
            Assert.False(SyncManager.Instance.DataToSync());

            Settings.OfflineMode = true;
            var student = ItemStore.Instance.GetStudents().First(x => x.ServiceType == "SE");
            var absence = new StdSession
            {
                StdID = student.StdID, ServiceType = student.ServiceType, EmpID = student.EmpID, StudentName = student.SName,
                SiteID = student.SiteID, ServiceRendered = "N", WhoWasAbsent = "Student", AbsenceReason = "Sick",
                MissedTime = student.ServiceMinutes.ToString(), DOS = DateTime.Today.AddDays(-1),
                strDOS = DateTime.Today.AddDays(-1).ToShortDateString(),
            };
            Assert.Equal("Success", (await sessions.SaveSession(absence)).Item1);
            var deleted = sessions.GetSessions().First(x => x.RecNum > 0);
            var deletedRecNum = deleted.RecNum;
            Assert.Equal("Success", (await sessions.DeleteSession(deleted)).Item1);
            Assert.False(absence.Synced);
            Assert.True(SyncManager.Instance.DataToSync());
            var onServer = (await GalbeliaService.Instance.GetSessions()).Select(x => x.RecNum).ToList();
            Assert.Contains(deletedRecNum, onServer);

            Settings.OfflineMode = false;
            var lastSync = Settings.LastSync;
            Assert.Equal("Success", await SyncManager.Instance.StartSyncing(new Progress<float>()));

            Assert.True(absence.Synced && absence.RecNum > 0);
            Assert.DoesNotContain(sessions.Models, x => x.RecNum == deletedRecNum);
            onServer = (await GalbeliaService.Instance.GetSessions()).Select(x => x.RecNum).ToList();
            Assert.Contains(absence.RecNum, onServer);
            Assert.DoesNotContain(deletedRecNum, onServer);
            Assert.True(Settings.LastSync > lastSync);
            Assert.False(SyncManager.Instance.DataToSync());
        }
    }
}
