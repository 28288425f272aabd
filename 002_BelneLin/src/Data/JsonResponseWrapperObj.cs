/*
 * Mutable carrier for a status text, an untyped Data payload, an integer RecNum and a message.
 */
namespace BelneLin.Data
{
    public class JsonResponseWrapperObj
    {
        public string Status { get; set; }
        public object Data { get; set; }
        public int RecNum { get; set; }
        public string Msg { get; set; }
    }
}
