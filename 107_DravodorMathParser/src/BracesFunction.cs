/*
 * Strips one pair of outer parentheses from an expression text and checks parenthesis balance,
 * both by keeping a running count of opens minus closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.MathParser
{
    class BracesFunction
    {
        /// <summary>
        /// Removes the first and last characters only when they are "(" and ")" and what remains is
        /// still balanced, so "(a)+(b)" is rejected because its inside "a)+(b" drops below zero;
        /// empty, blank or unwrapped text returns false with a null output.
        /// </summary>
        public bool TrimBraces(string functionText, out string simplifiedFunctionText)
        {
            bool result = false;
            simplifiedFunctionText = null;
            if (string.IsNullOrWhiteSpace(functionText)) return result;
            if (functionText.StartsWith("(") && functionText.EndsWith(")"))
            {
                functionText = functionText.Remove(0, 1);
                functionText = functionText.Remove(functionText.Length - 1, 1);
                if (IsBracesCorrect(functionText))
                {
                    result = true;
                    simplifiedFunctionText = functionText;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Проверяет корректность скобок
        /// </summary>
        /// <param name="functionText"></param>
        /// <returns></returns>
        public bool IsBracesCorrect(string functionText)
        {
            if (!functionText.Contains('(') && !functionText.Contains(')'))
                return true;
            int balance = 0;
            for (int i = 0; i < functionText.Length; i++)
            {
                char c = functionText[i];
                if (c == '(')
                    balance++;
                else if (c == ')')
                    balance--;

                // A close before its matching open, as in ")(", fails here even though the final
                // count would be zero.
                if (balance < 0)
                    return false;
            }

            if (balance != 0)
                return false;
            return true;
        }
    }
}
