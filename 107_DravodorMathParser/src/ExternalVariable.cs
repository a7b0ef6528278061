using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.MathParser
{
    /// <summary>
    /// Looks up caller variables by exact name.
    /// </summary>
    class ExternalVariable
    {
        Dictionary<string, Variable> _Variables;

        public ExternalVariable(Dictionary<string, Variable> vars)
        {
            _Variables = vars;
        }

        public Variable Evaluate(string functionText)
        {
            //Очевидно, значений переменных еще нет
            if (_Variables == null)
                return null;

            Variable result;
            if (_Variables.TryGetValue(functionText, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Разрешены две или ноль кавычек
        /// </summary>
        /// <param name="accumulatedTextPart"></param>
        /// <returns></returns>
        public bool IsVariableCorrect(string accumulatedTextPart)
        {
            int numberOfQuotes = 0;

            //Пробелы не интерпретируются как кавычки
            if (!string.IsNullOrWhiteSpace(accumulatedTextPart))
            {
                numberOfQuotes = accumulatedTextPart.Count(x => x == '\"');
            }

            if (numberOfQuotes == 0)
                return true;
            //Если кавычки есть, то их должно быть две. Так можно написать, например, "H Mass"+"g"
            if (numberOfQuotes % 2 == 0)
                return true;

            return false;
        }
    }
}
