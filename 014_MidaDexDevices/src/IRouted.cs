/*
 * Gives a routed component a Start and Stop pair with no arguments.
 */
namespace MidaDex.Devices
{
    public interface IRouted
    {
        void Start();
        void Stop();
    }
}
