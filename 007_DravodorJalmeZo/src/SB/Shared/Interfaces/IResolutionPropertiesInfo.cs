using DS;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
	/// <summary>Описывает методы и свойства, которые предоставляет внешний модуль SolutionBuilder для работы с резолюциями</summary>
	public interface IResolutionPropertiesInfo
	{
		/// <summary>Идентификатор категории поручений</summary>
		OID ResolutionCategoryID { get; }
	}
}
