/*
 * Like JsonWrapper, except that d holds any object instead of a string.
 */
namespace BelneLin.Data
{
    internal class JsonWrapperObj
    {
        public object d { get; set; }
    }
}
