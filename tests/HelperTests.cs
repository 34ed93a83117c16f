/*
 * Checks the small helper classes with fixed inputs and expected outputs. The cases cover date
 * parsing, e-mail splitting and substring cutting, Korean telephone, postal and business number
 * formatting, VAT rounding, and an encrypt-then-decrypt round trip.
 */
using System;
using Xunit;

namespace WELVILIA.Tests
{
    public class HelperTests
    {
        [Fact]
        public void GetDateTimeReadsStringsOnly()
        {
            ConvertManager objConvert = new ConvertManager();
            Assert.Equal(new DateTime(2024, 3, 15, 9, 30, 0), objConvert.GetDateTime("2024-03-15 09:30:00"));
            // A non-string argument, here the int 20240315, must give default(DateTime) rather
            // than be parsed.
            Assert.Equal(new DateTime(), objConvert.GetDateTime(20240315));
        }

        [Fact]
        public void StringHelpersSplitAndCut()
        {
            Assert.Equal(new[] { "kim", "welvilia.co.kr" }, StringManager.EmailParsing("kim@welvilia.co.kr"));
            Assert.Null(StringManager.EmailParsing("welvilia.co.kr"));
            // Left with a count past the end returns the whole string. Middle takes a zero-based
            // start and a length, so Middle("abcdef", 2, 3) is cde. On an empty string, Middle and
            // Right give empty strings instead of throwing.
            Assert.Equal("ab", StringManager.Left("ab", 5));
            Assert.Equal("cde", StringManager.Middle("abcdef", 2, 3));
            Assert.Equal("ef", StringManager.Right("abcdef", 2));
            Assert.Equal("", StringManager.Middle("", 2, 3));
            Assert.Equal("", StringManager.Right("", 2));
        }

        /// <summary>
        /// Dashes follow the prefix length: 02 takes two digits, 010 and 031 take three, 0130 takes
        /// four. The remaining digits split into groups with four digits last. The prefix 099 and a
        /// three-digit input stay unchanged.
        /// </summary>
        [Theory]
        [InlineData("0212345678", "02-1234-5678")]
        [InlineData("021234567", "02-123-4567")]
        [InlineData("01012345678", "010-1234-5678")]
        [InlineData("0311234567", "031-123-4567")]
        [InlineData("013012345678", "0130-1234-5678")]
        [InlineData("0991234567", "0991234567")]
        [InlineData("021", "021")]
        public void TelephoneNumberIsFormattedByPrefix(string strNumber, string strExpected)
        {
            Assert.Equal(strExpected, UtilManager.FormatedTelephoneNumber(strNumber));
        }

        [Fact]
        public void PostAndBusinessNumbersAreFormatted()
        {
            // A postal number gets a dash after three digits only when it is longer than three.
            // Business numbers split 3-2-5, and shorter inputs keep only the groups they reach:
            // 1234 becomes 123-4.
            Assert.Equal("135-080", UtilManager.FormatedPostNumberType("135080"));
            Assert.Equal("135", UtilManager.FormatedPostNumberType("135"));
            Assert.Equal("123-45-67890", UtilManager.FormatedBusinessNumberType("1234567890"));
            Assert.Equal("123-45", UtilManager.FormatedBusinessNumberType("12345"));
            Assert.Equal("123-4", UtilManager.FormatedBusinessNumberType("1234"));
            Assert.Equal("123", UtilManager.FormatedBusinessNumberType("123"));
        }

        [Fact]
        public void VatRoundsHalfAwayFromZero()
        {
            // The expected values are 10 percent rounded half away from zero. For 25, 2.5 rounds
            // to 3, and -25 gives -3. For GetVATAdded, 5 plus 0.5 is 5.5, which rounds to 6.
            Assert.Equal(3, UtilManager.GetVAT(25));
            Assert.Equal(-3, UtilManager.GetVAT(-25));
            Assert.Equal(6, UtilManager.GetVATAdded(5));
            Assert.Equal(-6, UtilManager.GetVATAdded(-5));
        }

        [Fact]
        public void DesRoundTripsKoreanTextWithEightByteKey()
        {
            // The key is eight characters. A five-character key must make Encrypt throw exactly
            // System.Exception, because Assert.Throws does not accept derived exception types.
            WATCrypt objCrypt = new WATCrypt("wel12345");
            string strSecret = objCrypt.Encrypt("서울 화물 배차 010-1234-5678");
            Assert.NotEqual("서울 화물 배차 010-1234-5678", strSecret);
            // A new instance with the same key decrypts the result, so nothing but the key has to
            // carry over from Encrypt to Decrypt. The Korean text checks that non-ASCII characters
            // survive the round trip.
            Assert.Equal("서울 화물 배차 010-1234-5678", new WATCrypt("wel12345").Decrypt(strSecret));
            Assert.Throws<Exception>(() => new WATCrypt("short").Encrypt("x"));
        }
    }
}
