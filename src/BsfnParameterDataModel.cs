/*
 * Holds one business-function parameter row: its type, its item name, and its input and output
 * values as strings.
 */
using System;
using System.Runtime.CompilerServices;
using JDELogAnalyzer.Annotations;
using JDELogAnalyzer.Model;

namespace JDELogAnalyzer
{
    public class BsfnParameterDataModel
    {
        public BsfnParameterDataModel(string type, string item, string inputValue, string outputValue)
        {
            Type = type;
            Item = item;
            InputValue = inputValue;
            OutputValue = outputValue;
        }

        public string Type { get; set; }
        public string Item { get; set; }
        public string InputValue { get; set; }
        public string OutputValue { get; set; }
        /// <summary>
        /// Emptiness is judged by BsfnDataType according to the parameter's type, not by a plain
        /// string test.
        /// </summary>
        public bool IsInputEmpty => BsfnDataType.IsValueEmpty(Type, InputValue);
        
    }
}
