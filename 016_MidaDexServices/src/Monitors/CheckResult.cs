/*
 * Holds a monitor check's outcome: a pass flag plus header and detail text describing a failure.
 */
using System;

namespace MidaDex.Services.Monitors
{
    public class CheckResult
    {
        private bool _pass;
        private String _failHeader;
        private String _failDetails;

        /// <summary>
        /// Passing results leave FailHeader and FailDetails null.
        /// </summary>
        public CheckResult()
        {
            Pass = true;
        }

        /// <summary>
        /// This constructor always marks the result as failed.
        /// </summary>
        public CheckResult(String Header, String Details)
        {
            Pass = false;
            FailHeader = Header;
            FailDetails = Details;
        }

        public bool Pass { get => _pass; set => _pass = value; }
        public string FailHeader { get => _failHeader; set => _failHeader = value; }
        public string FailDetails { get => _failDetails; set => _failDetails = value; }
    }
}
