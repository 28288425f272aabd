/*
 * Runs the shared InvoiceManager through three scenarios. Each scenario authenticates and then
 * processes last month, so every later call reads the same invoicing month. The constructor sets
 * GALBELIA_SERVER to the fixture's URL before any test body runs. The Student helper refetches the
 * list before each lookup, so it sees whatever finalizing, signing or justifying changed on the
 * back end. Because the manager is one process-wide instance, the tests share its loaded lists,
 * and the collection attribute keeps this class from running at the same time as the others in
 * that collection.
 */
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.Data;
using Xunit;

namespace GartaVio.Tests
{
    // The rules invoicing rests on, through InvoiceManager against the back-end stand-in (last month, with the
    // seed changes of InvoiceServer): processing a month, finalizing and signing for the student asked, and the
    // makeup justification that clears a paperwork error.
    [Collection(AppData.Name)]
    public class InvoiceRulesTests : IClassFixture<InvoiceServer>
    {
        /// <summary>
        /// Every call goes through this one instance, so the month and the lists one call sets are
        /// what the next call reads.
        /// </summary>
        static InvoiceManager IM => InvoiceManager.Instance;
        /// <summary>
        /// Today moved to the 1st of its month, then one month back; a run in January gives the
        /// first of December of the year before.
        /// </summary>
        static DateTime LastMonth => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);

        /// <summary>
        /// xUnit builds a new class instance for each test, so the variable is set again before
        /// each test's first back-end call.
        /// </summary>
        public InvoiceRulesTests(InvoiceServer server) => Environment.SetEnvironmentVariable("GALBELIA_SERVER", server.Url);

        /// <summary>
        /// Single throws when the name is missing or appears twice, so a seed that drops or
        /// duplicates a student fails at the lookup.
        /// </summary>
        static async Task<InvoiceStudent> Student(string name)
        {
            await IM.FetchStudents();
            return IM.InvoiceStudents.Single(x => x.SName == name);
        }

        [Fact]
        public async Task Processing_keeps_the_month_asked_and_sessions_load_by_service_type()
        {
            await GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");

            // The call without a month runs with InvoicingMonth already set to last month, and the
            // test only checks that it succeeds.
            Assert.True(await IM.ProcessStudents(LastMonth));
            Assert.Equal(LastMonth, IM.InvoicingMonth);
            Assert.True(await IM.ProcessStudents());

            var evans = await Student("Evans, Noah");
            // One tuple comparison checks all four fields; this RC student has 2 visits, 1 absence
            // and 2.0 hours done.
            Assert.Equal(("RC", 2, 1, 2.0), (evans.ServiceType, evans.Visits, evans.Absences, evans.HoursDone));
            Assert.Equal(new[] { "Alvarez, Sofia", "Brooks, Ethan", "Chen, Lily", "Diaz, Mateo", "Evans, Noah" }, IM.InvoiceStudents.Select(x => x.SName).OrderBy(x => x));

            // For this RC student the sessions are counted in IndirectSessionsManager, not
            // SessionsManager.
            await IM.FetchSessions(evans.ID, evans.ServiceType);
            Assert.Equal(3, IM.IndirectSessionsManager.Models.Count);
            // After two SE loads in a row, every session left belongs to the second student and to
            // last month, so each fetch replaces the list rather than adding to it.
            await IM.FetchSessions("51001", "SE");
            await IM.FetchSessions("51002", "SE");
            Assert.NotEmpty(IM.SessionsManager.Models);
            Assert.All(IM.SessionsManager.Models, s => Assert.Equal(("51002", LastMonth.Month), (s.StdID, s.DOS.Month)));
        }

        [Fact]
        public async Task Finalize_invoice_data_and_sign_go_for_the_student_asked()
        {
            await GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");
            await IM.ProcessStudents(LastMonth);
            await IM.FetchStudents();

            // The finalize message is empty exactly when the session and paperwork error counts
            // sum to zero.
            foreach (var student in IM.InvoiceStudents)
            {
                var error = await IM.FinalizeStudent(student.ID, student.ServiceType, student.SName);
                Assert.Equal(student.SessErrors + student.PWErrors == 0, string.IsNullOrEmpty(error));
            }
            await IM.FetchStudents();
            Assert.Equal(new[] { "Evans, Noah" }, IM.InvoiceStudents.Where(x => x.Finalized).Select(x => x.SName));

            // A student who is not finalized gets an invoice message, and signing then fails with
            // a non-empty message.
            await IM.GetInvoiceData(await Student("Alvarez, Sofia"));
            Assert.NotEmpty(IM.InvoiceMsg);
            var (signed, msg) = (await IM.SignInvoice("sig")).ToValueTuple();
            Assert.True(!signed && msg != "");

            // The finalized student gets an empty message, three sessions and no signature yet;
            // signing returns (true, "") and the next fetch shows the student as Invoiced.
            await IM.GetInvoiceData(await Student("Evans, Noah"));
            Assert.Equal("", IM.InvoiceMsg);
            Assert.Equal(3, IM.InvoiceSessions.Length);
            Assert.Null(IM.Invoice.Signature);
            Assert.Equal((true, ""), (await IM.SignInvoice("sig")).ToValueTuple());
            Assert.True((await Student("Evans, Noah")).Invoiced);
        }

        [Fact]
        public async Task A_missed_makeup_error_is_cleared_by_an_intent_to_make_it_up()
        {
            await GalbeliaService.Instance.Authenticate("dwhitfield", "Seit#2026");
            await IM.ProcessStudents(LastMonth);
            await IM.FetchPWErrors("51001", "SE");
            // SelectMany flattens the grouped PWErrs so that the row with record 79903 can be
            // picked out.
            var error = IM.PWErrs.SelectMany(x => x).Single(x => x.SRecNum == "79903");
            // The row's code is the one the justification screen shows its reasons for.
            Assert.Equal(InvoicePWErr.ErrorIDCode.NonMakeupJustificationRequired, error.ErrorID);
            Assert.Equal(3, (await IM.GetNonMakeupJustifcations()).Length);

            // Saving with an empty string and both flags true must clear the row on the next fetch
            // and list the student among those with not-servicing reasons.
            Assert.True(await IM.SaveNonMakeupJustification(error.SRecNum, "", true, true));
            await IM.FetchPWErrors("51001", "SE");
            Assert.DoesNotContain(IM.PWErrs.SelectMany(x => x), x => x.SRecNum == "79903");
            await IM.FetchStudentsWithNotNotServicingReasons();
            Assert.Contains("51001", IM.StudentsWithNotServingReasons);
        }
    }
}
