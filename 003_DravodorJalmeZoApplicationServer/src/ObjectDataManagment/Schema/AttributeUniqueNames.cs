/*
 * Holds the unique name of the display name attribute as a compile-time constant.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema
{
    public class AttributeUniqueNames
    {
		public const string DisplayName		=	"Display name";
    }
}
