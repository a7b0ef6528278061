using System;
using System.Linq;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TaskHiddenProps
{
	/// <summary>
	/// Copies a fixed set of document attributes and returns them under the hidden-information tags
	/// used for tasks.
	/// </summary>
	internal class TaskHiddenProperties : ITaskHiddenProperties
	{
		/// <summary>
		/// Менеджер данных с объектами
		/// </summary>
		private IObjectDataManager _Obj;



		// ---
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="obj">Менеджер данных с объектами</param>
		public TaskHiddenProperties(IObjectDataManager obj)
		{
			if (obj == null) throw new ArgumentNullException("obj");

			_Obj = obj;
		}


		/// <summary>
		/// Незримый список тегов
		/// </summary>
		/// <remarks>
		/// Порядок списка определяет порядок возвращаемых свойств в <see cref="GetTaskHiddenDocumentProperties"/>
		/// </remarks>
		private static readonly TPropertyTag[] _Tags = new TPropertyTag[] {
				Document.Attributes.RegDate.Tag,
				Document.Attributes.RegNumber.Tag,
				PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT,
				PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT,
				PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE,
		};


		/// <summary>
		/// Получение информации о незримых свойствах документа задачи
		/// </summary>
		/// <param name="documentID">Идентификатор документа</param>
		/// <returns>Массив незримых свойств</returns>
		/// <remarks>
		/// Возвращаемый массив не обязательно будет содержать все сообщаемые свойства и количество элементов может быть от 0 до количества запрашиваемых тегов
		/// </remarks>
		public ObjectProperty[] GetTaskHiddenDocumentProperties(OID documentID)
		{
			// One call fetches all five tags; the result is indexed by position, matching the
			// order of _Tags.
			ObjectProperty[] props = _Obj.GetProperties(documentID, _Tags);

			// A null result means the document does not exist, as opposed to a property merely
			// being unset.
			if (props == null)
				throw new ObjectNotExists("documentID:" + documentID.ToStringRepresentation());

			
			// ---
			List<ObjectProperty> hiddenProps = new List<ObjectProperty>(_Tags.Length);

			// An unset property comes back with a tag that differs from the requested one, so each
			// slot is compared before use; skipped slots make the result shorter, from 0 up to 5
			// items.
			if (_Tags[0].IsEquals(props[0].PropertyTag))
			{
                ObjectProperty prop = props[0];

				// The tag is renamed in place, so the value stays as read and only its identity
				// changes.
				prop.PropertyTag = PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationDate;

				hiddenProps.Add(prop);
			}
			if (_Tags[1].IsEquals(props[1].PropertyTag))
			{
				ObjectProperty prop = props[1];

				prop.PropertyTag = PropertyTags.EDMS_HiddenDocumentInformation.HiddenRegistrationNumber;

				hiddenProps.Add(prop);
			}
            if (_Tags[2].IsEquals(props[2].PropertyTag))
			{
                ObjectProperty prop = props[2];

				prop.PropertyTag = PropertyTags.EDMS_HiddenDocumentInformation.HiddenKorrespondent;

				hiddenProps.Add(prop);
			}
			if (_Tags[3].IsEquals(props[3].PropertyTag))
			{
                ObjectProperty prop = props[3];

				prop.PropertyTag = PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentContent;

				hiddenProps.Add(prop);
			}
			if (_Tags[4].IsEquals(props[4].PropertyTag))
			{
				ObjectProperty prop = props[4];

				// The incoming-letter source number is published under the document-index hidden
				// tag.
				prop.PropertyTag = PropertyTags.EDMS_HiddenDocumentInformation.HiddenDocumentIndex;

				hiddenProps.Add(prop);
			}


			// ---
			return hiddenProps.ToArray();
		}
	}
}
