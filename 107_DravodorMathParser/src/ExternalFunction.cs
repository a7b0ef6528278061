using System;
using System.Collections.Generic;

namespace Dravodor.MathParser
{
    /// <summary>
    /// Resolves "name(args)" against the caller's function table.
    /// </summary>
    class ExternalFunction
    {
        Dictionary<string, IFunction> _Functions;
        IFunction _MainParser;

        public ExternalFunction(Dictionary<string, IFunction> functions, IFunction mainParser)
        {
            _Functions = functions;
            _MainParser = mainParser;
        }

        public Variable Evaluate(string functionText)
        {
            //Если строка с функцией не заканчивается на знак закрывающейся скобки - сразу выкидываем со словами:
            if (!functionText.EndsWith(")"))
                return null;

            //Например, sin(x*(2+4))
            int bracesOpen = functionText.IndexOf('(');

            //Если открывающаяся скобка стоит в позиции 0, или открывающаяся скобка последняя - выкидываем
            if (bracesOpen > 0 && bracesOpen != functionText.Length - 1)
            {
                //Теперь проверяем функцию на наличие в словаре функций
                string funcName = functionText.Substring(0, bracesOpen);

                IFunction externalFunction;

                if (_Functions.TryGetValue(funcName, out externalFunction))
                {
                    //stuff after braces open, exclude function name and closing brace
                    string valueParams = functionText.Substring(bracesOpen + 1, functionText.Length - funcName.Length - 2);

                    BracesFunction fb = new BracesFunction();
                    // Rejects texts like "f(1)+g(2)" whose last ')' does not close the first '('.
                    if (!fb.IsBracesCorrect(valueParams))
                        return null;

                    // Each call rebinds the shared function instance to this evaluator, so
                    // arguments can hold any expression.
                    externalFunction.Parser = _MainParser;

                    return externalFunction.Evaluate(valueParams);
                }
            }
            return null;
        }
    }
}
