/*
 * Exposes Variable.Abs and Variable.Round as callable functions whose argument text is first
 * evaluated by the injected Parser.
 */
namespace Dravodor.MathParser.Functions
{
    /// <summary>
    /// Usage: abs(-42) = 42
    /// </summary>
    public class Abs : IFunction
    {
        #region IFunction Members

        public string Name
        {
            get { return "abs"; }
        }

        #endregion

        #region IFunction Members


        public IFunction Parser { get; set; }

        #endregion

        #region IFunction Members


        public Variable Evaluate(string functionText)
        {
            // Parser must be assigned before this call; ExternalFunction sets it to the calling
            // parser, so "abs(2-5)" evaluates "2-5" to -3 and returns 3.
            Variable forEvaluation = Parser.Evaluate(functionText);
            if (forEvaluation == null)
            {
                return null;
            }

            // An Int stays Int and a Float stays Float; a Date argument throws
            // NotSupportedException.
            return forEvaluation.Abs();
        }

        #endregion
    }

    /// <summary>
    /// Usage: round(42.28)
    /// answer: 42
    /// Usage: round(42.80)
    /// answer: 43
    /// </summary>
    public class Round : IFunction
    {
        #region IFunction Members

        public string Name
        {
            get { return "round"; }
        }

        #endregion

        #region IFunction Members


        public IFunction Parser { get; set; }

        #endregion

        #region IFunction Members


        public Variable Evaluate(string functionText)
        {
            Variable forEvaluation = Parser.Evaluate(functionText);
            if (forEvaluation == null)
            {
                return null;
            }

            // Float arguments come back as Int, as in round(2.6) = 3; any other type comes back
            // unchanged.
            var result = forEvaluation.Round();
            return result;
        }

        #endregion
    }
}
