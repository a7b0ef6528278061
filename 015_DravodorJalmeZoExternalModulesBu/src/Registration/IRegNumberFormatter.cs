/*
 * Declares CreateNumbers, which takes any number of document OIDs and returns strings.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    public interface IRegNumberFormatter
    {
        string[] CreateNumbers(params OID[] documentsOIDs);
    }
}
