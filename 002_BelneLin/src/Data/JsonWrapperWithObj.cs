/*
 * Nests a JsonResponseWrapperObj under d, placing its four properties one level down.
 */
namespace BelneLin.Data
{
    internal class JsonWrapperWithObj
    {
        public JsonResponseWrapperObj d { get; set; }
    }
}
