/*
 * Converts a free-text location into a compact latitude/longitude string by trying five notations
 * in turn: packed NMEA-style degrees and minutes, degrees-minutes-seconds, degrees and decimal
 * minutes, decimal degrees with hemisphere letters, and finally a bare pair of signed decimal
 * numbers. Each parser builds a GeoCode holding unsigned magnitudes, hemisphere letters and a
 * success flag, and the public entry point stops at the first parser that reports success. The
 * order matters because looser patterns can also match parts of stricter notations and would then
 * misread them. When no parser succeeds, an empty string is returned.
 */
using System.Globalization;
using System.Text.RegularExpressions;
namespace MidaDex.Devices.GeolocationHelper
{
    public class GpsLocationHelper
    {
        /// <summary>
        /// Runs the parsers from strictest to loosest and keeps the first successful result. For
        /// example, "4807.038N 01131.000E" is taken by NMEA as about 48.1173N 11.5167E. DDD alone
        /// would read the same latitude as 807.038, because its pattern can start matching at the
        /// "8".
        /// </summary>
        public static string GpsFromLocation(string location)
        {
            GeoCode coordinates = NMEA(location);

            if (!coordinates.success)
            {
                coordinates = DMS(location);
            }
            if (!coordinates.success)
            {
                coordinates = DMM(location);
            }
            if (!coordinates.success)
            {
                coordinates = DDD(location);
            }
            if (!coordinates.success)
            {
                coordinates = DD(location);
            }

            if (coordinates.success)
            {
                // Latitude comes first, with its hemisphere letter appended directly and no space,
                // in whatever case the input used. The numbers use default formatting, so they
                // print at full double precision.
                return string.Format("{0}{1} {2}{3}", coordinates.latitude, coordinates.latdirection, coordinates.longitude, coordinates.longdirection);
            }

            return "";
        }

        /// <summary>
        /// Degrees followed by decimal minutes, with any non-digit between them, such as "52 12.5N
        /// 4 30.25E".
        /// </summary>
        private static GeoCode DMM(string query)
        {
            bool matched = false;
            double longitude = 0.0;
            double latitude = 0.0;
            string westeast = "";
            string northsouth = "";

            try
            {
                // Groups: 1 is degrees, 2 is minutes with an optional fraction, 3 is that
                // fraction, 4 is the decimal separator and 5 is the hemisphere letter. Longitude
                // allows up to three degree digits and latitude up to two.
                Regex rx_lon_DMM = new Regex(@"(\d\d\d|\d\d|\d)\D(\d\d?(([.]|,)\d*)?)\D?([EWew])");
                Regex rx_lat_DMM = new Regex(@"(\d\d|\d)\D(\d\d?(([.]|,)\d*)?)\D?([NSns])");

                Match matchLong = rx_lon_DMM.Match(query);
                Match matchLat = rx_lat_DMM.Match(query);

                if (matchLong.Success && matchLat.Success)
                {
                    double longDegrees = double.Parse(matchLong.Groups[1].ToString());
                    double longMinutes = double.Parse(matchLong.Groups[2].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    // Both patterns have the same number of groups, so the latitude match's count
                    // minus one is also the index of the longitude's hemisphere group.
                    westeast = matchLong.Groups[matchLat.Groups.Count - 1].ToString();

                    // For example, 4 degrees and 30.25 minutes gives 4 + 30.25 / 60 = 4.5042.
                    longitude = longDegrees
                        + (longMinutes / 60);

                    double latDegrees = double.Parse(matchLat.Groups[1].ToString());
                    double latMinutes = double.Parse(matchLat.Groups[2].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    northsouth = matchLat.Groups[matchLat.Groups.Count - 1].ToString();

                    latitude = latDegrees
                        + (latMinutes / 60);

                    matched = true;
                }
            }
            catch
            {
                // Something went wrong just return false
            }

            // After a failure, the coordinates stay at 0, the letters stay empty and success is
            // false. The caller looks only at success.
            GeoCode coordinates = new GeoCode();

            coordinates.longitude = longitude;
            coordinates.longdirection = westeast;
            coordinates.latitude = latitude;
            coordinates.latdirection = northsouth;
            coordinates.success = matched;

            return coordinates;
        }

        /// <summary>
        /// Packed NMEA form, where the degrees run straight into the minutes. Longitude has three
        /// degree digits and latitude has two, as in "4807.038N 01131.000E".
        /// </summary>
        private static GeoCode NMEA(string query)
        {
            bool matched = false;
            double longitude = 0.0;
            double latitude = 0.0;
            string westeast = "";
            string northsouth = "";

            try
            {
                // The minutes must have exactly two whole digits and a decimal separator, and that
                // separator is what separates this form from plain integers. Group 4 holds the
                // hemisphere letter.
                Regex rx_lon_DMM = new Regex(@"(\d\d\d)(\d\d([.]|,)\d*)\D?([EWew])");
                Regex rx_lat_DMM = new Regex(@"(\d\d)(\d\d([.]|,)\d*)\D?([NSns])");

                Match matchLong = rx_lon_DMM.Match(query);
                Match matchLat = rx_lat_DMM.Match(query);

                if (matchLong.Success && matchLat.Success)
                {
                    double longDegrees = double.Parse(matchLong.Groups[1].ToString());
                    double longMinutes = double.Parse(matchLong.Groups[2].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    westeast = matchLong.Groups[4].ToString();

                    // For example, 011 and 31.000 give 11 + 31 / 60 = 11.5167, and 48 and 07.038
                    // give 48.1173.
                    longitude = longDegrees
                        + (longMinutes / 60);

                    double latDegrees = double.Parse(matchLat.Groups[1].ToString());
                    double latMinutes = double.Parse(matchLat.Groups[2].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    northsouth = matchLat.Groups[4].ToString();

                    latitude = latDegrees
                        + (latMinutes / 60);

                    matched = true;
                }
            }
            catch
            {
                // Something went wrong just return false
            }

            GeoCode coordinates = new GeoCode();

            coordinates.longitude = longitude;
            coordinates.longdirection = westeast;
            coordinates.latitude = latitude;
            coordinates.latdirection = northsouth;
            coordinates.success = matched;

            return coordinates;
        }

        /// <summary>
        /// Decimal degrees, each value followed directly or after one non-digit by its hemisphere
        /// letter, as in "52.37N 4.89E".
        /// </summary>
        private static GeoCode DDD(string query)
        {
            bool matched = false;
            double longitude = 0.0;
            double latitude = 0.0;
            string westeast = "";
            string northsouth = "";

            try
            {
                // A fractional part is required, so integers alone never match. Group 1 is the
                // whole number, and group 4 is the letter.
                Regex rx_lon_DDD = new Regex(@"(\d\d?\d?(([.]|,)\d+))\D?([EWew])");
                Regex rx_lat_DDD = new Regex(@"(\d\d?\d?(([.]|,)\d+))\D?([NSns])");

                Match matchLong = rx_lon_DDD.Match(query);
                Match matchLat = rx_lat_DDD.Match(query);

                if (matchLong.Success && matchLat.Success)
                {
                    // The comma is replaced by a point so that "52,37" parses the same as "52.37"
                    // in every culture.
                    latitude = double.Parse(matchLat.Groups[1].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                    longitude = double.Parse(matchLong.Groups[1].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    northsouth = matchLat.Groups[4].ToString();
                    westeast = matchLong.Groups[4].ToString();

                    matched = true;
                }
            }
            catch
            {
                // Something went wrong just return false
            }

            GeoCode coordinates = new GeoCode();

            coordinates.longitude = longitude;
            coordinates.longdirection = westeast;
            coordinates.latitude = latitude;
            coordinates.latdirection = northsouth;
            coordinates.success = matched;

            return coordinates;
        }

        /// <summary>
        /// Last resort: takes the first two signed decimal numbers in the text, with no hemisphere
        /// letters, as latitude and then longitude. The sign is turned into a letter.
        /// </summary>
        private static GeoCode DD(string query)
        {
            bool matched = false;
            double longitude = 0.0;
            double latitude = 0.0;
            string westeast = "";
            string northsouth = "";

            // Each number needs a fractional part, so "52 4" is not a match, but "-33.86, 151.21"
            // is.
            Regex rx_DD = new Regex(@"([+]|[-])?\d\d?\d?(([.]|,)\d+)");
            Match matchLong = rx_DD.Match(query);
            // The second number must follow the first. A single number fails.
            Match matchLat = matchLong.NextMatch();
            if (matchLong.Success && matchLat.Success)
            {
                try
                {
                    // Group 0 is the whole match, including any sign. The parse calls sit inside
                    // the try, so a failed parse leaves matched false.
                    latitude = double.Parse(matchLong.Groups[0].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                    longitude = double.Parse(matchLat.Groups[0].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    // Some automatic correction to sort out confusion between lat and long.
                    if (latitude > 90d || latitude < -90d)
                    {
                        // Latitude must be confused with longitude.
                        double temp = latitude;
                        latitude = longitude;
                        longitude = temp;
                    }
                    else if (longitude > 180 || longitude < -180)
                    {
                        // Longitude must be confused with latitude.
                        double temp = longitude;
                        longitude = latitude;
                        latitude = temp;
                    }
                    // Zero counts as W and S, because only a strictly positive value gets E or N.
                    if (longitude > 0)
                    {
                        westeast = "E";
                    }
                    else
                    {
                        westeast = "W";
                        // This subtraction equals negation, so -122.4 becomes 122.4 and the sign
                        // now lives only in the letter.
                        longitude = longitude - longitude - longitude;
                    }
                    if (latitude > 0)
                    {
                        northsouth = "N";
                    }
                    else
                    {
                        northsouth = "S";
                        latitude = latitude - latitude - latitude;
                    }
                    // Additional check on the actual numbers to see if they look like coordinates.
                    if (latitude <= 90 && latitude >= -90 && longitude <= 180 && longitude >= -180)
                    {
                        // After negation, both values are non-negative, so this rejects only a
                        // latitude above 90 or a longitude above 180. That happens when both
                        // numbers were out of range and swapping them could not help, as with 200
                        // and 300.
                        matched = true;
                    }
                }
                catch
                {
                    // Something went wrong just return false
                }
            }
            GeoCode coordinates = new GeoCode();
            coordinates.longitude = longitude;
            coordinates.longdirection = westeast;
            coordinates.latitude = latitude;
            coordinates.latdirection = northsouth;
            coordinates.success = matched;
            return coordinates;
        }

        /// <summary>
        /// Degrees, whole minutes and seconds with an optional fraction, separated by any single
        /// non-digit, as in 52°12'30.5"N 4°53'10"E. This parser runs before DMM. DMM would misread
        /// "12'30.5\"N" from that string as 12 degrees 30.5 minutes.
        /// </summary>
        private static GeoCode DMS(string query)
        {
            bool matched = false;
            double longitude = 0.0;
            double latitude = 0.0;
            string westeast = "";
            string northsouth = "";

            try
            {
                // Groups: 1 is degrees, 2 is minutes, 3 is seconds, 4 is the seconds fraction, 5
                // is the separator and 6 is the hemisphere letter. Only the seconds may hold a
                // comma or point.
                Regex rx_lon_DMS = new Regex(@"(\d\d\d|\d\d|\d)\D(\d\d?)\D(\d\d?(([.]|,)\d*)?)\D?([EWew])");
                Regex rx_lat_DMS = new Regex(@"(\d\d|\d\d|\d)\D(\d\d?)\D(\d\d?(([.]|,)\d*)?)\D?([NSns])");

                Match matchLong = rx_lon_DMS.Match(query);
                Match matchLat = rx_lat_DMS.Match(query);

                if (matchLong.Success && matchLat.Success)
                {
                    double longDegrees = double.Parse(matchLong.Groups[1].ToString());
                    double longMinutes = double.Parse(matchLong.Groups[2].ToString());
                    double longSeconds = double.Parse(matchLong.Groups[3].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    // Both patterns have seven groups, so the latitude count minus one also
                    // indexes the longitude's letter group.
                    westeast = matchLong.Groups[matchLat.Groups.Count - 1].ToString();

                    // For example, 4°53'10" gives 4 + 53 / 60 + 10 / 3600 = 4.8861.
                    longitude = longDegrees
                        + (longMinutes / 60)
                        + (longSeconds / 3600);

                    double latDegrees = double.Parse(matchLat.Groups[1].ToString());
                    double latMinutes = double.Parse(matchLat.Groups[2].ToString());
                    double latSeconds = double.Parse(matchLat.Groups[3].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    northsouth = matchLat.Groups[matchLat.Groups.Count - 1].ToString();

                    latitude = latDegrees
                        + (latMinutes / 60)
                        + (latSeconds / 3600);

                    matched = true;
                }
            }
            catch
            {
                // Something went wrong just return false
            }

            GeoCode coordinates = new GeoCode();

            coordinates.longitude = longitude;
            coordinates.longdirection = westeast;
            coordinates.latitude = latitude;
            coordinates.latdirection = northsouth;
            coordinates.success = matched;

            return coordinates;
        }


    }
}
