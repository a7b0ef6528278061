/*
 * Names the long constants 0 and -1, which callers embed at compile time.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core
{
    public static class DocVersion
    {
        public const long DocVersion0 = 0;

        public const long DocVersionMinusOne = -1;
    }
}
