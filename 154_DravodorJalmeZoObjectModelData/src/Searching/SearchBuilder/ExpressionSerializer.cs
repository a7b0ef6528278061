/*
 * Declares an empty public class in this namespace, with no members.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
    public class ExpressionSerializer
    {
    }
}
