/*
 * Internal contract mapping a category OID to an icon index, plus one fixed index.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.NodeIcons
{
	interface INodeIconsManager
	{
		int GetIconIndex(DS.OID categoryID);
		int IconIndexDepartmentsDictionaryCategoryContainer { get; }
	}
}
