/*
 * Tags a Variable's value kind; Unspecified is the zero default for new Variables.
 */
namespace Dravodor.MathParser
{
    public enum VariableType
    {
        Unspecified = 0,
        Int = 1,
        Float = 2,
        Date = 3,

    }
}
