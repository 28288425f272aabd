/*
 * Shows a scrollable week calendar of scheduled student sessions and opens a session-entry screen
 * when one is tapped. NewInstance supplies the schedules and mandates, and OnCreateView calls
 * LoadData. LoadData expands each schedule into one calendar event per matching day within 15 days
 * of today, and records each event id against its schedule ID in eventToSched. A tap builds a
 * draft StdSession from that schedule and its mandate, then pushes an absence or service-rendered
 * detail fragment depending on the selected tab. OnResume later grays the tapped event if a
 * matching session now exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Taltetix.Weekview;
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;
using BelneLin.BL.Contracts;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
	public class ScheduleFragment : Fragment, WeekView.IEventClickListener, WeekView.IEventLongPressListener, MonthLoader.IMonthChangeListener
	{
		/// <summary>
		/// Holds every generated event across the whole 30-day window; OnMonthChange hands out
		/// per-month slices of it.
		/// </summary>
		List<WeekViewEvent> _events = new List<WeekViewEvent>();
		TabLayout _tabLayout;
		bool ReadOnly { get; set; }
		bool DisplayEmpInfo { get; set; }
		Schedule[] Schedules { get; set; }
		Student[] Mandates { get; set; }

		/// <summary>
		/// True means tab 0 (absence) is selected. It starts false, so the service-rendered tab 1
		/// is selected on first display.
		/// </summary>
		bool absenceMode;
		/// <summary>
		/// Maps calendar event ids, numbered from 1 in LoadData, to Schedule.ID so a tapped event
		/// can be resolved back to its schedule.
		/// </summary>
		private Dictionary<long, int> eventToSched = new Dictionary<long, int>();
		/// <summary>
		/// For these service types a student may have several sessions on one day, so completion is
		/// tracked per start time rather than per day.
		/// </summary>
		private string[] multipleSessionsPerDayAllowed = new string[] { "SE", "SA", "HS", "RC", "RCA", "ORT" };
		Android.Graphics.Color[] colors = new Android.Graphics.Color[]{
			Android.Graphics.Color.CadetBlue,
			Android.Graphics.Color.BurlyWood,
			Android.Graphics.Color.Coral,
			Android.Graphics.Color.DarkGoldenrod,
			Android.Graphics.Color.DarkSeaGreen,
			Android.Graphics.Color.MediumPurple,
			Android.Graphics.Color.OliveDrab,
			Android.Graphics.Color.SteelBlue,
			Android.Graphics.Color.Tomato,
			Android.Graphics.Color.Turquoise,
			Android.Graphics.Color.YellowGreen,
			Android.Graphics.Color.SandyBrown,
			Android.Graphics.Color.Peru,
			Android.Graphics.Color.Plum
		};
		/// <summary>
		/// Remembers the color given to each student or employee id so all of that id's events
		/// share one color.
		/// </summary>
		private Dictionary<string, Android.Graphics.Color> studToColors = new Dictionary<string, Android.Graphics.Color>();
		private WeekView _weekview;
		private WeekViewEvent _eventSelected;
		private StdSession _tmpSession;
		private int colorIndex;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			var view = inflater.Inflate(Resource.Layout.ScheduleFragmentView, container, false);
			_weekview = view.FindViewById<WeekView>(Resource.Id.wvSchedule);
			_weekview.GoToHour(7);
			var absenceLayout = view.FindViewById<LinearLayout>(Resource.Id.absenceLayout);
			_tabLayout = view.FindViewById<TabLayout>(Resource.Id.absenceTabLayout);
			// Restores the tab matching absenceMode each time the view is recreated, for example
			// after returning from a pushed detail fragment.
			_tabLayout.GetTabAt(absenceMode ? 0 : 1).Select();
			_tabLayout.TabSelected += (sender, e) =>
			{
				absenceMode = _tabLayout.SelectedTabPosition == 0;
			};
			// Read-only mode hides the absence/rendered tabs; taps are also ignored in
			// _weekview_EventClick.
			if (ReadOnly)
				absenceLayout.Visibility = ViewStates.Gone;
			LoadData();
			_weekview.MonthChangeListener = this;
			_weekview.EventClick += _weekview_EventClick;
			return view;
		}
		public override void OnResume()
		{
			base.OnResume();
			if (!ReadOnly)
			{
				_tabLayout.GetTabAt(absenceMode ? 0 : 1).Select();
				if (eventToSched.Keys.Count > 0 && _events.Count > 0)
				{
					if (_eventSelected != null)
					{

						if (ItemStore.Instance.SessionsManager.GetSessions()
						.Any(x => x.StdID == _tmpSession.StdID && x.DOS == _tmpSession.DOS &&
							 (!x.ServiceType.IsIn(multipleSessionsPerDayAllowed) ||
							  (x.StartTime.Hour == _tmpSession.StartTime.Hour && _tmpSession.StartTime.Minute == x.StartTime.Minute)) &&
							 x.ErrorCodes != "del"))
						{
							// ToArray forces the lazy Select to run, which is what actually
							// recolors the matching event in place.
							_events.Where(x => x.Id == _eventSelected.Id).Select(x => { x.Color = (int)Android.Graphics.Color.Gray; return x; }).ToArray();
						}
					}
				}
				if (_tmpSession != null)
				{
					var cal = Java.Util.Calendar.Instance;
					// Java Calendar months are zero-based, hence Month - 1. The calendar scrolls
					// back to the tapped session's date.
					cal.Set(_tmpSession.DOS.Year, _tmpSession.DOS.Month - 1, _tmpSession.DOS.Day, _tmpSession.DOS.Hour, 0, 0);
					_weekview.GoToDate(cal);
				}
			}
		}

		private void _weekview_EventClick(object sender, WeekView.EventClickEventArgs e)
		{
			if (ReadOnly)
				return;
			// Indexing eventToSched throws if the event id was not created by LoadData.
			var sched = ItemStore.Instance.Schedules.Where(x => x.ID == eventToSched[e.P0.Id]).FirstOrDefault();
			var mandate = ItemStore.Instance.GetStudents().Where(x => x.IEPSCounter == sched.IEPSCounter).FirstOrDefault();
			// Converts the Java calendar date to a DateTime, adding 1 because Java months are
			// zero-based.
			var dos = new DateTime(e.P0.StartTime.Get(Java.Util.CalendarField.Year), e.P0.StartTime.Get(Java.Util.CalendarField.Month) + 1, e.P0.StartTime.Get(Java.Util.CalendarField.DayOfMonth));
			if (dos > DateTime.Today)
				Toast.MakeText(Activity, "Sessions cannot be entered for the future", ToastLength.Short).Show();
			else
			{
				// Group size is the number of schedules that share this weekday and start time and
				// are active on the date. For example, three students at Tue 9:30 give "3".
				var grpSize = ItemStore.Instance.Schedules.Count(x => x.DayOfWeek == sched.DayOfWeek && x.StartTime.Hour == sched.StartTime.Hour && x.StartTime.Minute == sched.StartTime.Minute && dos >= x.StartDate && dos <= x.EndDate);
				var session = new StdSession
				{
					RecNum = -1,
					EmpID = Settings.EmpID.ToString(),
					GroupSize = grpSize > 1 ? grpSize.ToString() : "1",
					TherapistName = Settings.UserName,
					StdID = mandate.StdID,
					StudentName = mandate.SName,
					ServiceType = mandate.ServiceType,
					DOS = dos,
					StartTime = sched.StartTime,
					EndTime = sched.EndTime,
					SiteID = mandate.SiteID,
					StudStatus = mandate.StudStatus,
					ServiceRendered = "Y",
					ServMinutues = mandate.ServiceMinutes
				};
				// Absence entry: the session is marked not rendered and the full mandated minutes
				// are recorded as missed.
				if (_tabLayout.SelectedTabPosition == 0)
				{
					session.ServiceRendered = "N";
					session.MissedTime = mandate.ServiceMinutes.ToString();
				}
				// Kept so OnResume can gray this event and jump back to its date once the detail
				// screen closes.
				_eventSelected = e.P0;
				_tmpSession = session;
				if (_tabLayout.SelectedTabPosition == 0)//abscence
				{
					var abDetailFragment = SessionAbsentDetailFragment.GetSessionAbsentDetailFragment(session, mandate);
					((MainActivity)Activity).PushFragment(abDetailFragment);
				}
				else//service rendered
				{
					var srDetailFragment = ServicedSessionDetailFragment.ServicedSessionDetailFragmentInstance(session, mandate);
					((MainActivity)Activity).PushFragment(srDetailFragment, true, ServicedSessionDetailFragment.ServicedSessionFragmentTag);
				}

			}

		}

		void LoadData()
		{
			// Events persist across view recreation, so they are built only once per fragment
			// instance.
			if (eventToSched.Keys.Count > 0 && _events.Count > 0)
				return;
			var today = DateTime.Today;

			// The window runs from 15 days back up to, but not including, 15 days ahead, because
			// the loop below uses a strict less-than.
			var startDate = today.AddDays(-15);
			var endDate = today.AddDays(15);
			var schedules = Schedules.Where(x => x.StartDate <= endDate && x.EndDate >= startDate).ToArray();
			// Only sessions marked rendered ("Y") are considered. In read-only mode none are
			// loaded, so no event is grayed.
			var existingSessions = ReadOnly ? new BelneLin.BL.Models.StdSession[] { } : ItemStore.Instance.SessionsManager.GetSessions().Where(x => x.DOS >= startDate && x.ServiceRendered == YesNoNeedDoc.Y.ToString()).ToArray();
			HashSet<string> sessionKeys = null;
			// Keys are StdID plus the short date, with the start hour and minute appended for
			// multi-session service types. For example, student 123 at 9:05 gives "123" + date +
			// "9" + "5". The event color below builds the same key to test for completion.
			if (existingSessions.Any())
				sessionKeys = new HashSet<string>(ItemStore.Instance.SessionsManager.GetSessions()
					.Where(x => x.DOS >= startDate && x.ServiceRendered == YesNoNeedDoc.Y.ToString())
					.Select(x => !MyExtensions.IsIn(x.ServiceType, multipleSessionsPerDayAllowed) ? $"{x.StdID}{x.DOS.ToShortDateString()}" :
						$"{x.StdID}{ x.DOS.ToShortDateString() }{ x.StartTime.Hour }{ x.StartTime.Minute}"));
			else
				sessionKeys = new HashSet<string>();
			// Schedules with no mandate sharing their IEPSCounter produce no events.
			var monthbasedSchedual = schedules.Join(Mandates, sched => sched.IEPSCounter, stud => stud.IEPSCounter, (sched, stud) => new
			{
				sched.ID,
				stud.StdID,
				stud.SName,
				stud.EmpID,
				stud.EName,
				stud.ServiceType,
				stud.SiteName,
				stud.IEPSCounter,
				sched.StartDate,
				sched.EndDate,
				sched.StartTime,
				sched.EndTime,
				sched.DayOfWeek
			}).ToArray();
			var tmpDay = startDate;
			int id = 1;
			var calendar = Java.Util.Calendar.Instance;
			while (tmpDay < endDate)
			{
				// DayOfWeek is 0 for Sunday, so adding 1 matches the schedules' numbering, where
				// Monday is 2.
				foreach (var item in monthbasedSchedual.Where(x => x.DayOfWeek == (int)tmpDay.DayOfWeek + 1 && x.StartDate <= tmpDay && x.EndDate >= tmpDay))
				{

					eventToSched.Add(id, item.ID);
					// Cloning gives each event its own calendar instance, so later Set calls do
					// not change earlier events.
					var start = (Java.Util.Calendar)calendar.Clone();
					start.Set(Java.Util.CalendarField.HourOfDay, item.StartTime.Hour);
					start.Set(Java.Util.CalendarField.Minute, item.StartTime.Minute);
					start.Set(Java.Util.CalendarField.Year, tmpDay.Year);
					start.Set(Java.Util.CalendarField.Month, tmpDay.Month - 1);
					start.Set(Java.Util.CalendarField.DayOfMonth, tmpDay.Day);
					var end = (Java.Util.Calendar)calendar.Clone();
					end.Set(Java.Util.CalendarField.HourOfDay, item.EndTime.Hour);
					end.Set(Java.Util.CalendarField.Minute, item.EndTime.Minute);
					end.Set(Java.Util.CalendarField.Year, tmpDay.Year);
					end.Set(Java.Util.CalendarField.Month, tmpDay.Month - 1);
					end.Set(Java.Util.CalendarField.DayOfMonth, tmpDay.Day);
					// DisplayEmpInfo shows the employee instead of the student, and colors are
					// then keyed by employee id.
					var studID = DisplayEmpInfo ? item.EmpID : item.StdID;
					var studName = DisplayEmpInfo ? item.EName : item.SName;
					_events.Add(new WeekViewEvent()
					{
						Id = id,
						Name = $"{studName} {item.StartTime.ToShortTimeString()}",
						Location = item.SiteName,
						AllDay = false,
						StartTime = start,
						EndTime = end,
						Color = sessionKeys.Contains(!(item.ServiceType.IsIn(multipleSessionsPerDayAllowed)) ? $"{item.StdID}{tmpDay.ToShortDateString()}" : $"{ item.StdID}{ tmpDay.ToShortDateString()}{ item.StartTime.Hour}{ item.StartTime.Minute}") ?
							Android.Graphics.Color.Gray : GetColorForStud(studID)
					});
					id++;
				}
				tmpDay = tmpDay.AddDays(1);
			}
		}
		/// <summary>
		/// Hands out the 14 colors round-robin in first-seen order, so the 15th distinct id reuses
		/// CadetBlue.
		/// </summary>
		Android.Graphics.Color GetColorForStud(string stdID)
		{
			if (studToColors.ContainsKey(stdID))
				return studToColors[stdID];
			var clr = colors[colorIndex];
			studToColors.Add(stdID, clr);
			colorIndex = (colorIndex + 1) % colors.Length;
			return clr;
		}
		public void OnEventClick(WeekViewEvent p0, RectF p1)
		{
			// Resolves the schedule and mandate the same way as _weekview_EventClick.
			var sched = ItemStore.Instance.Schedules.Where(x => x.ID == eventToSched[p0.Id]).FirstOrDefault();
			var mandate = ItemStore.Instance.GetStudents().Where(x => x.IEPSCounter == sched.IEPSCounter).FirstOrDefault();
		}

		public void OnEventLongPress(WeekViewEvent p0, RectF p1)
		{

		}

		/// <summary>
		/// The loader's month is 1-based while Java Calendar months are zero-based, hence month -
		/// 1.
		/// </summary>
		public IList<WeekViewEvent> OnMonthChange(int year, int month)
		{
			return _events.Where(x => x.StartTime.Get(Java.Util.CalendarField.Year) == year && x.StartTime.Get(Java.Util.CalendarField.Month) == month - 1).ToList();
		}
		public static ScheduleFragment NewInstance(Schedule[] schedules, Student[] mandates, bool displayEmpInfo = false, bool readOnly = false)
		{

			// The data is stored in properties rather than fragment arguments. Schedules and
			// Mandates must be set before OnCreateView, because LoadData reads them there.
			return new ScheduleFragment { Schedules = schedules, Mandates = mandates, DisplayEmpInfo = displayEmpInfo, ReadOnly = readOnly };
			
		}
	}
}
