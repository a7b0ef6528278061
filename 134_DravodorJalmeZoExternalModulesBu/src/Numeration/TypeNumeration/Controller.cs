/*
 * When a category gains the automatic-numbering document category as a parent, ensures that a
 * numerator for that document type exists. OnRowsAdded searches the numerator dictionary for
 * numerators, switched on or not, whose document types include the category. If none is found, it
 * creates one that starts at 1, is switched on and is named from the category's display name.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Numeration.TypeNumeration
{
	/// <summary>Контроллер нумератора на типы документов</summary>
	internal class Controller : IObjectContainerNotifierEx, IDisposable
	{
		SessionHolder _SSH;

		// Конструктор
		public Controller (SessionHolder serverSessionHolder)
		{
			_SSH = serverSessionHolder;
		}

		#region Обработка событий

		// Обработчик создания записей (ссылок)
		public void OnRowsAdded (DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			// Перебираем создаваемые ссылки
			for (int i = 0; i < events.Length; i++)
			{
				// При наследовании категории от документа с автоматической нумерацией
				if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eChildRefCopied
					&& containerTags[i].IsEquals (JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories)
					&& newObjectOIDs[i].IsEquals (Schema.DocumentWithAutomaticNumbering.Category.OID))
				{
					// parentOIDs[i] is the category receiving the new parent link, and the search
					// matches numerators whose DocumentsTypes contain it. TurnedOn is not part of
					// this search, so a switched-off numerator for the type also prevents a new
					// one from being created.
					PropertyRestrictionHelper pr = new PropertyRestrictionHelper (NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag, parentOIDs[i], 4);
					TableRestrictionHelper resctict = new TableRestrictionHelper (4, pr);
					DS.OID[] numerators = _SSH.ObjectDataManager.GetChildren (new DS.OID[] { Schema.NumeratorDictionary.Object.OID },
					                                                          new DS.TPropertyTag[] { NumeratorDictionary.Attributes.Numerators.Tag },
					                                                          (DS.TableRestriction) resctict);
					// A numerator is created only when nothing matches; one or several matches
					// leave the dictionary unchanged.
					if (numerators == null || numerators.Length == 0)
					{
						// The new numerator starts its counter at 1, is switched on and lists only
						// this category, so the first document of this type is numbered 1. Errors
						// are not caught here and reach the caller of OnRowsAdded.
						string nameStr = _SSH.ObjectDataManager.GetObjectDisplayName (parentOIDs[i]);
						// Создание связанного нумератора
						_SSH.ObjectDataManager.CreateObject (Schema.NumeratorDictionary.Object.OID, Schema.NumeratorDictionary.Attributes.Numerators.Tag,
						                                     new DS.ObjectProperty[] {
						                                     	ObjectPropertyBuilder.Create (NumeratorForDocumentsTypes.Category.OID, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
						                                     	ObjectPropertyBuilder.Create (string.Format (Resource.NumeratorName, nameStr), JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
						                                     	ObjectPropertyBuilder.Create(1, Schema.SimpleNumerator.Attributes.Number.Tag),
						                                     	ObjectPropertyBuilder.Create(true, NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag),
						                                     	ObjectPropertyBuilder.Create(new DS.OID[] { parentOIDs[i] }, NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag)});
					}
				}
			}
		}
		
		/// <summary>
		/// Deletion and modification events need no handling.
		/// </summary>
		public void OnRowsDeleted (DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{ }
		
		public void OnRowsModified (DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{ }
		#endregion
		#region IDisposable Members
		public void Dispose ()
		{ }
		#endregion
	}
}
