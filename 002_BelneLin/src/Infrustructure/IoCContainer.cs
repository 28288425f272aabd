/*
 * Holds the app-wide Autofac container that YMDatabase reads on first use.
 */
using Autofac;

namespace BelneLin.Infrustructure
{
    public class IoCContainer
    {
        public static IContainer Current;
    }
}
