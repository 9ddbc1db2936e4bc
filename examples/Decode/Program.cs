/*
 * Decodes each command-line argument as decimal, hex and octal digits, and prints each result's
 * digit count, value and overflow flag.
 */
using System;


namespace DalbeVan.Examples
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            foreach (string arg in args)
            {
                char[] text = arg.ToCharArray();

                Print(arg, "decimal", NumericParseHelper.DecodeDecimal(text));
                Print(arg, "hex", NumericParseHelper.DecodeHex(text));
                Print(arg, "octal", NumericParseHelper.DecodeOctal(text));
            }
        }

        private static void Print(string arg, string name, NumericParseHelper.DecodeResult<int> result)
        {
            // The value is cast to uint so a result near uint.MaxValue prints as a positive number
            // instead of a negative int.
            Console.WriteLine("{0} as {1}: length {2}, value {3}, overflow {4}",
                arg, name, result.length, (uint) result.value, result.overflow);
        }
    }
}
