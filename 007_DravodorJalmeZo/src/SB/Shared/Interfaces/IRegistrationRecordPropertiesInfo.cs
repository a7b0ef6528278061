/*
 * Exposes property tags for a registration record's creation date, department, registrator and
 * registration number.
 */
using DS;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
	public interface IRegistrationRecordPropertiesInfo
	{
		TPropertyTag DateCreation { get; }
		TPropertyTag Department { get; }
		TPropertyTag Registrator { get; }
		TPropertyTag RegNumber { get; }
	}
}
