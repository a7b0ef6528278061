using System;
using DS;

namespace Dravodor.JalmeZo.BusinessLogic
{
	/// <summary>
	/// Интерфейс, предоставляющий типизированный доступ к ядру
	/// </summary>
	public interface IBusinessLogic2: IDisposable
	{
		/// <summary>
		/// Typed access to employee management and department management through the same core
		/// object.
		/// </summary>
		IEmployeeManagement EmployeeManagement { get; }
		/// <summary>
		/// Departments are managed through IDepartmentManagement. IDepartmentManagement2 extends
		/// it.
		/// </summary>
		IDepartmentManagement DepartmentManagement { get; }

		/// <summary>
		/// Возвращает все дочерние объекты по отношению к заданному списку
		/// </summary>
		OID[] GetAllInheritedChildren(OID[] parentOIDs);

		/// <summary>
		/// Меняет владельца у документа
		/// </summary>
		void RecursiveChangeOwner(OID document, OID newOwner, OID newParent, params TPropertyTag[] skipContainerTags);
	}
}
