using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates
{
    /// <summary>
    /// Интерфейс для работы с шаблонами word-файлов
    /// </summary>
    public interface IWordTemplateManager : IDisposable
    {
		/// <summary>
		/// Заполняет шаблон данными
		/// </summary>
		/// <param name="documentID">OID word-файла, в котором будут поля/закладки</param>
		/// <param name="templateID">OID шаблона, который можно использовать</param>
		/// <param name="containerTag">поле шаблона, в котором лежат поля/закладки для замены</param>
		/// <param name="contentsRestriction">ограничения, накладываемые на табличные поля (Contents)</param>
		/// <returns>готовый word-файл</returns>
		StreamEx FillTemplate(OID documentID, OID templateID, TPropertyTag containerTag, TableRestriction contentsRestriction);
		/// <summary>
		/// Заполняет шаблон данными
		/// </summary>
		/// <param name="documentOID">OID документа</param>
		/// <param name="templateOID">OID шаблона, который можно использовать</param>
		/// <param name="wordFileOID">OID word-файла, в котором будут поля/закладки</param>
		/// <param name="containerTag">поле шаблона, в котором лежат поля/закладки для замены</param>
		/// <param name="contentsRestriction">ограничения, накладываемые на табличные поля (Contents)</param>
		StreamEx FillTemplate2(OID documentOID, OID templateOID, OID wordFileOID, TPropertyTag containerTag, TableRestriction contentsRestriction);
    }
}
