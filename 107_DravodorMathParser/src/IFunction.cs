namespace Dravodor.MathParser
{
    /// <summary>
    /// Parser is assigned by the evaluator just before Evaluate runs.
    /// </summary>
    public interface IFunction
    {
        string Name { get; }

        IFunction Parser { get; set; }

        /// <summary>
        /// Возвращает результат вычисления выражения
        /// </summary>
        /// <param name="functionText"></param>
        /// <returns></returns>
        Variable Evaluate(string functionText);
    }
}
