/*
 * Formats digit strings for display by inserting hyphens, and does 10% VAT arithmetic on long
 * amounts. Telephone numbers are grouped according to their leading prefix, and postal and
 * business registration numbers have fixed group widths. FormatedTelephoneNumber chooses the
 * prefix width and passes the number to one of the TelephoneNumberType methods. Each of those
 * splits the remaining digits by length using StringManager's Left, Middle and Right.
 */
using System;

namespace WELVILIA
{
    class UtilManager
    {
        public static string FormatedTelephoneNumber(string strTelephoneNumber)
        {
            if (strTelephoneNumber.Length >= 4)
            {
                switch (StringManager.Left(strTelephoneNumber, 3))
                { 
                    // 031-000-0000
                    case "031":
                    case "032":
                    case "033":
                    case "041":
                    case "042":
                    case "043":
                    case "051":
                    case "052":
                    case "053":
                    case "054":
                    case "055":
                    case "061":
                    case "062":
                    case "063":
                    case "064":
                    case "010":
                    case "011":
                    case "016":
                    case "017":
                    case "018":
                    case "019":
                    case "070":
                        // For three-digit prefixes, "0312345678" (10 characters) becomes
                        // "031-234-5678" and "01012345678" (11) becomes "010-1234-5678".
                        return TelephoneNumberType_3_x_4(strTelephoneNumber);

                    // 02-000-0000
                    default:
                        // Unlisted prefixes land here. No three-digit case starts with "02", so
                        // every number beginning with "02" reaches this check.
                        if (StringManager.Left(strTelephoneNumber, 2) == "02")
                        {
                            return TelephoneNumberType_2_x_4(strTelephoneNumber);
                        }
                        // break leaves the switch so the "0130" check still runs; "013" is not a
                        // listed case, so such numbers arrive here.
                        break;
                }

                // 0130-000-0000
                if (StringManager.Left(strTelephoneNumber, 4) == "0130")
                    return TelephoneNumberType_4_x_4(strTelephoneNumber);
            }
            
            // Numbers with other prefixes, and any number shorter than four characters, come back
            // unchanged.
            return strTelephoneNumber;
        }

        /// <summary>
        /// 02-XXXX-XXXX
        /// 
        /// 2자리(02-XXXX-XXXX)
        /// </summary>
        /// <param name="strTelephoneNumber"></param>
        /// <returns></returns>
        public static string TelephoneNumberType_2_x_4(string strTelephoneNumber)
        {
            // The last four digits form the final group and the middle takes the rest:
            // "0212345678" (10) gives "02-1234-5678", and a 9-character number gets a three-digit
            // middle.
            if (strTelephoneNumber.Length >= 9)
            {
                string str1 = StringManager.Left(strTelephoneNumber, 2);
                string str2 = StringManager.Middle(strTelephoneNumber, 2, strTelephoneNumber.Length - 6);
                string str3 = StringManager.Right(strTelephoneNumber, 4);

                return str1 + "-" + str2 + "-" + str3;
            }
            else if (strTelephoneNumber.Length >= 5 && strTelephoneNumber.Length < 9)
            {
                // For 5 to 8 characters the middle is fixed at three digits and the tail takes
                // what is left, so "0212345" (7) gives "02-123-45".
                string str1 = StringManager.Left(strTelephoneNumber, 2);
                string str2 = StringManager.Middle(strTelephoneNumber, 2, 3);
                string str3 = StringManager.Right(strTelephoneNumber, strTelephoneNumber.Length - 5);

                return str1 + "-" + str2 + "-" + str3;
            }
            else if (strTelephoneNumber.Length >= 2 && strTelephoneNumber.Length < 5)
            {
                // For 2 to 4 characters only one hyphen goes in, so "021" gives "02-1".
                string str1 = StringManager.Left(strTelephoneNumber, 2);
                string str2 = StringManager.Right(strTelephoneNumber, strTelephoneNumber.Length - 2);

                return str1 + "-" + str2;
            }
            else if (strTelephoneNumber.Length > 2)
            {
                return strTelephoneNumber;
            }

            return strTelephoneNumber;
        }

        /// <summary>
        /// 000-XXXX-XXXX
        /// 
        /// 3자리(031-XXXX-XXXX, 070|010|011|016|017|018|019-XXXX-XXXX)
        /// </summary>
        /// <param name="strTelephoneNumber"></param>
        /// <returns></returns>
        public static string TelephoneNumberType_3_x_4(string strTelephoneNumber)
        {
            // The same scheme with a three-digit prefix: from 10 characters up, the tail is four
            // digits and the middle is the length minus 7.
            if (strTelephoneNumber.Length >= 10)
            {
                string str1 = StringManager.Left(strTelephoneNumber, 3);
                string str2 = StringManager.Middle(strTelephoneNumber, 3, strTelephoneNumber.Length - 7);
                string str3 = StringManager.Right(strTelephoneNumber, 4);

                return str1 + "-" + str2 + "-" + str3;
            }
            else if (strTelephoneNumber.Length >= 7 && strTelephoneNumber.Length < 10)
            {
                string str1 = StringManager.Left(strTelephoneNumber, 3);
                string str2 = StringManager.Middle(strTelephoneNumber, 3, 3);
                // For 7 to 9 characters the middle is fixed at three digits, so "0311234" gives
                // "031-123-4".
                string str3 = StringManager.Right(strTelephoneNumber, strTelephoneNumber.Length - 6);

                return str1 + "-" + str2 + "-" + str3;
            }
            else if (strTelephoneNumber.Length >= 3 && strTelephoneNumber.Length < 7)
            {
                string str1 = StringManager.Left(strTelephoneNumber, 3);
                string str2 = StringManager.Right(strTelephoneNumber, strTelephoneNumber.Length - 3);

                return str1 + "-" + str2;
            }
            else if (strTelephoneNumber.Length > 3)
            {
                return strTelephoneNumber;
            }
            
            return strTelephoneNumber;
        }

        /// <summary>
        /// 0000-XXXX-XXXX
        /// 
        /// 4자리(0130-XXXX-XXXX)
        /// </summary>
        public static string TelephoneNumberType_4_x_4(string strTelephoneNumber)
        {
            // With a four-digit prefix, "013012345678" (12) gives "0130-1234-5678". For 8 to 11
            // characters the middle is three digits, so "01301234" gives "0130-123-4".
            if (strTelephoneNumber.Length >= 12)
            {
                string str1 = StringManager.Left(strTelephoneNumber, 4);
                string str2 = StringManager.Middle(strTelephoneNumber, 4, strTelephoneNumber.Length - 8);
                string str3 = StringManager.Right(strTelephoneNumber, 4);

                return str1 + "-" + str2 + "-" + str3;
            }
            else if (strTelephoneNumber.Length >= 8 && strTelephoneNumber.Length < 12)
            {
                string str1 = StringManager.Left(strTelephoneNumber, 4);
                string str2 = StringManager.Middle(strTelephoneNumber, 4, 3);
                string str3 = StringManager.Right(strTelephoneNumber, strTelephoneNumber.Length - 7);

                return str1 + "-" + str2 + "-" + str3;
            }
            else if (strTelephoneNumber.Length >= 5 && strTelephoneNumber.Length < 8)
            {
                string str1 = StringManager.Left(strTelephoneNumber, 4);
                string str2 = StringManager.Right(strTelephoneNumber, strTelephoneNumber.Length - 4);

                return str1 + "-" + str2;
            }
            else if (strTelephoneNumber.Length > 4)
            {
                return strTelephoneNumber;
            }
            
            return strTelephoneNumber;
        }

        public static string FormatedPostNumberType(string strPostNumber)
        {
            // 우편번호
            if (strPostNumber.Length > 3)
            {
                // Splits after the third character, so "123456" gives "123-456"; three characters
                // or fewer are returned unchanged.
                string str1 = StringManager.Left(strPostNumber, 3);
                string str2 = StringManager.Right(strPostNumber, strPostNumber.Length - 3);

                return str1 + "-" + str2;
            }
            else if (strPostNumber.Length <= 3)
            {
                return strPostNumber;
            }

            return strPostNumber;
        }

        public static string FormatedBusinessNumberType(string strBusinessNumber)
        {
            // 사업자등록번호
            if (strBusinessNumber.Length > 5)
            {
                // Groups as 3, 2 and the rest, so "1234567890" gives "123-45-67890". Four or five
                // characters give 3 and the rest, so "12345" gives "123-45".
                string str1 = StringManager.Left(strBusinessNumber, 3);
                string str2 = StringManager.Middle(strBusinessNumber, 3, 2);
                string str3 = StringManager.Right(strBusinessNumber, strBusinessNumber.Length - 5);

                return str1 + "-" + str2 + "-" + str3;
            }
            else if(strBusinessNumber.Length > 3 && strBusinessNumber.Length < 6)
            {
                string str1 = StringManager.Left(strBusinessNumber, 3);
                string str2 = StringManager.Middle(strBusinessNumber, 3, strBusinessNumber.Length - 3);

                return str1 + "-" + str2;
            }
            else if (strBusinessNumber.Length <= 3)
            {
                return strBusinessNumber;
            }

            return strBusinessNumber;
        }

        public static long GetVAT(long intFee)
        {
            // Computes 10% as a double and rounds halves away from zero: 1005 gives 100.5, which
            // rounds to 101. Negative amounts round the same way, so -1005 gives -101.
            double VAT = intFee * 0.1;

            return (long)(Math.Round(VAT, 0, MidpointRounding.AwayFromZero));
        }

        public static long GetVATAdded(long intFee)
        { 
            // Multiplies by 1.1 directly instead of adding GetVAT: 1005 gives 1105.5, which rounds
            // to 1106.
            double added = intFee * 1.1;
            return (long)(Math.Round(added, 0, MidpointRounding.AwayFromZero));
        }
    }
}
