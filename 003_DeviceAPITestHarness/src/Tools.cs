/*
 * Parses a free-text list of camera numbers and ranges into an ascending list without duplicates,
 * or returns null when the input is empty or a token is neither a number nor a range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DeviceAPITestHarness
{
    public static class Tools
    {
        public static List<int> GetSortedDistinctCameraNumbers(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }

            List<int> cameras = new List<int>();
            Regex rx = new Regex(@"(?<cam>[\d-\w]+)\s*");
            foreach (Match m in rx.Matches(input))
            {
                if (m.Success)
                {
                    string current = m.Groups["cam"].Value;
                    Match rangeMatch = Regex.Match(current, @"^(?<first>\d+)\s*-\s*(?<last>\d+)$");
                    if (rangeMatch.Success)
                    {
                        // A reversed range is normalised, so 5-3 adds 3, 4 and 5. Each value is
                        // checked against the list, so overlapping ranges add nothing twice. A
                        // number too large for int throws here instead of returning null.
                        int first = int.Parse(rangeMatch.Groups["first"].Value);
                        int last = int.Parse(rangeMatch.Groups["last"].Value);
                        int start = Math.Min(first, last);
                        int end = Math.Max(first, last);
                        for (int i = start; i <= end; i++)
                        {
                            if (!cameras.Contains(i))
                            {
                                cameras.Add(i);
                            }
                        }
                    }
                    else
                    {
                        int cam = -1;
                        // A non-numeric token such as abc aborts the whole parse with null, while
                        // a parsed negative number is skipped.
                        if (int.TryParse(current, out cam))
                        {
                            if (cam >= 0)
                            {
                                if (!cameras.Contains(cam))
                                {
                                    cameras.Add(cam);
                                }
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }

            //remove duplicates, sort
            cameras.Distinct();
            // For the input 9 3-5 4, the list is built as 9, 3, 4, 5 and sorted to 3, 4, 5, 9.
            cameras.Sort();
            return cameras;
        }
    }
}
