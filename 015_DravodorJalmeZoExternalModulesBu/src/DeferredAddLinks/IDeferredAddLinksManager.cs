using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeferredAddLinks
{
    /// <summary>
    /// Описывает методы менеджера отложенного добавления ссылоки
    /// </summary> 
    public interface IDeferredAddLinksManager:IDisposable
	{
        /// <summary>
        /// Добавить отложенную ссылку в объект 
        /// </summary>
        /// <param name="objectOID">Добавляемы объект</param>
        /// <param name="containerTag">Свойство, куда добавляется объект</param>
        /// <param name="whereToPutObjectOID">Объект, куда вкладывается объект</param>
		void Add(OID objectOID, TPropertyTag containerTag, OID whereToPutObjectOID);
    }
}
