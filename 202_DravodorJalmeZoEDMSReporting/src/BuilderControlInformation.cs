/// <summary>
/// Shared composite format strings with numbered placeholders; the first two put their values on
/// separate lines.
/// </summary>
internal class BuilderControlInformation
{
    public static readonly string IndexDataOfDocument = "{0}\n от \n {1}";
    public static readonly string InformationAboutDoucment = "{0}\n{1}";
    public static readonly string DayOfExpried = "{0} днiв";
    public static readonly string AboutOfExecuting = "{0}\n";
}
