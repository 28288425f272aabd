// Stands in for Android.Runtime.GeneratedEnumAttribute of Mono.Android: the marker the bindings put on parameters
// whose int values were turned into an enum.
using System;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute { }
}
