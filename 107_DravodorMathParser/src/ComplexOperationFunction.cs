/*
 * Evaluates an expression text recursively into a Variable. Each call trims the text and peels
 * outer braces. It then tries the text in turn as a number, a named variable, a registered
 * function call and a brace-free single-operator expression, returning the first non-null result.
 * Otherwise it splits the text at top-level + and -, or at *, / and ^ if there are none, parses
 * each piece by recursing, applies powers and folds the rest left to right. The variable and
 * function dictionaries given to the constructor are shared by every recursive call, and parse
 * failures throw ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.MathParser
{
    class ComplexOperationFunction : IFunction
    {
        #region Методы
        #region pub
        /// <summary>
        /// vars may be null, since FunctionParser passes null when no variables are given;
        /// ExternalVariable then matches nothing.
        /// </summary>
        public ComplexOperationFunction(Dictionary<string, Variable> vars, Dictionary<string, IFunction> functions)
        {
            _Variables = vars;
            _Functions = functions;
        }

        /// <summary>
        /// Возвращает результат вычисления выражения
        /// </summary>
        /// <param name="functionText"></param>
        /// <returns></returns>
        public Variable Evaluate(string functionText)
        {
            return _Parse(functionText);
        }

        #endregion

        #region pri

        Variable _Parse(string functionText)
        {
            // Trimming first lets " (2+3) " still match the brace and number checks below.
            functionText = functionText.Trim();
            BracesFunction fnb = new BracesFunction();
            //пытаемся распарсить выражение со скобками, возможно убрав их
            string simplifiedText;
            // Recursion peels nested wrapping one layer at a time: "((2+3))" becomes "(2+3)", then
            // "2+3".
            if (fnb.TrimBraces(functionText, out simplifiedText))
            {
                return _Parse(simplifiedText);
            }

            //пробуем разобрать текст как число
            SimpleNumeric fsn = new SimpleNumeric();
            Variable forResult = fsn.Evaluate(functionText);
            if (forResult != null)
                return forResult;

            //пробуем разобрать текст как переменную
            ExternalVariable fev = new ExternalVariable(_Variables);
            // The lookup key is the trimmed text exactly as written, quotes included.
            forResult = fev.Evaluate(functionText);
            if (forResult != null)
                return forResult;

            //пробуем разобрать текст как функцию
            ExternalFunction fext = new ExternalFunction(_Functions, this);
            // Passing this as the main parser makes the function's argument text evaluate with the
            // same variables and functions.
            forResult = fext.Evaluate(functionText);
            if (forResult != null)
                return forResult;

            //пробуем разобрать текст как бинарную операцию
            forResult = _ParseTwoPartsAndSingleOperation(functionText);
            if (forResult != null)
                return forResult;

            //ищем операторы, корректно заключенные в скобки
            string accumulated = string.Empty;
            // varBlocks holds the parsed operands and varOperations the operator between block i
            // and block i+1, so a complete split has one fewer operation than blocks.
            List<Variable> varBlocks = new List<Variable>();
            List<char> varOperations = new List<char>();
            //Сначала сложение и вычитание
            for (int i = 0; i < functionText.Length; i++)
            {
                char testedChar = functionText[i];
                if (testedChar == '+' || testedChar == '-')
                {
                    // A + or - splits only when the text gathered so far has balanced braces and
                    // an even number of double quotes; otherwise it belongs to a bracketed part or
                    // an open quoted name. So "(2-1)*3+4" splits only before 4, and in a quoted
                    // name such as "H-Mass" followed by +2 the inner - is skipped.
                    if (!fnb.IsBracesCorrect(accumulated))
                        accumulated += testedChar.ToString();
                    else if (!fev.IsVariableCorrect(accumulated))
                        accumulated += testedChar.ToString();
                    else
                    {
                        // An empty chunk, from a leading sign as in "-2*3" or two operators in a
                        // row, makes _AddVariableToList throw.
                        _AddVariableToList(testedChar, accumulated, functionText, varBlocks, varOperations);
                        accumulated = string.Empty;
                    }
                }
                else
                {
                    accumulated += testedChar.ToString();
                }
            }
            //Затем остальные
            if (accumulated == functionText)
            {
                // Reached only when the first pass found no top-level + or -, as in "(2+3)*4".
                // Here *, / and ^ split at equal rank, giving the blocks "(2+3)" and "4"; quotes
                // are not checked in this pass.
                accumulated = string.Empty;
                for (int i = 0; i < functionText.Length; i++)
                {
                    char testedChar = functionText[i];
                    if (testedChar == '*' || testedChar == '/' || testedChar == '^')
                    {
                        if (!fnb.IsBracesCorrect(accumulated))
                            accumulated += testedChar.ToString();
                        else
                        {
                            _AddVariableToList(testedChar, accumulated, functionText, varBlocks, varOperations);
                            accumulated = string.Empty;
                        }
                    }
                    else
                    {
                        accumulated += testedChar.ToString();
                    }
                }
            }

            // Text with no top-level operator at all, such as an unknown name "x" or "(2+3)(4)",
            // cannot be broken down further.
            if (accumulated == functionText)
            {
                throw new ApplicationException(string.Format(Resource.UnableToParse, functionText));
            }

            //Все что осталось - отдаем на разбор как есть и записываем в список
            _AddVariableToList('?', accumulated, functionText, varBlocks, varOperations);

            //При этом условии накопленный массив переменных (varBlocks) не будет соответствовать действиям

            if (varOperations.Count != (varBlocks.Count - 1))
            {
                throw new ApplicationException(Resource.InconsistentOperationsAndVariables);
            }

            // Powers bind tightest. Each ^ whose two neighbours are not Dates is folded in place
            // and removed, and i-- rechecks the same slot, so "2^3^2" gives (2^3)^2 = 64 and
            // "2*3^2" gives 2*9 = 18.
            for (int i = 0; i < varOperations.Count; i++)
            {
                if (varOperations[i] == '^' && varBlocks[i].ValueType != VariableType.Date && varBlocks[i + 1].ValueType != VariableType.Date)
                {
                    varBlocks[i] = varBlocks[i].Pow(varBlocks[i + 1]);
                    varBlocks.RemoveAt(i + 1);
                    varOperations.RemoveAt(i);
                    i--;
                }
            }

            forResult = varBlocks[0];
            // Powers are applied first, then operands are folded strictly left to right: "2-3-4" is
            // (2-3)-4 = -5, and "2^3*2" is (2^3)*2 = 16.
            for (int i = 1; i < varBlocks.Count; i++)
            {
                char operation = varOperations[i - 1];
                Variable v1 = varBlocks[i];

                bool date1 = false;
                bool date2 = false;
                if (forResult.ValueType == VariableType.Date)
                    date1 = true;
                if (v1.ValueType == VariableType.Date)
                    date2 = true;

                // Mixing a Date with a non-Date operand throws, naming the left side by its Name
                // or, when it is unnamed, by its value.
                if (date1 != date2)
                {
                    if (date1 || date2)
                    {
                        string variableName = forResult.Name;
                        if (string.IsNullOrEmpty(variableName))
                            variableName = forResult.Value.ToString();
                        throw new ApplicationException(string.Format(Resource.DateNotSupportedOperationText, variableName, operation, v1.Name));
                    }
                }

                switch (operation)
                {
                    case '+':
                        forResult += v1;
                        break;
                    case '-':
                        forResult -= v1;
                        break;
                    case '*':
                        forResult *= v1;
                        break;
                    case '/':
                        forResult /= v1;
                        break;
                    // A ^ still present here had a Date operand, which Pow rejects through
                    // _ConvertToDouble.
                    case '^':
                        forResult = forResult.Pow(v1);
                        break;
                    default:
                        throw new ApplicationException(string.Format(Resource.UnsupportedOperation, operation));
                }
            }
            return forResult;
        }

        /// <summary>
        /// Parses one chunk recursively and appends it, along with its trailing operator unless
        /// operationChar is the '?' marker used for the final chunk. A blank chunk throws, as does
        /// a trailing operator as in "2+". A chunk equal to the whole text also throws, since
        /// parsing it would repeat the same steps forever.
        /// </summary>
        Variable _AddVariableToList(char operationChar, string accumulated, string functionText, List<Variable> varBlocks, List<char> varOperations)
        {
            if (string.IsNullOrWhiteSpace(accumulated))
            {
                //два оператора вместе. Ошибка.
                throw new ApplicationException(string.Format(Resource.UnableToParse, functionText));
            }

            if (functionText == accumulated)
            {
                //Очевидно, не получилось разобрать
                throw new ApplicationException(string.Format(Resource.UnableToParse, functionText));
            }

            Variable fbr = _Parse(accumulated);
            if (fbr == null)
            {
                throw new ApplicationException(string.Format(Resource.UnableToParse, accumulated));
            }
            varBlocks.Add(fbr);

            if (operationChar != '?')
            {
                varOperations.Add(operationChar);
            }

            return fbr;
        }

        /// <summary>
        /// Evaluates both sides recursively, then allows Dates only as Date minus Date, which
        /// yields a whole-day Int; a Date with any other operator, or paired with a non-Date,
        /// throws.
        /// </summary>
        Variable _ParseBinary(string functionLeft, char operation, string functionRight)
        {
            Variable var1 = _Parse(functionLeft);
            if (var1 == null)
            {
                throw new ApplicationException(string.Format(Resource.UnableToParse, functionLeft));
            }

            Variable var2 = _Parse(functionRight);
            if (var2 == null)
            {
                throw new ApplicationException(string.Format(Resource.UnableToParse, functionRight));
            }

            bool date1 = false;
            bool date2 = false;
            if (var1.ValueType == VariableType.Date)
                date1 = true;

            if (var2.ValueType == VariableType.Date)
                date2 = true;

            //Так-то только вычитание даты позволительно-можно
            if (date1 == date2 && date1 == true)
            {
                if (operation != '-')
                    throw new ApplicationException(Resource.OnlySubtractionAvailableWithDates);

                return var1 - var2;
            }

            //Если не (date1 = date2), значит для дат выбрана не та операция, и мы шлем ошибку
            if (date1 != date2 && (date1 || date2))
                throw new ApplicationException(string.Format(Resource.DateNotSupportedOperationText, functionLeft, operation, functionRight));

            Variable forResult = null;
            switch (operation)
            {
                case '+':
                    forResult = var1 + var2;
                    break;
                case '-':
                    forResult = var1 - var2;
                    break;
                case '*':
                    forResult = var1 * var2;
                    break;
                case '/':
                    forResult = var1 / var2;
                    break;
                case '^':
                    forResult = var1.Pow(var2);
                    break;
                default:
                    throw new ApplicationException(string.Format(Resource.UnsupportedOperation, operation));
            }
            return forResult;
        }

        Variable _ParseTwoPartsAndSingleOperation(string functionText)
        {
            if (functionText.Contains('(') || functionText.Contains(')'))
                return null;
            string functionLeft, functionRight;
            int plusCount = 0;
            int operationIndex = -1;

            // Counts distinct operator kinds, not occurrences; the Split below then rejects a
            // repeated operator, so "2+3+4" gives three parts and returns null.
            for (int i = 0; i < _Operations.Length; i++)
            {
                char op = _Operations[i];
                if (functionText.Contains(op))
                {
                    plusCount++;
                    operationIndex = i;
                }
            }

            if (plusCount != 1)
                return null;

            char operation = _Operations[operationIndex];
            string[] arrays = functionText.Split(operation);
            if (arrays.Length != 2)
                return null;
            functionLeft = arrays[0];
            functionRight = arrays[1];

            return _ParseBinary(functionLeft, operation, functionRight);
        }
        #endregion
        #endregion

        #region Данные

        public static char[] _Operations = new char[] { '+', '-', '*', '/', '^' };
        /// <summary>
        /// SimpleNumeric rejects any text containing one of these characters before trying to read
        /// a number.
        /// </summary>
        public static char[] _OperationsAndBraces = new char[] { '+', '-', '*', '/', '^', '(', ')' };
        Dictionary<string, Variable> _Variables;
        Dictionary<string, IFunction> _Functions;
        #endregion

        #region IFunction Members

        public string Name { get; private set; }

        #endregion

        #region IFunction Members


        public IFunction Parser { get; set; }

        #endregion
    }
}
