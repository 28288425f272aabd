// Stands in for the Java week-view library's com.taltetix.weekview.WeekViewEvent (reached through JNI by the binding
// in 001): an event with its id, name, location, start and end (java.util.Calendar objects), colour and all-day flag.
using System;
using Android.Runtime;

namespace WeekViewJava
{
	/// <summary>
	/// Keeps each value a Java caller sets and hands it back unchanged; Start and End turn the
	/// stored calendars into DateTime values for the week view's layout.
	/// </summary>
	[JavaClass("com/taltetix/weekview/WeekViewEvent")]
	internal class WeekViewEvent : JavaObject
	{
		long id;
		string name, location;
		JavaObject startTime, endTime;
		int color;
		bool allDay;

		internal WeekViewEvent() { }

		[JavaMember("<init>", "()V")]
		void Init() { }

		[JavaMember("getId", "()J")] long GetId() => id;
		[JavaMember("setId", "(J)V")] void SetId(long value) => id = value;
		[JavaMember("getName", "()Ljava/lang/String;")] internal string GetName() => name;
		[JavaMember("setName", "(Ljava/lang/String;)V")] void SetName(string value) => name = value;
		[JavaMember("getLocation", "()Ljava/lang/String;")] string GetLocation() => location;
		[JavaMember("setLocation", "(Ljava/lang/String;)V")] void SetLocation(string value) => location = value;
		[JavaMember("getStartTime", "()Ljava/util/Calendar;")] internal JavaObject GetStartTime() => startTime;
		[JavaMember("setStartTime", "(Ljava/util/Calendar;)V")] void SetStartTime(JavaObject value) => startTime = value;
		[JavaMember("getEndTime", "()Ljava/util/Calendar;")] internal JavaObject GetEndTime() => endTime;
		[JavaMember("setEndTime", "(Ljava/util/Calendar;)V")] void SetEndTime(JavaObject value) => endTime = value;
		[JavaMember("getColor", "()I")] internal int GetColor() => color;
		[JavaMember("setColor", "(I)V")] void SetColor(int value) => color = value;
		[JavaMember("isAllDay", "()Z")] internal bool IsAllDay() => allDay;
		[JavaMember("setAllDay", "(Z)V")] void SetAllDay(bool value) => allDay = value;

		internal DateTime Start => WeekView.ToDateTime(startTime);
		internal DateTime End => WeekView.ToDateTime(endTime);
	}
}
