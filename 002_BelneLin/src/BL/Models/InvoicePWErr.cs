namespace BelneLin.BL.Models
{
    public class InvoicePWErr
    {
        /// <summary>
        /// Values start at 58 and count up, so SpeechAuthorization is 59 and so on through
        /// IndirectServices at 72. RSCoordination jumps to 82 and QuarterlyDue is therefore 83; the
        /// invoice paperwork codes follow it, 84 to 93. The two makeup justification codes are also
        /// read under the names the justification screen asks for (92 and 93). Inserting a member in
        /// the middle shifts every later code.
        /// </summary>
        public enum ErrorIDCode { Schedule = 58, SpeechAuthorization, UnfilledMandate, SEITFrequency, CallLog, SEITCoordination, SignInSheet, ErrorSignInSheet, AnnualDue, SEITAnecdotals, OtherActivities,
            ConsecutiveSEITabsences, AbsenceNotMadeUp, EligibleAbsenceNotMadeUp,IndirectServices, RSCoordination=82, QuarterlyDue,
            ErrTotalMinutesRequiredOtherActivities, ErrTotalMinutesRequiredSeitAnecdotals, ErrMissingContinueChildCase, ErrMissingCoordination, ErrMissingTeamActivities, ErrDuplicateEntryHrs, ErrDuplicateEntryMin,
            ErrMissingSessionOrNote, ErrMissingMakeUpJustification, ErrMissingMakeUpJustificationExtraMiut, NonMakeupJustificationRequired = ErrMissingMakeUpJustification, SubOfferOrJustifyRequired = ErrMissingMakeUpJustificationExtraMiut}
        public string StdID { get; set; }
        public string ServiceType { get; set; }
        public string SName { get; set; }
        public string ProbType { get; set; }
        public string Description { get; set; }
        public string UnitsNeeded { get; set; }
        public string UnitsDone { get; set; }
        public string UnitsMissing { get; set; }
        public ErrorIDCode ErrorID { get; set; }
        public string SRecNum { get; set; }
    }
}
