using System;
using Ch.Elca.Iiop.Idl;
using DS;

namespace Dravodor.JalmeZo.BusinessLogic
{
	/// <summary>
	/// Интерфейс управления участниками документооборота
	/// </summary>
	public interface IEmployeeManagement
	{
		/// <summary>
		/// Меняет шаблон участника
		/// </summary>
		/// <param name="oid">Участник</param>
		/// <param name="templateOID">Новый шаблон</param>
		/// <param name="publicFolderOIDs">Новые папки участника</param>
		[FirstOverloadSignature]
		void ChangeTemplate(OID oid, OID categoryOID, OID templateOID, params OID[] publicFolderOIDs);

		/// <summary>
		/// Меняет шаблон участника
		/// </summary>
		/// <param name="oid">Участник</param>
		/// <param name="templateOID">Новый шаблон</param>
		/// <param name="optionalRoleOIDs">Атрибут "Роли шаблона, не заполняемые в документах"</param>
		/// <param name="publicFolderOIDs">Новые папки участника</param>
		void ChangeTemplate(OID oid, OID categoryOID, OID templateOID, OID[] optionalRoleOIDs, params OID[] publicFolderOIDs);

		/// <summary>
		/// Формирует папки участника на основе текущего подразделения и шаблона
		/// </summary>
		void ChangeDepartmentFolders(OID oid, OID departmentOID, OID oldTemplateOID, params String[] departmentFoldersUniqueNames);

		/// <summary>
		/// Обновление участника в связи с изменениями в шаблонах участников и подразделениях
		/// </summary>
		void UpdateEmployee(OID employeeOID);

		/// <summary>
		/// Refreshes the template of the employee within the given employee category.
		/// </summary>
		void UpdateTemplate(OID employeeOID, OID employeeCategoryOID);
	}
}
