/*
 * Declares a single yes/no check of whether a connection is currently available.
 */
namespace BelneLin.BL.Contracts
{
    public interface IConnectionManager
    {
        bool IsConnected();
    }
}
