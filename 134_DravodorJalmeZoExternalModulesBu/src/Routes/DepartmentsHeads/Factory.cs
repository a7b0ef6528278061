/*
 * Declares an empty class named Factory with no members.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
	class Factory
	{
	}
}
