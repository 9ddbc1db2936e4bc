/*
 * Checks NumericParseHelper's digit-value lookups and its three decoders, which read chars from
 * arrays, lists or array segments and return a length, a value and an overflow flag. A helper maps
 * a base name to the matching decoder so the data-driven cases can share one test body. The cases
 * expect decoding to stop at the first char that is not a digit of the base, with length counting
 * only the digits read. They also expect overflow to be flagged only once the value passes
 * uint.MaxValue.
 */
using System;
using System.Collections.Generic;
using Xunit;


namespace DalbeVan.Tests
{
    public class NumericParseHelperTests
    {
        private static NumericParseHelper.DecodeResult<int> Decode(string kind, string text)
        {
            char[] chars = text.ToCharArray();

            switch (kind)
            {
                case "decimal":
                    return NumericParseHelper.DecodeDecimal(chars);
                case "hex":
                    return NumericParseHelper.DecodeHex(chars);
                // Any kind other than "decimal" or "hex" is decoded as octal.
                default:
                    return NumericParseHelper.DecodeOctal(chars);
            }
        }

        [Fact]
        public void DigitValuesInEachBase()
        {
            Assert.Equal(9, NumericParseHelper.GetDigitValue('9'));
            Assert.Equal(-1, NumericParseHelper.GetDigitValue('a'));
            Assert.Equal(7, NumericParseHelper.GetOctalDigitValue('7'));
            Assert.Equal(-1, NumericParseHelper.GetOctalDigitValue('8'));
            Assert.Equal(9, NumericParseHelper.GetHexDigitValue('9'));
            Assert.Equal(11, NumericParseHelper.GetHexDigitValue('b'));
            Assert.Equal(15, NumericParseHelper.GetHexDigitValue('F'));
            Assert.Equal(-1, NumericParseHelper.GetHexDigitValue('g'));
        }

        [Fact]
        public void DecodeDecimalReadsACharArray()
        {
            var result = NumericParseHelper.DecodeDecimal("12345".ToCharArray());

            Assert.Equal(5, result.length);
            Assert.Equal(12345, result.value);
            Assert.False(result.overflow);
        }

        [Fact]
        public void DecodeHexReadsAList()
        {
            var result = NumericParseHelper.DecodeHex(new List<char>("1aF"));

            Assert.Equal(3, result.length);
            Assert.Equal(0x1AF, result.value);
            Assert.False(result.overflow);
        }

        [Fact]
        public void DecodeOctalReadsASegment()
        {
            // The segment skips the leading 'x' and spans 3 chars, so only 755 is read: 7*64 + 5*8
            // + 5 = 493.
            var result = NumericParseHelper.DecodeOctal(new ArraySegment<char>("x755".ToCharArray(), 1, 3));

            Assert.Equal(3, result.length);
            Assert.Equal(493, result.value);
            Assert.False(result.overflow);
        }

        /// <summary>
        /// In "1fg", 'f' is a hex digit and 'g' is not, giving length 2 and 0x1F = 31; in "178",
        /// the 8 ends the octal run, giving 1*8 + 7 = 15.
        /// </summary>
        [Theory]
        [InlineData("decimal", "12a", 2, 12)]
        [InlineData("decimal", "", 0, 0)]
        [InlineData("hex", "1fg", 2, 31)]
        [InlineData("hex", "g1", 0, 0)]
        [InlineData("hex", "", 0, 0)]
        [InlineData("octal", "178", 2, 15)]
        [InlineData("octal", "", 0, 0)]
        public void StopsAtTheFirstNonDigit(string kind, string text, int length, int value)
        {
            var result = Decode(kind, text);

            Assert.Equal(length, result.length);
            Assert.Equal(value, result.value);
            Assert.False(result.overflow);
        }

        /// <summary>
        /// In each base, the largest case that does not overflow is the digit string for
        /// uint.MaxValue; one more, or an extra digit, must set overflow, while length still counts
        /// every digit in the text.
        /// </summary>
        [Theory]
        [InlineData("decimal", "4294967295", false)]
        [InlineData("decimal", "4294967296", true)]
        [InlineData("decimal", "42949672950", true)]
        [InlineData("hex", "FFFFFFFF", false)]
        [InlineData("hex", "100000000", true)]
        [InlineData("octal", "37777777777", false)]
        [InlineData("octal", "40000000000", true)]
        public void OverflowsPastUIntMaxValue(string kind, string text, bool overflow)
        {
            var result = Decode(kind, text);

            Assert.Equal(text.Length, result.length);
            Assert.Equal(overflow, result.overflow);
            // The value is checked only when no overflow is expected, and it is compared as uint
            // because uint.MaxValue does not fit in an int.
            if (!overflow)
                Assert.Equal(uint.MaxValue, (uint) result.value);
        }
    }
}
