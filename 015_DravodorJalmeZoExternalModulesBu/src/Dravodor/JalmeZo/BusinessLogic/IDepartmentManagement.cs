using DS;

namespace Dravodor.JalmeZo.BusinessLogic
{
	/// <summary>
	/// Интерфейс управления подразделениями
	/// </summary>
	public interface IDepartmentManagement
	{
		/// <summary>
		/// Создание подразделения
		/// </summary>
		/// <param name="parentOID">Родительское подразделение</param>
		/// <param name="oid">Идентификатор создаваемого подразделения (если не указан — генерируется на стороне ядра)</param>
		/// <param name="categoryOID">Категория</param>
		/// <param name="templateOID">Шаблон</param>
		/// <param name="name">Имя подразделения</param>
		/// <param name="publicFolderOIDs">Головной каталог. Задается списком, так как подразделение может участвовать в нескольких документооборотах</param>
		void Create(OID parentOID, OID oid, OID categoryOID, OID templateOID, string name, params OID[] publicFolderOIDs);

		/// <summary>
		/// Меняет состав подразделений
		/// </summary>
		/// <param name="oid">Идтентификатор подразделения</param>
		void Change(OID oid, OID categoryOID, OID templateOID, params OID[] publicFolderOIDs);

		/// <summary>
		/// Удаление подразделения
		/// </summary>
		void Remove(OID parentOID, OID oid);

		/// <summary>
		/// Обновление подразделения в связи с изменениями в шаблонах подразделений
		/// </summary>
		void UpdateDepartment(OID oidDepartment);
	}

	/// <summary>
	/// Extends department management with an associated user and a licence check.
	/// </summary>
	public interface IDepartmentManagement2 : IDepartmentManagement
	{
		/// <summary>
		/// Returns the OID of the user created for the department.
		/// </summary>
		OID CreateAssociatedUser(OID departmentOID);

		/// <summary>
		/// Возвращает ответ на вопрос о том, что разрешено ли пользователю с лицензией создающему новый департамент добавить ещё один департамент
		/// </summary>
		/// <param name="parentDepartmentID">Идентификатор департамента, в котором создаётся новый</param>
		/// <param name="departmentName">имя создаваемого департамента</param>
		bool DepartmentCreationAllowedByLicense(OID parentDepartmentID, string departmentName);
	}
}
