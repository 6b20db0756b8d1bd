/*
 * A plain data holder that pairs a header and details string with a flag, all set in the
 * constructor and settable afterwards.
 */
namespace MidaDex.Proxy
{
    public class ThresholdFailedDetails
    {
        public string Header { get; set; }
        public string Details { get; set; }
        public bool LimitExceeded { get; set; }

        public ThresholdFailedDetails(string header, string details, bool limitExceeded)
        {
            this.Header = header;
            this.Details = details;
            this.LimitExceeded = limitExceeded;
        }
    }
}
