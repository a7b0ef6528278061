/*
 * Reads a literal with no operator or brace character, so it never sees a sign: Int when it fits
 * an int and has no separator, Float for other numbers written with a dot, and null otherwise.
 */
using System;
using System.Linq;

namespace Dravodor.MathParser
{
    class SimpleNumeric
    {
        public Variable Evaluate(string functionText)
        {
            if (functionText.IndexOfAny(ComplexOperationFunction._OperationsAndBraces) >= 0)
                return null;

            Variable result = new Variable();
            // Text without a dot or comma is tried as an int first, so "42" becomes Int, while
            // "3000000000" overflows int and falls through to a Float.
            int integer;
            //Если в строке нет точек, то для разбора целого числа может подойти TryParse
            if (!functionText.Contains('.') && // DecimalSeparator workaround
                !functionText.Contains(',') && 
                int.TryParse(functionText, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out integer))
            {
                result.ValueType = VariableType.Int;
                result.Value = integer;

                return result;
            }

            //Иначе проверяем на дробное с точкой
            else if (functionText.Contains(','))
                return null;

            double resultFloat;

            // A comma anywhere returns null just above, and NumberStyles.Number has no exponent
            // flag, so "2.5" parses but "1e5" does not.
            if (double.TryParse(functionText, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out resultFloat))
            {
                result.ValueType = VariableType.Float;
                result.Value = resultFloat;

                return result;
            }

            return null;
        }
    }
}
