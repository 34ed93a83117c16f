/*
 * Static helpers that cut substrings from the left, middle or right of a string, plus one that
 * splits an email address at '@'.
 */
using System;

namespace WELVILIA
{
    class StringManager
    {
        public static string[] EmailParsing(string strEmailAddress)
        {
            string[] Addresses = strEmailAddress.Split('@');
            // Exactly one '@' is required: "a@b" gives ["a","b"], while "ab" or "a@b@c" give null.
            if (Addresses.Length != 2)
            {
                return null;
            }
            else
            {
                return Addresses;
            }
        }

        public static string Left(string strSource, int nLength)
        {
            // A length longer than the string returns the whole string instead of throwing.
            if (strSource.Length < nLength)
            {
                return strSource;
            }
            else
            {
                return strSource.Substring(0, nLength);

            }
        }

        public static string Middle(string strSource, int nStartPosition, int nLength)
        {
            if (strSource == "")
            {
                return strSource;
            }
            else
            {
                return strSource.Substring(nStartPosition, nLength);

            }
        }

        public static string Right(string strSource, int nLength)
        {
            if (strSource == "")
            {
                return strSource;
            }
            else
            {
                // Only the empty string is guarded, so nLength must not be greater than the
                // string's length.
                return strSource.Substring(strSource.Length - nLength, nLength);
            }
        }
    }
}
