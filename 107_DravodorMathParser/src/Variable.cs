/*
 * Holds a typed value, with Int as a boxed int, Float as a boxed double and Date as a boxed
 * DateTime, and implements the arithmetic on it. The operators and Pow choose the result type from
 * the operand types, widening both to double through _ConvertToDouble whenever a Float is
 * involved. The operators, Pow and Abs each return a new Variable without a Name.
 */
using System;

namespace Dravodor.MathParser
{
    public class Variable
    {
        #region Свойства
        /// <summary>
        /// Имя переменной
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Тип переменной
        /// </summary>
        public VariableType ValueType { get; set; }

        /// <summary>
        /// Значение переменной
        /// </summary>
        public object Value { get; set; }

        #endregion

        #region Методы
        #region sta pri
        /// <summary>
        /// Accepts only Int and Float operands; a Date or Unspecified on either side throws. The
        /// unboxing casts require Value's boxed type to match ValueType exactly, so an Int holding
        /// a boxed double throws InvalidCastException.
        /// </summary>
        static void _ConvertToDouble(Variable v1, Variable v2, out double d1, out double d2)
        {
            double double1 = 0.0;
            double double2 = 0.0;
            bool converted1 = false;
            bool converted2 = false;

            #region Конвертация
            if (v1.ValueType == VariableType.Float)
            {
                double1 = (double)v1.Value;
                converted1 = true;
            }
            if (v1.ValueType == VariableType.Int)
            {
                // Int values are unboxed as int and then widened, so the ValueType tag decides
                // which cast is tried.
                double1 = (int)v1.Value;
                converted1 = true;
            }
            if (v2.ValueType == VariableType.Float)
            {
                double2 = (double)v2.Value;
                converted2 = true;
            }
            if (v2.ValueType == VariableType.Int)
            {
                double2 = (int)v2.Value;
                converted2 = true;
            }

            if (!converted1 || !converted2)
                throw new ApplicationException("Не выполнен разбор типизации переменной");
            #endregion

            d1 = double1;
            d2 = double2;
        }
        #endregion
        #region pub
        /// <summary>
        /// Сложение
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Variable operator +(Variable v1, Variable v2)
        {
            // Int + Int stays Int, as in 2+3 = 5; any Float operand makes the sum Float, as in
            // 2+0.5 = 2.5.
            Variable result = new Variable();

            //Если чего-то дробное, то все в дробное пойдет.
            if (v1.ValueType == VariableType.Float || v2.ValueType == VariableType.Float)
            {
                double double1;
                double double2;
                _ConvertToDouble(v1, v2, out double1, out double2);

                double resultDouble = double1 + double2;
                result.Value = resultDouble;
                result.ValueType = VariableType.Float;
            }
            //А тут складывают два целых
            else
            {
                // Both operands are unboxed as int here, so a Date operand throws
                // InvalidCastException.
                int int1 = (int)(v1.Value);
                int int2 = (int)(v2.Value);

                int resultVar = (int1 + int2);
                result.Value = resultVar;
                result.ValueType = VariableType.Int;
            }

            return result;
        }

        /// <summary>
        /// Вычитание
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Variable operator -(Variable v1, Variable v2)
        {
            Variable result = new Variable();

            //Если первая переменная - дата, то возвращаем разницу в днях
            if (v1.ValueType == VariableType.Date)
            {
                // Only Date minus Date is allowed. The difference's whole Days, truncated toward
                // zero and negative when v1 is earlier, becomes an Int, so two Dates 36 hours
                // apart give 1.
                if (v2.ValueType != VariableType.Date)
                    throw new ApplicationException("Не выполнен разбор типизации переменной");
                //Тут может получиться минус на минуз
                int summ = ((DateTime)v1.Value - (DateTime)v2.Value).Days;
                result.Value = summ;
                result.ValueType = VariableType.Int;
            }
            else if (v1.ValueType == VariableType.Float || v2.ValueType == VariableType.Float)
            {
                // A Float on either side widens both, so 2-0.5 = 1.5 Float. A non-Date minus a
                // Date throws either in _ConvertToDouble or at the int cast below.
                double double1;
                double double2;

                _ConvertToDouble(v1, v2, out double1, out double2);

                double subDouble = double1 - double2;
                result.Value = subDouble;
                result.ValueType = VariableType.Float;
            }
            //А тут вычитают два целых
            else
            {
                int int1 = (int)v1.Value;
                int int2 = (int)v2.Value;

                int subInt = int1 - int2;

                result.Value = subInt;
                result.ValueType = VariableType.Int;
            }

            return result;
        }

        /// <summary>
        /// Умножение
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Variable operator *(Variable v1, Variable v2)
        {
            // Follows the same typing rule as addition: 3*4 = 12 Int, and 3*0.5 = 1.5 Float.
            Variable result = new Variable();

            //Если чего-то дробное, то все в дробное пойдет.
            if (v1.ValueType == VariableType.Float || v2.ValueType == VariableType.Float)
            {
                double double1;
                double double2;
                _ConvertToDouble(v1, v2, out double1, out double2);

                double resultDouble = (double1 * double2);
                result.Value = resultDouble;
                result.ValueType = VariableType.Float;
            }
            //А тут умножают два целых
            else
            {
                int int1 = (int)v1.Value;
                int int2 = (int)v2.Value;

                int resultVar = int1 * int2;
                result.Value = resultVar;
                result.ValueType = VariableType.Int;
            }

            return result;
        }

        /// <summary>
        /// Деление
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Variable operator /(Variable v1, Variable v2)
        {
            // Division always widens to double and returns Float, even for exact integers: 7/2 =
            // 3.5 and 6/3 = 2.0.
            Variable result = new Variable();

            double double1;
            double double2;

            _ConvertToDouble(v1, v2, out double1, out double2);

            double resultDouble = double1 / double2;

            // Any non-finite quotient is reported as division by zero: 1/0 gives infinity, 0/0
            // gives NaN, and a quotient too large for double also lands here.
            if (
                double.IsInfinity(resultDouble) ||
                double.IsNaN(resultDouble) ||
                double.IsNegativeInfinity(resultDouble) ||
                double.IsPositiveInfinity(resultDouble)
            )
            {
                throw new ApplicationException(Resource.DivisionByZeroErrorText);
            }

            result.Value = resultDouble;
            result.ValueType = VariableType.Float;

            return result;
        }

        /// <summary>
        /// Возводит в степень, поэтому равно как double
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public Variable Pow(Variable v)
        {
            // The result is always Float, even for Int operands, so 2^3 = 8.0; Date operands throw
            // in _ConvertToDouble.
            double fThis, fFunc;

            _ConvertToDouble(this, v, out fThis, out fFunc);

            double value = Math.Pow(fThis, fFunc);

            return new Variable { Value = value, ValueType = VariableType.Float };
        }

        /// <summary>
        /// Возвращает подвластное модулю значение, например -42 -> 42
        /// </summary>
        /// <returns></returns>
        public Variable Abs()
        {
            // Keeps the operand's type. Math.Abs throws OverflowException for int.MinValue, which
            // has no positive int counterpart, and Date or Unspecified throw
            // NotSupportedException.
            Variable result = new Variable();

            switch (ValueType)
            {
                case VariableType.Int:
                    int valueInt = (int)Value;
                    valueInt = Math.Abs(valueInt);
                    result.ValueType = VariableType.Int;
                    result.Value = valueInt;
                    return result;
                case VariableType.Float:
                    double valueFloat = (double)Value;
                    valueFloat = Math.Abs(valueFloat);
                    result.ValueType = VariableType.Float;
                    result.Value = valueFloat;
                    return result;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Округляет дробную переменную в виде int.
        /// Дата и int остаются неизменными, а float округляется.
        /// —42.28 -> 42
        /// —42.80 -> 43
        /// —42.50 -> 43
        /// окей, почти
        /// </summary>
        /// <returns></returns>
        public Variable Round()
        {
            // Non-Float values are returned as this same instance, not a copy.
            if (ValueType != VariableType.Float)
            {
                return this;
            }
            // Math.Round without a MidpointRounding argument rounds halves to even, so 42.5 gives
            // 42 and 43.5 gives 44, while 42.8 gives 43.
            int roundedInt = (int)Math.Round((double)Value);

            return new Variable() { ValueType = VariableType.Int, Value = roundedInt };
        }
        #endregion
        #endregion
    }
}
