/*
 * Manages priority-number objects kept in a numerator's PriorityNumbers table. Each
 * CreatePriorityNumber overload adds an entry with the PriorityNumber category, the number's text
 * as its display name and the number in Number. GetPriorityNumber takes the first entry in Number
 * sort order, reads it and deletes it, so each stored number is handed out once. All reads and
 * writes go through the session's ObjectDataManager.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
    using System.Linq;
    using System.Collections.Generic;

	using DS;
	using static ApplicationServer.Converters.Properties;
	using ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
	using ApplicationServer;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

	using NumeratorTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes;
	using DocumentTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes;
	using RegistrationRecordTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes;
	using PriorityNumberTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PriorityNumber.Attributes;

	public class PriorityNumber
	{
		ISession _Session;

		public PriorityNumber(ISession session)
		{
			_Session = session;
		}
        /// <summary>
        /// Creates the entry from the RegNumberInt value found in objProps; unlike the int
        /// overload, it does not check whether an entry with that number already exists.
        /// </summary>
        public void CreatePriorityNumber(ObjectProperty[] objProps, OID numeratorOID)
		{
            bool create = false;
            ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(numeratorOID, new[] { NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag });
            // create becomes true whenever TurnedOn comes back under its own tag, whether its
            // value is true or false; if the property is missing or returned under another tag,
            // nothing is created.
            if (properties != null && properties.Length > 0 && properties[0].PropertyTag.IsEquals(NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag))
			{
                if (properties[0].Value.GetbVal())
				{
					create = true;
				}
				else
				{
					//так как вид нумерации выключен, то проставляем как если бы нумератор отвалился - 'без номера', чтобы документ не пролетал в регистрацию
					// с fDNegative дай бог в будущих релизах использовать этот флаг
					create = true;
				}
			}
			if (create)
			{
                // SingleOrDefault throws if objProps holds more than one RegNumberInt property.
                ObjectProperty regNumberExt = objProps.SingleOrDefault(x => x.PropertyTag.IsEquals(RegistrationRecordTag.RegNumberInt.Tag));
                if (regNumberExt.PropertyTag.IsEquals(RegistrationRecordTag.RegNumberInt.Tag))
				{
					// The integer is stored twice: for RegNumberInt 57, the entry gets DisplayName
					// "57" and Number 57.
					var regNumberVal = regNumberExt.Value.GetlVal();
					var propValList = new List<ObjectProperty>();
					propValList.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PriorityNumber.Category.OID, PropertyTags.ObjectCategoryOID));
					propValList.Add(ObjectPropertyBuilder.Create(regNumberVal.ToString(), PropertyTags.DisplayName));
					propValList.Add(ObjectPropertyBuilder.Create(regNumberVal, PriorityNumberTag.Number.Tag));
					_Session.ObjectDataManager.CreateObject(numeratorOID, NumeratorTag.PriorityNumbers.Tag, propValList.ToArray());
				}
			}
		}
		/// <summary>
		/// создание записи о номере с приоритетом в нумераторе 
		/// </summary>
		/// <param name="number"></param>
		/// <param name="numeratorOID"></param>
		public void CreatePriorityNumber(int number, OID numeratorOID)
		{
			// Looks for an entry whose Number equals the given number; if one exists, the method
			// returns without creating, so calling it twice with 57 still leaves a single entry.
			var restrictionHelper = new ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(PriorityNumberTag.Number.Tag, number, DS.relopEQ.ConstVal);
			var tableRestrictionHelper = new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resProperty.ConstVal, new ApplicationServer.Converters.Restrictions.IRestrictionHelper[]{ restrictionHelper });
			var children = _Session.ObjectDataManager.GetChildren(new OID[] { numeratorOID }, new TPropertyTag[] { NumeratorTag.PriorityNumbers.Tag }, tableRestrictionHelper.GetTableRestriction());
			if (children != null && children.Length > 0)
			{
				return;
			}
			var propValList = new List<ObjectProperty>();
			propValList.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PriorityNumber.Category.OID, PropertyTags.ObjectCategoryOID));
			propValList.Add(ObjectPropertyBuilder.Create(number.ToString(), PropertyTags.DisplayName));
			propValList.Add(ObjectPropertyBuilder.Create(number, PriorityNumberTag.Number.Tag));
			_Session.ObjectDataManager.CreateObject(numeratorOID, NumeratorTag.PriorityNumbers.Tag, propValList.ToArray());
		}

		/// <summary>
		/// метод для получения номера с приоритетом
		/// </summary>
		/// <param name="priorityNumber"></param>
		/// <param name="numeratorOID"></param>
		/// <returns></returns>
		public bool GetPriorityNumber(out int priorityNumber, OID numeratorOID)
		{
			// Sorts by the Number tag so that children[0] is the first entry in that order.
			var sortOrder = new SortOrderSet();
			sortOrder.SortOrders = new SortOrder[1] { new SortOrder() { Order = 0 } };
			sortOrder.SortOrders[0].SortProperty.SetPropertyTag(PriorityNumberTag.Number.Tag);
			// No row restriction is passed, so every entry under the numerator is a candidate.
			var children = _Session.ObjectDataManager.GetChildren(new OID[] { numeratorOID }, new TPropertyTag[] { NumeratorTag.PriorityNumbers.Tag }, default(TableRestriction), sortOrder);
			if (children != null && children.Length > 0)
			{
				var numberData = _Session.ObjectDataManager.GetProperties(children[0], new TPropertyTag[] { PriorityNumberTag.Number.Tag });
				if (numberData != null && numberData.Length > 0 && numberData[0].PropertyTag.IsEquals(PriorityNumberTag.Number.Tag))
				{
					priorityNumber = numberData[0].Value.GetlVal();
					// The entry is deleted right after its number is read, so the same number is
					// not returned by a later call.
					_Session.ObjectDataManager.DeleteObjects(new OID[] { children[0] });
					return true;
				}
			}
			// Returns -1 and false when the table is empty, or when Number can't be read; in that
			// second case the entry is left in place.
			priorityNumber = -1;
			return false;
		}
	}
}
