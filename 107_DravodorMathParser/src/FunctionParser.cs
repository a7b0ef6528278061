using System.Collections.Generic;

namespace Dravodor.MathParser
{
    /// <summary>
    /// Разбирает математические формулы
    /// </summary>
    public class FunctionParser
    {
        #region Методы
        #region pub
        /// <summary>
        /// The function table is shared by every evaluation and keyed by the exact text before '('.
        /// </summary>
        public FunctionParser(Dictionary<string, IFunction> functions)
        {
            _Functions = functions;
        }

        /// <summary>
        /// Возвращает результат вычисления выражения
        /// </summary>
        /// <param name="functionText"></param>
        /// <returns></returns>
        /// <exception cref="System.ApplicationException">Не получилось распарсить функцию</exception>
        public Variable Evaluate(string functionText, Variable[] vars)
        {
            //Если массив Variable != null, загоняем его в словарь
            Dictionary<string, Variable> varsDict = null;
            // With duplicate names the last Variable wins; null or empty arrays leave lookups
            // returning null.
            if (vars != null && vars.Length > 0)
            {
                varsDict = new Dictionary<string, Variable>();
                foreach (Variable var in vars)
                {
                    varsDict[var.Name] = var;
                }
            }

            // A new evaluator per call, so variables never carry over between evaluations.
            ComplexOperationFunction fco = new ComplexOperationFunction(varsDict, _Functions);
            return fco.Evaluate(functionText);
        }
        #endregion
        #endregion

        #region Данные
        Dictionary<string, IFunction> _Functions;
        #endregion
    }
}
