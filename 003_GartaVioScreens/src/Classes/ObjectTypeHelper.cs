namespace GartaVio.Classes
{
    /// <summary>
    /// Gets a C# model back from the Java object a list adapter handed it out as.
    /// </summary>
    public static class ObjectTypeHelper
    {
        /// <summary>
        /// BaseAdapter&lt;T&gt;.GetItem wraps a row's C# model in a Java object that keeps it in its
        /// Instance property; null when the object carries no T.
        /// </summary>
        public static T Cast<T>(this Java.Lang.Object obj) where T : class
        {
            var propertyInfo = obj.GetType().GetProperty("Instance");
            return propertyInfo == null ? null : propertyInfo.GetValue(obj, null) as T;
        }
    }
}
