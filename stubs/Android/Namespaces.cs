// Stands in for namespaces and types of Mono.Android, AndroidX and Material that the app's files only name in using
// directives (nothing in them is called): a using needs its namespace to exist, an alias or `using static` its type.
namespace Android.Accounts { sealed class NamespaceMarker { } }
namespace Android.Media { sealed class NamespaceMarker { } }
namespace Android.Media.Audiofx { sealed class NamespaceMarker { } }
namespace Android.Preferences { sealed class NamespaceMarker { } }
namespace Android.Renderscripts { sealed class NamespaceMarker { } }
namespace Android.Text.Method { sealed class NamespaceMarker { } }
namespace Android.Text.Style { sealed class NamespaceMarker { } }
namespace Android.Views.Accessibility { sealed class NamespaceMarker { } }
namespace Android.Views.Animations { sealed class NamespaceMarker { } }
namespace Android.Views.InputMethods { sealed class NamespaceMarker { } }
namespace Android.Webkit { sealed class NamespaceMarker { } }
namespace AndroidX.AppCompat.Content.Res { sealed class NamespaceMarker { } }
namespace Google.Android.Material.Snackbar { sealed class NamespaceMarker { } }
namespace Java.IO { sealed class NamespaceMarker { } }
namespace Java.Util.Jar { sealed class NamespaceMarker { } }
namespace Android.Locations
{
	public sealed class LocationManager { LocationManager() { } }
	public sealed class Geocoder { Geocoder() { } }
}
namespace Android.Provider { public static class Telephony { } }
namespace Android.Graphics { public static class ImageDecoder { } }
