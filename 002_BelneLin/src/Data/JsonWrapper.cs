/*
 * Wraps a single string value in a property named d.
 */
namespace BelneLin.Data
{
    internal class JsonWrapper
    {
        public string d { get; set; }
    }
}
