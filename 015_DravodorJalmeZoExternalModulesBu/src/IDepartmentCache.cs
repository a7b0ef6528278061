using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
	/// <summary>
	/// Интерфейс, предоставляющий методы для работы с подразделениями в кеше
	/// </summary>
	public interface IDepartmentCache : IDisposable
	{
		/// <summary>
		/// Возвращает подразделение сотрудника
		/// </summary>
		OID GetUserDepartment(OID userOID);
	}
}
