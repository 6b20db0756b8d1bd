/*
 * Sends pan, tilt and zoom commands to a camera on a server as HTTP GET requests to its /api/ptz
 * endpoint. Both public methods build the same base URL from the server's scheme, host and port,
 * add a proxy path when the camera sits behind a parent, then append a command query. move sends
 * one continuous-move request whose signed x, y and z speeds depend on the direction. preset first
 * fetches the camera's preset list, deserializes it into GetPresetObject, picks an entry by index,
 * then sends a second request to activate it. Each returns false when the channel or preset index
 * is past the end of its list or a response status is not OK.
 */
using System;
using System.Globalization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Spectrum.API;


namespace Spectrum.API
{
    /// <summary>
    /// move casts its int argument to this enum, so callers pass these ordinals, from None as 0
    /// through ZoomOut as 10.
    /// </summary>
    internal enum Direction
    {
        /// <summary>
        /// Sends zero speed on all three axes.
        /// </summary>
        None,
        Up,
        Down,
        Left,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight,
        ZoomIn,
        ZoomOut
    }

    public class PTZ
    {
        /// <returns>True if succesful, False if error or unsupported call</returns>
        public static bool move(ServerInfo server, int channel, int direction, float speed)
        {
            // Only the upper bound of channel is checked. The incoming speed is divided by ten, so
            // 5 becomes 0.5.
            if (channel >= server.CameraList.Count) return false;
            CameraInfo cam = server.CameraList[channel];
            speed /= 10.0f;

            string url = "http://";
            if (server.SslAllowed)
                url = "https://";
            url = url + server.Host + ":" + server.Port.ToString();
            // A proxied camera is reached through its parent's ParentUUID path segment on the same
            // host and port.
            if (cam.IsProxy)
            {
                url = url + "/proxy/http/" + cam.ParentUUID;
            }
            url = url + "/api/ptz?";


            // Positive y is up, positive x is right and positive z zooms in. Diagonals halve both
            // axes: speed 8 becomes 0.8, so UpLeft sends x=-0.4 and y=0.4.
            switch ((Direction)direction)
            {
                case Direction.None:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=0.0&ySpeed=0.0&zSpeed=0.0";
                    break;
                case Direction.Up:
                    // InvariantCulture keeps '.' as the decimal separator whatever the machine's
                    // locale, so the query value is formatted the same everywhere.
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=0.0&ySpeed=" + speed.ToString(CultureInfo.InvariantCulture) + "&zSpeed=0.0";
                    break;
                case Direction.Down:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=0.0&ySpeed=" + (-speed).ToString(CultureInfo.InvariantCulture) + "&zSpeed=0.0";
                    break;
                case Direction.Left:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=" + (-speed).ToString(CultureInfo.InvariantCulture) + "&ySpeed=0.0&zSpeed=0.0";
                    break;
                case Direction.Right:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=" + speed.ToString(CultureInfo.InvariantCulture) + "&ySpeed=0.0&zSpeed=0.0";
                    break;
                case Direction.UpLeft:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=" + (-speed / 2).ToString(CultureInfo.InvariantCulture) + "&ySpeed=" + (speed / 2).ToString(CultureInfo.InvariantCulture) + "&zSpeed=0.0";
                    break;
                case Direction.UpRight:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=" + (speed / 2).ToString(CultureInfo.InvariantCulture) + "&ySpeed=" + (speed / 2).ToString(CultureInfo.InvariantCulture) + "&zSpeed=0.0";
                    break;
                case Direction.DownLeft:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=" + (-speed / 2).ToString(CultureInfo.InvariantCulture) + "&ySpeed=" + (-speed / 2).ToString(CultureInfo.InvariantCulture) + "&zSpeed=0.0";
                    break;
                case Direction.DownRight:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=" + (speed / 2).ToString(CultureInfo.InvariantCulture) + "&ySpeed=" + (-speed / 2).ToString(CultureInfo.InvariantCulture) + "&zSpeed=0.0";
                    break;
                case Direction.ZoomIn:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=0.0&ySpeed=0.0&zSpeed=" + speed.ToString(CultureInfo.InvariantCulture);
                    break;
                case Direction.ZoomOut:
                    url = url + "command=ContinuousMovePtzCommand&resourceId=" + cam.PhysicalID + "&xSpeed=0.0&ySpeed=0.0&zSpeed=" + (-speed).ToString(CultureInfo.InvariantCulture);
                    break;
                // Any integer outside 0 to 10 ends here, and no request is sent.
                default:
                    System.Diagnostics.Trace.WriteLine("Unknown PTZ Command: " + direction);
                    return false;
            }

            SpectrumHttp request = new SpectrumHttp(url, server.UserName, server.Password, "GET");
            string result = request.GetResponse();
            // Only the Status is checked. It is upper-cased, so any casing of "ok" counts as
            // success, and the response body is not used.
            if (request.Status.ToUpper() != "OK") {
                return false;
            }
            return true;
        }

        public static bool preset(ServerInfo server, int channel, int presetNumber, float speed)
        {

            if (channel >= server.CameraList.Count) return false;
            CameraInfo cam = server.CameraList[channel];
            // Scaled the same way as in move, and later sent as the speed of the preset
            // activation.
            speed /= 10.0f;

            string url = "http://";
            if (server.SslAllowed)
                url = "https://";
            url = url + server.Host + ":" + server.Port.ToString();
            if (cam.IsProxy)
            {
                url = url + "/proxy/http/" + cam.ParentUUID;
            }
            url = url + "/api/ptz?";

            // The first of two requests, which asks the server for the camera's preset list.
            string url1 = url + "command=GetPresetsPtzCommand&resourceId=" + cam.PhysicalID;

            SpectrumHttp request1 = new SpectrumHttp(url1, server.UserName, server.Password, "GET");
            string result = request1.GetResponse();
            if (request1.Status.ToUpper() != "OK")
            {
                return false;
            }

            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // presetNumber is a zero-based position in the reply list, not the server's preset
            // identifier. A reply list with three entries accepts 0, 1 or 2.
            GetPresetObject resOb = (GetPresetObject)serializer.Deserialize(result, typeof(GetPresetObject));

            //Make sure preset number exists
            if (presetNumber >= resOb.reply.Count) return false;

            //Pull preset ID number out...
            String presetID = resOb.reply[presetNumber].id;

            //Call preset...
            System.Threading.Thread.Sleep(100);
            // Activation uses the id string taken from the chosen list entry, together with the
            // scaled speed.
            string url2 = url + "command=ActivatePresetPtzCommand&resourceId=" + cam.PhysicalID + "&presetId=" + presetID +"&speed="+speed.ToString(CultureInfo.InvariantCulture);

            SpectrumHttp request2 = new SpectrumHttp(url2, server.UserName, server.Password, "GET");
            string result2 = request2.GetResponse();
            if (request2.Status.ToUpper() != "OK")
            {
                return false;
            }

            // True only when both the list request and the activation request report OK.
            return true;
        }
    }
}
