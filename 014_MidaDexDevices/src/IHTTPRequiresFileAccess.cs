/*
 * Lets a device expose a settable path to an alarm file.
 */
namespace MidaDex.Devices
{
    public interface IHTTPRequiresFileAccess
    {
        string AlarmFilePath
        {
            get;
            set;
        }   
    }
}
