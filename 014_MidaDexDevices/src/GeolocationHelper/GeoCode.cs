/*
 * Holds a longitude and latitude pair with direction strings and a success flag.
 */
namespace MidaDex.Devices.GeolocationHelper
{
    public struct GeoCode
    {
        public double longitude;
        public double latitude;
        public string longdirection;
        public string latdirection;
        public bool success;
    }
}
