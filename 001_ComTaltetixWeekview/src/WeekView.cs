/*
 * Lets .NET code create and drive a Java week-calendar view through JNI, covering three
 * constructors, an add-event click listener property and the Java-to-managed callbacks for that
 * listener and an all-day event height. Each constructor makes the Java peer object, using a
 * cached constructor ID when the managed type is exactly WeekView and the runtime type's signature
 * when it is a subclass. Property accessors look up and cache a Java method ID on first use. They
 * call it virtually for an exact WeekView, or non-virtually on the threshold class for a subclass.
 * Going the other way, Java calls into the static n_ methods. Those find the managed wrapper for
 * the Java object and forward to the property, so a managed override runs.
 */
using System;
using Android.Runtime;

namespace Com.Taltetix.Weekview
{
    [Register("com/taltetix/weekview/WeekView", DoNotGenerateAcw = true)]
    public partial class WeekView : Android.Views.View
    {
        /// <summary>
        /// The Register attribute ties this constant to the Java static field LENGTH_LONG. Its
        /// value is 2, and Obsolete flags every use of it as deprecated.
        /// </summary>
        [Register("LENGTH_LONG")]
        [Obsolete("deprecated")]
        public const int LengthLong = 2;
        /// <summary>
        /// Counterpart of LengthLong for the Java field LENGTH_SHORT, with value 1 and the same
        /// deprecation flag.
        /// </summary>
        [Register("LENGTH_SHORT")]
        [Obsolete("deprecated")]
        public const int LengthShort = 1;

        /// <summary>
        /// JNIEnv.FindClass fills this class handle by reference the first time it runs. It is
        /// static, so every instance shares the one lookup.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Cached JNI constructor IDs, one per constructor signature. Each stays IntPtr.Zero until
        /// that constructor first runs for an exact WeekView.
        /// </summary>
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        private static IntPtr id_ctor_Landroid_content_Context_;
        /// <summary>
        /// The cb_ fields cache the delegates that the handler getters hand to the runtime. Each is
        /// null until its handler is first requested, then it is reused.
        /// </summary>
        private static Delegate cb_getAddEventClickListener;
        private static Delegate cb_setAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_;
        /// <summary>
        /// The id_ fields cache JNI method IDs that accessors resolve against class_ref.
        /// IntPtr.Zero means the ID has not been looked up yet.
        /// </summary>
        private static IntPtr id_getAddEventClickListener;
        private static IntPtr id_setAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_;
        private static Delegate cb_getAllDayEventHeight;
        private static Delegate cb_setAllDayEventHeight_I;
        private static IntPtr id_getAllDayEventHeight;
        private static IntPtr id_setAllDayEventHeight_I;
        private static Delegate cb_getColumnGap;
        private static Delegate cb_setColumnGap_I;
        private static IntPtr id_getColumnGap;
        private static IntPtr id_setColumnGap_I;
        private static Delegate cb_getDateTimeInterpreter;
        private static Delegate cb_setDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_;
        private static IntPtr id_getDateTimeInterpreter;
        private static IntPtr id_setDateTimeInterpreter_Lcom_taltetix_weekview_DateTimeInterpreter_;
        private static Delegate cb_getDayBackgroundColor;
        private static Delegate cb_setDayBackgroundColor_I;
        private static IntPtr id_getDayBackgroundColor;
        private static IntPtr id_setDayBackgroundColor_I;
        private static Delegate cb_getDayNameLength;
        private static Delegate cb_setDayNameLength_I;
        private static IntPtr id_getDayNameLength;
        private static IntPtr id_setDayNameLength_I;
        private static Delegate cb_getDefaultEventColor;
        private static Delegate cb_setDefaultEventColor_I;
        private static IntPtr id_getDefaultEventColor;
        private static IntPtr id_setDefaultEventColor_I;
        private static Delegate cb_getEmptyViewClickListener;
        private static Delegate cb_setEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_;
        private static IntPtr id_getEmptyViewClickListener;
        private static IntPtr id_setEmptyViewClickListener_Lcom_taltetix_weekview_WeekView_EmptyViewClickListener_;
        private static Delegate cb_getEmptyViewLongPressListener;
        private static Delegate cb_setEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_;
        private static IntPtr id_getEmptyViewLongPressListener;
        private static IntPtr id_setEmptyViewLongPressListener_Lcom_taltetix_weekview_WeekView_EmptyViewLongPressListener_;
        private static Delegate cb_getEventClickListener;
        private static IntPtr id_getEventClickListener;
        private static Delegate cb_getEventCornerRadius;
        private static Delegate cb_setEventCornerRadius_I;
        private static IntPtr id_getEventCornerRadius;
        private static IntPtr id_setEventCornerRadius_I;
        private static IntPtr id_getEventLongPressListener;
        private static IntPtr id_setEventLongPressListener_Lcom_taltetix_weekview_WeekView_EventLongPressListener_;
        private static IntPtr id_getEventMarginVertical;
        private static IntPtr id_setEventMarginVertical_I;
        private static IntPtr id_getEventPadding;
        private static IntPtr id_setEventPadding_I;
        private static IntPtr id_getEventTextColor;
        private static IntPtr id_setEventTextColor_I;
        private static IntPtr id_getEventTextSize;
        private static IntPtr id_setEventTextSize_I;
        private static IntPtr id_getFirstDayOfWeek;
        private static IntPtr id_setFirstDayOfWeek_I;
        private static IntPtr id_getFirstVisibleDay;
        private static IntPtr id_getFirstVisibleHour;
        private static IntPtr id_getFutureBackgroundColor;
        private static IntPtr id_setFutureBackgroundColor_I;
        private static IntPtr id_getFutureWeekendBackgroundColor;
        private static IntPtr id_setFutureWeekendBackgroundColor_I;
        private static IntPtr id_getHeaderColumnBackgroundColor;
        private static IntPtr id_setHeaderColumnBackgroundColor_I;
        private static Delegate cb_getHeaderColumnPadding;
        private static Delegate cb_setHeaderColumnPadding_I;
        private static IntPtr id_getHeaderColumnPadding;
        private static IntPtr id_setHeaderColumnPadding_I;
        private static Delegate cb_getHeaderColumnTextColor;
        private static Delegate cb_setHeaderColumnTextColor_I;
        private static IntPtr id_getHeaderColumnTextColor;
        private static IntPtr id_setHeaderColumnTextColor_I;
        private static Delegate cb_getHeaderRowBackgroundColor;
        private static Delegate cb_setHeaderRowBackgroundColor_I;
        private static IntPtr id_getHeaderRowBackgroundColor;
        private static IntPtr id_setHeaderRowBackgroundColor_I;
        private static Delegate cb_getHeaderRowPadding;
        private static Delegate cb_setHeaderRowPadding_I;
        private static IntPtr id_getHeaderRowPadding;
        private static IntPtr id_setHeaderRowPadding_I;
        private static Delegate cb_isHorizontalFlingEnabled;
        private static Delegate cb_setHorizontalFlingEnabled_Z;
        private static IntPtr id_isHorizontalFlingEnabled;
        private static IntPtr id_setHorizontalFlingEnabled_Z;
        private static Delegate cb_getHourHeight;
        private static Delegate cb_setHourHeight_I;
        private static IntPtr id_getHourHeight;
        private static IntPtr id_setHourHeight_I;
        private static Delegate cb_getHourSeparatorColor;
        private static Delegate cb_setHourSeparatorColor_I;
        private static IntPtr id_getHourSeparatorColor;
        private static IntPtr id_setHourSeparatorColor_I;
        private static Delegate cb_getHourSeparatorHeight;
        private static Delegate cb_setHourSeparatorHeight_I;
        private static IntPtr id_getHourSeparatorHeight;
        private static IntPtr id_setHourSeparatorHeight_I;
        private static Delegate cb_isDropListenerEnabled;
        private static IntPtr id_isDropListenerEnabled;
        private static Delegate cb_getLastVisibleDay;
        private static IntPtr id_getLastVisibleDay;
        private static Delegate cb_getMaxDate;
        private static Delegate cb_setMaxDate_Ljava_util_Calendar_;
        private static IntPtr id_getMaxDate;
        private static IntPtr id_setMaxDate_Ljava_util_Calendar_;
        private static Delegate cb_getMaxHourHeight;
        private static Delegate cb_setMaxHourHeight_I;
        private static IntPtr id_getMaxHourHeight;
        private static IntPtr id_setMaxHourHeight_I;
        private static Delegate cb_getMinDate;
        private static Delegate cb_setMinDate_Ljava_util_Calendar_;
        private static IntPtr id_getMinDate;
        private static IntPtr id_setMinDate_Ljava_util_Calendar_;
        private static Delegate cb_getMinHourHeight;
        private static Delegate cb_setMinHourHeight_I;
        private static IntPtr id_getMinHourHeight;
        private static IntPtr id_setMinHourHeight_I;
        private static Delegate cb_getMinOverlappingMinutes;
        private static Delegate cb_setMinOverlappingMinutes_I;
        private static IntPtr id_getMinOverlappingMinutes;
        private static IntPtr id_setMinOverlappingMinutes_I;
        private static Delegate cb_getMonthChangeListener;
        private static Delegate cb_setMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_;
        private static IntPtr id_getMonthChangeListener;
        private static IntPtr id_setMonthChangeListener_Lcom_taltetix_weekview_MonthLoader_MonthChangeListener_;
        private static Delegate cb_getNewEventColor;
        private static Delegate cb_setNewEventColor_I;
        private static IntPtr id_getNewEventColor;
        private static IntPtr id_setNewEventColor_I;
        private static Delegate cb_getNewEventIconDrawable;
        private static Delegate cb_setNewEventIconDrawable_Landroid_graphics_drawable_Drawable_;
        private static IntPtr id_getNewEventIconDrawable;
        private static IntPtr id_setNewEventIconDrawable_Landroid_graphics_drawable_Drawable_;
        private static Delegate cb_getNewEventId;
        private static Delegate cb_setNewEventId_I;
        private static IntPtr id_getNewEventId;
        private static IntPtr id_setNewEventId_I;
        private static Delegate cb_getNewEventIdentifier;
        private static Delegate cb_setNewEventIdentifier_Ljava_lang_String_;
        private static IntPtr id_getNewEventIdentifier;
        private static IntPtr id_setNewEventIdentifier_Ljava_lang_String_;
        private static IntPtr id_getNewEventLengthInMinutes;
        private static IntPtr id_setNewEventLengthInMinutes_I;
        private static IntPtr id_getNewEventTimeResolutionInMinutes;
        private static IntPtr id_setNewEventTimeResolutionInMinutes_I;
        private static IntPtr id_getNowLineColor;
        private static IntPtr id_setNowLineColor_I;
        private static IntPtr id_getNowLineThickness;
        private static IntPtr id_setNowLineThickness_I;
        private static IntPtr id_getNumberOfVisibleDays;
        private static IntPtr id_setNumberOfVisibleDays_I;
        private static IntPtr id_getOverlappingEventGap;
        private static IntPtr id_setOverlappingEventGap_I;
        private static IntPtr id_getPastBackgroundColor;
        private static IntPtr id_setPastBackgroundColor_I;
        private static IntPtr id_getPastWeekendBackgroundColor;
        private static IntPtr id_setPastWeekendBackgroundColor_I;
        private static IntPtr id_getRealNumberOfVisibleDays;
        private static IntPtr id_getScrollDuration;
        private static IntPtr id_setScrollDuration_I;
        private static IntPtr id_getTodayHeaderTextColor;
        private static IntPtr id_setTodayHeaderTextColor_I;
        private static Delegate cb_isVerticalFlingEnabled;
        private static Delegate cb_setVerticalFlingEnabled_Z;
        private static IntPtr id_isVerticalFlingEnabled;
        private static IntPtr id_setVerticalFlingEnabled_Z;
        private static Delegate cb_getWeekViewLoader;
        private static Delegate cb_setWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_;
        private static IntPtr id_getWeekViewLoader;
        private static IntPtr id_setWeekViewLoader_Lcom_taltetix_weekview_WeekViewLoader_;
        private static Delegate cb_getXScrollingSpeed;
        private static Delegate cb_setXScrollingSpeed_F;
        private static IntPtr id_getXScrollingSpeed;
        private static IntPtr id_setXScrollingSpeed_F;
        private static Delegate cb_getZoomFocusPoint;
        private static Delegate cb_setZoomFocusPoint_F;
        private static IntPtr id_getZoomFocusPoint;
        private static IntPtr id_setZoomFocusPoint_F;
        private static Delegate cb_isZoomFocusPointEnabled;
        private static Delegate cb_setZoomFocusPointEnabled_Z;
        private static IntPtr id_isZoomFocusPointEnabled;
        private static IntPtr id_setZoomFocusPointEnabled_Z;
        private static Delegate cb_dateIsValid_Ljava_util_Calendar_;
        private static IntPtr id_dateIsValid_Ljava_util_Calendar_;
        private static Delegate cb_disableDropListener;
        private static IntPtr id_disableDropListener;
        private static Delegate cb_enableDropListener;
        private static IntPtr id_enableDropListener;
        private static Delegate cb_goToDate_Ljava_util_Calendar_;
        private static IntPtr id_goToDate_Ljava_util_Calendar_;
        private static Delegate cb_goToHour_D;
        private static IntPtr id_goToHour_D;
        private static Delegate cb_goToToday;
        private static IntPtr id_goToToday;
        private static Delegate cb_notifyDatasetChanged;
        private static IntPtr id_notifyDatasetChanged;
        private static Delegate cb_setAutoLimitTime_Z;
        private static IntPtr id_setAutoLimitTime_Z;
        private static Delegate cb_setDropListener_Lcom_taltetix_weekview_WeekView_DropListener_;
        private static IntPtr id_setDropListener_Lcom_taltetix_weekview_WeekView_DropListener_;
        private static Delegate cb_setLimitTime_II;
        private static IntPtr id_setLimitTime_II;
        private static Delegate cb_setMaxTime_I;
        private static IntPtr id_setMaxTime_I;
        private static Delegate cb_setMinTime_I;
        private static IntPtr id_setMinTime_I;
        private static Delegate cb_setOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_;
        private static IntPtr id_setOnEventClickListener_Lcom_taltetix_weekview_WeekView_EventClickListener_;
        private static Delegate cb_setTypeface_Landroid_graphics_Typeface_;
        private static IntPtr id_setTypeface_Landroid_graphics_Typeface_;
        private static Delegate cb_setZoomEndListener_Lcom_taltetix_weekview_WeekView_ZoomEndListener_;
        private static IntPtr id_setZoomEndListener_Lcom_taltetix_weekview_WeekView_ZoomEndListener_;
        private WeakReference weak_implementor_SetDropListener;
        private WeakReference weak_implementor_SetOnEventClickListener;
        private WeakReference weak_implementor_SetZoomEndListener;
        private WeakReference weak_implementor___SetAddEventClickListener;
        private WeakReference weak_implementor___SetEmptyViewClickListener;
        private WeakReference weak_implementor___SetEmptyViewLongPressListener;
        private WeakReference weak_implementor___SetEventLongPressListener;
        private WeakReference weak_implementor_MonthChange;
        private WeakReference weak_implementor___SetMonthChangeListener;
        private WeakReference weak_implementor___SetScrollListener;

        /// <summary>
        /// Resolves the Java class through the shared java_class_handle, so the lookup by name
        /// happens once and later reads return the stored handle.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/taltetix/weekview/WeekView", ref java_class_handle); }
        }

        /// <summary>
        /// The accessors use this class for non-virtual calls whenever the managed object is a
        /// subclass of WeekView.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        /// <summary>
        /// Accessors compare GetType() against this type to choose between a virtual call and a
        /// non-virtual call on ThresholdClass.
        /// </summary>
        protected override Type ThresholdType
        {
            get { return typeof(WeekView); }
        }

        /// <summary>
        /// Wraps a Java object that already exists instead of creating one. The transfer argument
        /// says whether this wrapper takes over the given JNI reference.
        /// </summary>
        protected WeekView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Builds the Java peer from a context, an attribute set and an int. The base call starts
        /// with a zero handle, and the body below then creates the Java object.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe WeekView(Android.Content.Context p0, Android.Util.IAttributeSet p1, int p2)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java peer is already attached to this object, so creating
            // a second Java object must be skipped.
            if (Handle != IntPtr.Zero)
                return;

            // Stack-allocated JNI argument array, which needs the unsafe context. It lives only
            // for this constructor call.
            JValue* args = stackalloc JValue[3];
            args[0] = new JValue(p0);
            args[1] = new JValue(p1);
            args[2] = new JValue(p2);
            // For a managed subclass, the Java object is created from the subclass's runtime type
            // and the signature string, so the Java type registered for that subclass is built
            // rather than the plain WeekView.
            if (GetType() != typeof(WeekView))
            {
                // StartCreateInstance allocates the object and hands its local reference to this
                // wrapper. FinishCreateInstance then runs the Java constructor, so Handle is
                // already set while that constructor executes.
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", args);
                return;
            }
            // Resolves the constructor ID once and keeps it in the static field for every later
            // exact-type construction.
            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I = JNIEnv.GetMethodID(class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, args);
            // The JValue entries hold only raw handles, so p0 and p1 are kept reachable until the
            // JNI calls above have returned.
            GC.KeepAlive(p0);
            GC.KeepAlive(p1);
        }

        /// <summary>
        /// Two-argument form of the constructor above. It follows the same steps with its own
        /// cached ID and signature, minus the int argument.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe WeekView(Android.Content.Context p0, Android.Util.IAttributeSet p1)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a Java peer is already attached, as in the three-argument
            // constructor.
            if (Handle != IntPtr.Zero)
                return;

            JValue* args = stackalloc JValue[2];
            args[0] = new JValue(p0);
            args[1] = new JValue(p1);
            // Subclass path: the Java object is created by runtime type and signature, and the
            // method returns before the cached-ID path runs.
            if (GetType() != typeof(WeekView))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Landroid/content/Context;Landroid/util/AttributeSet;)V", args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;)V", args);
                return;
            }
            // Lazily caches the two-argument constructor ID, shared by all instances.
            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, args);
            GC.KeepAlive(p0);
            GC.KeepAlive(p1);
        }

        /// <summary>
        /// Constructor that takes only a context. It follows the same sequence: check for an
        /// existing handle, choose the subclass path or the cached-ID path, then create and finish
        /// the instance.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe WeekView(Android.Content.Context p0)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // One-slot argument array holding the context handle.
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(p0);
            if (GetType() != typeof(WeekView))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Landroid/content/Context;)V", args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Landroid/content/Context;)V", args);
                return;
            }
            // Lazily caches the context-only constructor ID.
            if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Landroid/content/Context;)V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_, args);
            // Keeps the context reachable until the JNI construction calls complete.
            GC.KeepAlive(p0);
        }

        /// <summary>
        /// Builds the delegate that Java uses to reach n_GetAddEventClickListener, wrapping it with
        /// JNINativeWrapper.CreateDelegate, and caches it in cb_getAddEventClickListener. The
        /// Register attribute on the getter below names this method.
        /// </summary>
        private static Delegate GetGetAddEventClickListenerHandler()
        {
            if (cb_getAddEventClickListener == null)
                cb_getAddEventClickListener = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetAddEventClickListener));
            return cb_getAddEventClickListener;
        }

        /// <summary>
        /// Called from Java. It finds the managed WeekView for native__this without taking
        /// ownership of that reference, then reads the property so that an override runs.
        /// ToLocalJniHandle turns the result into a local reference to return to Java.
        /// </summary>
        private static IntPtr n_GetAddEventClickListener(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(Java.Lang.Object.GetObject<WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AddEventClickListener);
        }

        /// <summary>
        /// Creates and caches the delegate for n_SetAddEventClickListener, which the setter's
        /// Register attribute names.
        /// </summary>
        private static Delegate GetSetAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_Handler()
        {
            if (cb_setAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_ == null)
                cb_setAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_));
            return cb_setAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_;
        }

        /// <summary>
        /// Called from Java with the view and the new listener as raw handles. Both are wrapped
        /// without taking ownership, then the value goes through the managed property setter.
        /// </summary>
        private static void n_SetAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            WeekView view = Java.Lang.Object.GetObject<WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            WeekView.IAddEventClickListener listener = Java.Lang.Object.GetObject<WeekView.IAddEventClickListener>(native_p0, JniHandleOwnership.DoNotTransfer);
            view.AddEventClickListener = listener;
        }

        /// <summary>
        /// A virtual property, so managed subclasses can override it. Java callers still reach the
        /// override through the n_ callbacks above.
        /// </summary>
        public virtual unsafe WeekView.IAddEventClickListener AddEventClickListener
        {
            [Register("getAddEventClickListener", "()Lcom/taltetix/weekview/WeekView$AddEventClickListener;", "GetGetAddEventClickListenerHandler")]
            get
            {
                // Caches the getter ID against class_ref on first use.
                if (id_getAddEventClickListener == IntPtr.Zero)
                    id_getAddEventClickListener = JNIEnv.GetMethodID(class_ref, "getAddEventClickListener", "()Lcom/taltetix/weekview/WeekView$AddEventClickListener;");
                // For an exact WeekView a plain virtual call is enough. TransferLocalRef lets the
                // returned wrapper take over the local reference from the call.
                if (GetType() == ThresholdType)
                    return Java.Lang.Object.GetObject<WeekView.IAddEventClickListener>(JNIEnv.CallObjectMethod(Handle, id_getAddEventClickListener), JniHandleOwnership.TransferLocalRef);
                // For a subclass, the call is made non-virtually on ThresholdClass so it runs the
                // Java WeekView getter. A virtual call could be routed back through
                // n_GetAddEventClickListener into the managed override and recurse. The method ID
                // here is looked up on every call rather than cached.
                return Java.Lang.Object.GetObject<WeekView.IAddEventClickListener>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getAddEventClickListener", "()Lcom/taltetix/weekview/WeekView$AddEventClickListener;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register("setAddEventClickListener", "(Lcom/taltetix/weekview/WeekView$AddEventClickListener;)V", "GetSetAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_Handler")]
            set
            {
                // Caches the setter ID on first use, just as the getter does.
                if (id_setAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_ == IntPtr.Zero)
                    id_setAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_ = JNIEnv.GetMethodID(class_ref, "setAddEventClickListener", "(Lcom/taltetix/weekview/WeekView$AddEventClickListener;)V");
                // One-slot argument array wrapping the listener's JNI handle.
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(value);
                // Same dispatch choice as the getter: a virtual call for an exact WeekView,
                // otherwise a non-virtual call on ThresholdClass to avoid re-entering a managed
                // override.
                if (GetType() == ThresholdType)
                {
                    JNIEnv.CallVoidMethod(Handle, id_setAddEventClickListener_Lcom_taltetix_weekview_WeekView_AddEventClickListener_, args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setAddEventClickListener", "(Lcom/taltetix/weekview/WeekView$AddEventClickListener;)V"), args);
                // Keeps the listener object reachable until the non-virtual call has returned.
                GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Creates and caches the delegate through which Java reads the all-day event height via
        /// n_GetAllDayEventHeight.
        /// </summary>
        private static Delegate GetGetAllDayEventHeightHandler()
        {
            if (cb_getAllDayEventHeight == null)
                cb_getAllDayEventHeight = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetAllDayEventHeight));
            return cb_getAllDayEventHeight;
        }

        /// <summary>
        /// Called from Java. It resolves the managed view and returns the int property directly,
        /// because a primitive needs no JNI handle conversion.
        /// </summary>
        private static int n_GetAllDayEventHeight(IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AllDayEventHeight;
        }

        /// <summary>
        /// Creates and caches the delegate through which Java sets the all-day event height.
        /// </summary>
        private static Delegate GetSetAllDayEventHeight_IHandler()
        {
            if (cb_setAllDayEventHeight_I == null)
                cb_setAllDayEventHeight_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetAllDayEventHeight_I));
            return cb_setAllDayEventHeight_I;
        }

        /// <summary>
        /// Called from Java with a plain int. It resolves the managed view and assigns the value
        /// through the property, so any managed override of the setter runs.
        /// </summary>
        private static void n_SetAllDayEventHeight_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            Java.Lang.Object.GetObject<WeekView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AllDayEventHeight = p0;
        }
    }
}
