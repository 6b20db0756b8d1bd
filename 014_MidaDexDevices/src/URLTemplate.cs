/*
 * Builds a URL from a template whose brace placeholders are replaced with a device's server host,
 * port, extra value, user name and password, plus a camera number when the device supports one.
 * The constructor runs every substitution once in a fixed order and stores the result, which
 * getURL returns. A placeholder may give a default after a pipe, as in {Port|80}. That default is
 * used when the device value is missing: an empty value, or a port of zero.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MidaDex.Devices
{
    public sealed class URLTemplate
    {
        string _urlTemplate;
        List<WildCard> _wildCards;

        /// <summary>
        /// Only the counts of opening and closing braces are compared, not their nesting, so "}{"
        /// passes while "{Host" throws.
        /// </summary>
        public URLTemplate(string urlTemplate, IDevice d) {
            int bracketL = 0;
            int bracketR = 0;

            foreach (char c in urlTemplate) {
                if (c == '{')
                    bracketL++;
                else if (c == '}')
                    bracketR++;
            }

            if(bracketL != bracketR)
                throw new Exception("Invalid Url Template: " + urlTemplate);


            // Each wildcard rewrites the text produced by the one before it, with Host first and
            // Input1, when present, last.
            _wildCards = new List<WildCard>();
            _wildCards.Add(new WildCardHost(d.Server));
            _wildCards.Add(new WildCardPort(d.Server));
            _wildCards.Add(new WildCardExtraValue(d.Server));
            _wildCards.Add(new WildCardUser(d.Server));
            _wildCards.Add(new WildCardPass(d.Server));

            // Input1 is registered only for devices implementing ICameraMultipleNumbers. For other
            // devices an {Input1} placeholder stays in the URL unchanged.
            ICameraMultipleNumbers cameraMultiple = d as ICameraMultipleNumbers;
            
            if (cameraMultiple != null) {
                _wildCards.Add(new WildCardInput1(cameraMultiple));
            }


            _urlTemplate = urlTemplate;
            foreach (WildCard wc in _wildCards) {
                _urlTemplate = wc.doSubstitution(_urlTemplate);
            }
        }
        
        public string getURL() {
            return _urlTemplate;
        }
    }

    abstract class WildCard {
        public abstract string getWildCard();

        public abstract string getSubsitution();

        public virtual bool useDefault() {
            return string.IsNullOrEmpty(getSubsitution());
        }

        public string doSubstitution(string template) {
            string wildCardRegex = @"{(?<text>" + getWildCard() + @"[^}{]*)}";

            Regex r = new Regex(wildCardRegex, RegexOptions.IgnoreCase);
            Match m = r.Match(template);

            string wildCardText = m.Groups["text"].Value;
            string wildCardDefault = "";

            if (!string.IsNullOrEmpty(wildCardText) && wildCardText.Contains("|"))
                wildCardDefault = wildCardText.Split('|')[1];

            // If useDefault is true and the placeholder has no pipe, the placeholder is replaced
            // by an empty string.
            string newText = (useDefault()) ? wildCardDefault : getSubsitution();
            wildCardText = wildCardText.Replace("|", @"\|");

            // Only the pipe is escaped here, so other regex characters in the placeholder text
            // change the match. This second regex is case-sensitive and replaces every identical
            // placeholder with the text as it is ('$' included).
            Regex r2 = new Regex("{" + wildCardText + "}");
            string resultString = r2.Replace(template, m2 => newText);

            return resultString;
        }
        
      
    }

    abstract class WildCardServer : WildCard {
        protected ServerDetails _serverDetails;

        protected WildCardServer(ServerDetails s) {
            _serverDetails = s;
        }
    }

    class WildCardHost : WildCardServer {
        public WildCardHost(ServerDetails s) : base(s) {
        }

        public override string getWildCard() {
            return "Host";
        }

        public override string getSubsitution() {
            return _serverDetails.Host;
        }
    }

    class WildCardPort : WildCardServer {
        public WildCardPort(ServerDetails s) : base(s) {
        }

        public override string getWildCard() {
            return "Port";
        }

        public override string getSubsitution() {
            return _serverDetails.Port.ToString();
        }

        /// <summary>
        /// Port counts as missing only when it is zero, because a number always converts to a
        /// non-empty string.
        /// </summary>
        public override bool useDefault() {
            return (_serverDetails.Port == 0);
        }
    }

    class WildCardExtraValue : WildCardServer {
        public WildCardExtraValue(ServerDetails s) : base(s) {
        }

        public override string getWildCard() {
            return "ServerExtra";
        }

        /// <summary>
        /// If ExtraValue is null, Convert.ToString yields null or an empty string, and either one
        /// makes the base rule use the default.
        /// </summary>
        public override string getSubsitution() {
            return Convert.ToString(_serverDetails.ExtraValue);
        }
    }

    class WildCardUser : WildCardServer {
        public WildCardUser(ServerDetails s)
            : base(s) {
        }

        public override string getWildCard() {
            return "User";
        }

        public override string getSubsitution() {
            return _serverDetails.UserName;
        }
    }

    class WildCardPass : WildCardServer {
        public WildCardPass(ServerDetails s)
            : base(s) {
        }

        public override string getWildCard() {
            return "Pass";
        }

        public override string getSubsitution() {
            return _serverDetails.Password;
        }
    }

    class WildCardInput1 : WildCard {
        ICameraMultipleNumbers _cameraMultiple;

        public WildCardInput1(ICameraMultipleNumbers cm) {
            _cameraMultiple = cm;
        }

        public override string getWildCard() {
            return "Input1";
        }

        /// <summary>
        /// A camera number of zero is still substituted as "0"; only an empty substitution falls
        /// back to the default.
        /// </summary>
        public override string getSubsitution() {
            return _cameraMultiple.CameraNumber.ToString();
        }
    }
}
