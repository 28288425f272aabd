/*
 * Holds a schedule entry for an IEPSCounter: a date range, a day-of-week number and start and end
 * times, with no behavior.
 */
using System;

namespace BelneLin.BL.Models
{
    public class Schedule : Contracts.YMModelBase
    {
        public string IEPSCounter { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int DayOfWeek { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
