/*
 * Describes the five known parameter types. It turns raw logged values into display text or
 * call-argument text, checks values for emptiness, and removes the naming prefix from item names.
 * The static instances are gathered in All, which ForName searches. Prefixes repeats each
 * name-to-prefix pair as a dictionary, and StripPrefix uses it.
 */
using JDELogAnalyzer.Annotations;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JDELogAnalyzer.Model
{
    internal class BsfnDataType
    {
        public static readonly BsfnDataType String    = new BsfnDataType("STRING", "sz");
        public static readonly BsfnDataType Char      = new BsfnDataType("CHAR", "c");
        public static readonly BsfnDataType MathNumeric = new BsfnDataType("MATH_NUMERIC", "mn");
        public static readonly BsfnDataType JdeDate   = new BsfnDataType("JDEDATE", "jd");
        public static readonly BsfnDataType Id        = new BsfnDataType("ID", "id");

        public static readonly BsfnDataType[] All =
        {
            String,
            Char,
            MathNumeric,
            JdeDate,
            Id
        };

        /// <summary>
        /// Must stay in step with the instances above, because StripPrefix reads only this
        /// dictionary and not the instances.
        /// </summary>
        public static readonly Dictionary<string, string> Prefixes = new Dictionary<string, string>
        {
            { "STRING", "sz" },
            { "CHAR", "c" },
            { "MATH_NUMERIC", "mn" },
            { "JDEDATE", "jd" },
            { "ID", "id" }
        };

        public BsfnDataType([NotNull] string name, [NotNull] string prefix)
        {
            Name = name;
            Prefix = prefix;
        }

        [NotNull]
        public string Name { get; }

        [NotNull]
        public string Prefix { get; }

        /// <summary>
        /// Names are compared exactly and case-sensitively, and an unknown name gives null.
        /// </summary>
        public static BsfnDataType ForName(string name)
        {
            return All.FirstOrDefault(bsfnDataType => bsfnDataType.Name == name);
        }

        /// <summary>
        /// STRING and JDEDATE values get double quotes and CHAR values get single quotes, so
        /// ("CHAR", "Y") gives 'Y'. Every other type, known or not, comes back unchanged.
        /// </summary>
        public static string ToDisplayString(string type, string value)
        {
            switch (type)
            {
                case "STRING":
                case "JDEDATE":
                    return "\"" + value + "\"";
                case "CHAR":
                    return "'" + value + "'";
                default:
                    return value;
            }
        }

        /// <summary>
        /// Text types are empty when null or "". Every other type, including unknown names, is empty
        /// when null, "" or a number equal to zero, read with the invariant culture; non-numeric
        /// text is not empty.
        /// </summary>
        public static bool IsValueEmpty(string type, string value)
        {
            switch (type)
            {
                case "STRING":
                case "JDEDATE":
                case "CHAR":
                    return string.IsNullOrEmpty(value);
                default:
                    return string.IsNullOrEmpty(value)
                           || decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number) && number == 0;
            }
        }

        /// <summary>
        /// Every type other than the three text types, including ID and unknown names, becomes a
        /// MathNumeric constructor call. For example, ("MATH_NUMERIC", "12.5") gives new
        /// MathNumeric(12.5).
        /// </summary>
        public static string ToBssvArgument(string type, string value)
        {
            switch (type)
            {
                case "STRING":
                case "JDEDATE":
                case "CHAR":
                    return "\"" + value + "\"";
                default:
                    return "new MathNumeric(" + value + ")";
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type missing from Prefixes. Otherwise it removes one
        /// leading prefix, so ("STRING", "szName") gives Name, and an item without the prefix comes
        /// back as is.
        /// </summary>
        public static string StripPrefix(string type, string item)
        {
            string prefix = Prefixes[type];
            return item.StartsWith(prefix) ? item.Substring(prefix.Length) : item;
        }
    }
}
