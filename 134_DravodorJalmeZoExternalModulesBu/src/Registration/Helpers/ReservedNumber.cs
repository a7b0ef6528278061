/*
 * Ties a number reserved in a numerator's ReservedNumbers table to a document.
 * CreateReservedNumber creates the reservation object, then writes its OID and the number into the
 * document. CheckAndGetReservedNumber follows the document's ReservedNumber link, returns the
 * number, marks the reservation used and deletes it. CancelReservedNumber follows the same link
 * and deletes the reservation without reading the number.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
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
	using ReservedNumberTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ReservedNumber.Attributes;

	public class ReservedNumber
	{
		ISession _Session;

		public ReservedNumber(ISession session)
		{
			_Session = session;
		}

		/// <summary>
		/// Создает зарезервированный номер
		/// </summary>
		/// <param name="numeratorOID"></param>
		/// <param name="documentOID"></param>
		/// <param name="number"></param>
		public void CreateReservedNumber(OID numeratorOID, OID documentOID, int number)
		{
			var propValList = new List<ObjectProperty>();
			propValList.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ReservedNumber.Category.OID, PropertyTags.ObjectCategoryOID));
			propValList.Add(ObjectPropertyBuilder.Create(number.ToString(), PropertyTags.DisplayName));
			propValList.Add(ObjectPropertyBuilder.Create(number, ReservedNumberTag.Number.Tag));
			propValList.Add(ObjectPropertyBuilder.Create(documentOID, ReservedNumberTag.Document.Tag));
			propValList.Add(ObjectPropertyBuilder.Create(numeratorOID, ReservedNumberTag.Numerator.Tag));

			// The reservation is created under the numerator, and the OID it returns becomes the
			// document's ReservedNumber link.
			OID reservedNumberOID = _Session.ObjectDataManager.CreateObject(numeratorOID, NumeratorTag.ReservedNumbers.Tag, propValList.ToArray());
			var docProps = new List<ObjectProperty>();
			docProps.Add(ObjectPropertyBuilder.Create(reservedNumberOID, DocumentTag.ReservedNumber.Tag));
			// The number goes to the document both as an integer and as text: 12 becomes
			// RegNumberInt 12 and RegNumber "12".
			docProps.Add(ObjectPropertyBuilder.Create(number, RegistrationRecordTag.RegNumberInt.Tag));
			docProps.Add(ObjectPropertyBuilder.Create(number.ToString(), RegistrationRecordTag.RegNumber.Tag));

			// The document is written through a cloned session inside BeginIgnoreObjectLocks, so
			// the write goes ahead even when the document is locked; the using blocks end the
			// lock-ignoring scope and dispose the clone.
			using (var patch = _Session.Clone())
			{
				using (patch.ObjectDataManager.BeginIgnoreObjectLocks())
				{
					patch.ObjectDataManager.SetProperties(documentOID, docProps.ToArray());
				}
			}
		}

		public bool CancelReservedNumber(OID documentOID)
		{
			var props = _Session.ObjectDataManager.GetProperties(documentOID, new TPropertyTag[] { DocumentTag.ReservedNumber.Tag });
			if (props != null && props.Length > 0 && props[0].PropertyTag.IsEquals(DocumentTag.ReservedNumber.Tag))
			{
				// Only the reservation object is deleted; the document's ReservedNumber property
				// is not changed here. Returns true once the link was read and DeleteObjects did
				// not throw.
				var reservedNumberOID = props[0].Value.GetoidVal();
				_Session.ObjectDataManager.DeleteObjects(new OID[] { reservedNumberOID });
				return true;
			}
			return false;
		}

		/// <summary>
		/// метод для проверки назначен ли зарезервированный номер документу 
		/// </summary>
		/// <param name="documentOID"></param>
		/// <returns></returns>
		public bool CheckAndGetReservedNumber(out int number, OID documentOID)
		{
			var props = _Session.ObjectDataManager.GetProperties(documentOID, new TPropertyTag[] { DocumentTag.ReservedNumber.Tag });
			if (props != null && props.Length > 0 && props[0].PropertyTag.IsEquals(DocumentTag.ReservedNumber.Tag))
			{
				var reservedNumberOID = props[0].Value.GetoidVal();
				var data = _Session.ObjectDataManager.GetProperties(reservedNumberOID, new TPropertyTag[] { ReservedNumberTag.Number.Tag });
				if (data != null && data.Length > 0 && data[0].PropertyTag.IsEquals(ReservedNumberTag.Number.Tag))
				{
					number = data[0].Value.GetlVal();
					// Used is set to true on the reservation before the reservation is deleted.
					var property = ObjectPropertyBuilder.Create(true, ReservedNumberTag.Used.Tag);
					_Session.ObjectDataManager.SetProperties(reservedNumberOID, new ObjectProperty[] { property });
					_Session.ObjectDataManager.DeleteObjects(new OID[] { reservedNumberOID });
					return true;
				}
			}
			// Returns -1 and false when the document has no readable link or the reservation's
			// Number can't be read; in that case nothing is changed or deleted.
			number = -1;
			return false;
		}
	}
}
