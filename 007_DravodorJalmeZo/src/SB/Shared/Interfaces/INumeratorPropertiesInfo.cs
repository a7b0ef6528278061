/*
 * Exposes property tags for a numerator's number, reserved numbers, priority numbers and document
 * types.
 */
using DS;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
	public interface INumeratorPropertiesInfo
	{
		TPropertyTag Number { get; }
		TPropertyTag ReservedNumbers { get; }
		TPropertyTag PriorityNumbers { get; }
		TPropertyTag DocumentsTypes { get; }
	}
}
