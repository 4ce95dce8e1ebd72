/*
 * Tests whether one string contains another, ignoring case by uppercasing both strings first.
 */
using System;
using System.Linq;

namespace JDELogAnalyzer
{
    public static class StringExtensions
    {
        public static bool ContainsIgnoreCase(this string target, string value)
        {
            return target.ToUpper().Contains(value.ToUpper());
        }
    }
}
