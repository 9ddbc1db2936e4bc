/*
 * Converts the leading run of decimal, hex or octal digits in a character list into an int,
 * stopping at the first character outside the base. Each decoder pairs a digit helper, which
 * returns -1 for characters it rejects, with a loop that builds the value. The loop reports in a
 * DecodeResult how many characters it consumed and whether the value no longer fits in 32 unsigned
 * bits.
 */
using System;
using System.Collections.Generic;


namespace DalbeVan
{
    public static class NumericParseHelper
    {
        /// <summary>
        /// Yields 0–9 for ASCII digits and -1 otherwise; the decoders treat any negative value as
        /// their stop signal.
        /// </summary>
        public static int GetDigitValue(char c)
        {
            if (c >= '0' && c <= '9')
                return (int) c - '0';
            return -1;
        }

        public static int GetOctalDigitValue(char c)
        {
            if (c >= '0' && c <= '7')
                return (int) c - '0';
            return -1;
        }

        /// <summary>
        /// Accepts both letter cases, so 'b' and 'B' both give 11.
        /// </summary>
        public static int GetHexDigitValue(char c)
        {
            if (c >= '0' && c <= '9')
                return (int) c - '0';
            if (c >= 'A' && c <= 'F')
                return (int) c - 'A' + 10;
            if (c >= 'a' && c <= 'f')
                return (int) c - 'a' + 10;
            return -1;
        }

        /// <summary>
        /// Carries the count of characters a decoder consumed, the value it built and its overflow
        /// flag.
        /// </summary>
        public struct DecodeResult<T>
        {
            public int length { get; private set; }

            public T value { get; private set; }

            public bool overflow { get; private set; }

            public DecodeResult(int length, T value, bool overflow)
                : this()
            {
                if (length < 0)
                    throw new ArgumentOutOfRangeException("length");

                this.length = length;
                this.value = value;
                this.overflow = overflow;
            }
        }

        public static DecodeResult<int> DecodeDecimal<TSubstring>(TSubstring substring)
            where TSubstring : IReadOnlyList<char>
        {
            // left is both the loop index and the consumed count, so it stays 0 when the first
            // character is not a digit, as in "x12".
            int left = 0;

            int result = 0;
            bool overflow = false;

            // Once overflow is set it stays set while later digits are still consumed, so length
            // still covers the whole digit run.
            for (; left < substring.Count; left++)
            {
                int digit = GetDigitValue(substring[left]);

                if (digit < 0)
                    break;

                const int threshold = 429496729; // uint.MaxValue / 10

                // Only values of at least 0x10000000 can go past uint.MaxValue after one more
                // digit, so smaller values skip the exact test.
                if ((result & unchecked((int) 0xF0000000)) != 0)
                {
                    // 429496729 * 10 + 5 equals uint.MaxValue, so a last digit above 5 at that
                    // prefix overflows.
                    if (((uint) result > threshold) ||
                        (result == threshold && digit > 5))
                        overflow = true;
                }

                // A value above int.MaxValue but within uint range still reports no overflow:
                // "4294967295" gives overflow false and a result whose bits read as uint.MaxValue.
                result = (result * 10) + digit;
            }

            return new DecodeResult<int>(left, result, overflow);
        }

        public static DecodeResult<int> DecodeHex<TSubstring>(TSubstring substring)
            where TSubstring : IReadOnlyList<char>
        {
            int left = 0;

            int result = 0;
            bool overflow = false;

            for (; left < substring.Count; left++)
            {
                int digit = GetHexDigitValue(substring[left]);

                if (digit < 0)
                    break;

                // Any set bit in the top nibble would be lost by the next 4-bit shift, so
                // "FFFFFFFF" fits while a ninth digit after it overflows; leading zeros such as
                // "000000001" never trip the test.
                if ((result & unchecked((int) 0xF0000000)) != 0)
                {
                    overflow = true;
                }

                result = (result << 4) + digit;
            }

            return new DecodeResult<int>(left, result, overflow);
        }

        public static DecodeResult<int> DecodeOctal<TSubstring>(TSubstring substring)
            where TSubstring : IReadOnlyList<char>
        {
            int left = 0;

            int result = 0;
            bool overflow = false;

            for (; left < substring.Count; left++)
            {
                int digit = GetOctalDigitValue(substring[left]);

                if (digit < 0)
                    break;

                // Each octal digit shifts by 3, so the top three bits are tested; "37777777777"
                // fits exactly and any twelfth digit after it overflows.
                if ((result & unchecked((int) 0xE0000000)) != 0)
                {
                    overflow = true;
                }

                result = (result << 3) + digit;
            }

            return new DecodeResult<int>(left, result, overflow);
        }
    }
}
