// Stands in for the Java week-view library's com.taltetix.weekview.MonthLoader (reached through JNI by the binding in
// 001): the loader a WeekView gets from setMonthChangeListener. Its period is a month (year * 12 + zero-based month);
// loading a period asks the MonthChangeListener for that year and one-based month.
using Android.Runtime;

namespace WeekViewJava
{
	[JavaClass("com/taltetix/weekview/MonthLoader", Implements = new[] { "com/taltetix/weekview/WeekViewLoader" })]
	internal class MonthLoader : JavaObject
	{
		JavaObject onMonthChangeListener;

		internal MonthLoader() { }

		internal static MonthLoader New(JavaObject listener)
		{
			var loader = (MonthLoader)Jvm.Allocate(Jvm.ClassByName("com/taltetix/weekview/MonthLoader"));
			loader.Init(listener);
			return loader;
		}

		[JavaMember("<init>", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V")]
		void Init(JavaObject listener) => onMonthChangeListener = listener;

		[JavaMember("getOnMonthChangeListener", "()Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;")]
		internal JavaObject GetOnMonthChangeListener() => onMonthChangeListener;

		[JavaMember("setOnMonthChangeListener", "(Lcom/taltetix/weekview/MonthLoader$MonthChangeListener;)V")]
		void SetOnMonthChangeListener(JavaObject listener) => onMonthChangeListener = listener;

		[JavaMember("toWeekViewPeriodIndex", "(Ljava/util/Calendar;)D")]
		double ToWeekViewPeriodIndex(JavaObject calendar)
		{
			var day = WeekView.ToDateTime(calendar);
			return day.Year * 12 + day.Month - 1;
		}

		[JavaMember("onLoad", "(I)Ljava/util/List;")]
		JavaObject OnLoad(int periodIndex)
		{
			if (onMonthChangeListener == null)
				return null;
			return (JavaObject)Jvm.Call(onMonthChangeListener, "onMonthChange", "(II)Ljava/util/List;", periodIndex / 12, periodIndex % 12 + 1);
		}
	}
}
