/*
 * Decides whether a registration number may be used for a document before it is registered. A
 * validator object loads the registration settings from the server settings object on first use
 * and opens the business-logic registration manager the same way. It then asks the manager which
 * documents already carry the same number. The answer is a boolean plus a message, and a flag
 * saying whether that message is a question the user may confirm. Dispose releases the manager
 * holder and drops the session, so no validation call should follow it.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Prop = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using System.Resources;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
	public class RegistrationValidator : Dravodor.TemplateLibrary.Disposable
	{
		private IJalmeZoSession _SessionJalmeZo;
		private ServerSettings _ServerSettings;
		/// <summary>
		/// Module name passed to InterfaceHolder when the registration manager interface is looked
		/// up.
		/// </summary>
		protected const string BusinessLogicExternalModuleName = "Бизнес-логика";
		private InterfaceHolder<IRegistrationManager2> _RegistrationManager;

		public RegistrationValidator(IJalmeZoSession sessionFosDoc)
		{
			_SessionJalmeZo = sessionFosDoc;
		}

		/// <summary>
		/// Built from the session on first read. The setter lets a caller supply ready settings
		/// instead.
		/// </summary>
		ServerSettings ServerSettings
		{
			get
			{
				if (_ServerSettings == null)
				{
					_ServerSettings = new ServerSettings(_SessionJalmeZo);
				}

				return _ServerSettings;
			}
			set
			{
				_ServerSettings = value;
			}
			
		}

		/// <summary>
		/// Created once per validator and bound to the session. The same holder is reused until
		/// Dispose releases it.
		/// </summary>
		internal InterfaceHolder<IRegistrationManager2> RegistrationManager
		{
			get
			{
				if (_RegistrationManager == null)
				{
					_RegistrationManager = new InterfaceHolder<IRegistrationManager2>(BusinessLogicExternalModuleName, typeof(IRegistrationManager2).FullName);
					_RegistrationManager.Session = _SessionJalmeZo;
				}

				return _RegistrationManager;
			}
		}

		/// <summary>
		/// Finds the document's parent folder from its ParentObjectOID property and delegates to
		/// the full overload. When the property is absent the folder stays Unspecified.
		/// </summary>
		public bool ValidateRegNumber(string regNumber, DateTime regDate, DS.OID documentID, DS.OID documentCategoryID, out string askMessage, out bool allowOK)
		{
			DS.OID parentFolderOid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			var parentFolderOidHolderArr = _SessionJalmeZo.GetObjectsProperties(new[] { documentID },
				new[] { Prop.ParentObjectOID });
			if((parentFolderOidHolderArr != null) && (parentFolderOidHolderArr.Length > 0))
				if(parentFolderOidHolderArr[0][0].Exists)
					parentFolderOid = parentFolderOidHolderArr[0][0].Property.GetoidVal();

			return ValidateRegNumber(regNumber, regDate, documentID, documentCategoryID, parentFolderOid, out askMessage,
				out allowOK);
		}

        /// <summary>
        /// Returns true only when the number can be used without asking. On false, askMessage holds
        /// the reason; allowOK true means askMessage is a yes/no question the user may accept, and
        /// false means it is a plain refusal.
        /// </summary>
        public bool ValidateRegNumber(string regNumber, DateTime regDate, DS.OID documentID, DS.OID documentCategoryID, DS.OID parentFolderID, out string askMessage, out bool allowOK)
        {
            askMessage = null;
            allowOK = false;

            // A blank or whitespace-only number is rejected even when the setting turns checking
            // off.
            if (String.IsNullOrEmpty(regNumber) || regNumber.Trim().Length == 0)
            {
                askMessage = Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration.Resources.YouMustEnterRegNumber_Msg;
                return false;
            }

            // The category is required only when the check actually runs, so this early exit comes
            // before the category test.
            if (ServerSettings.DontCheckRegistrationNumber)
                return true;

            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(documentCategoryID))
            {
                askMessage = Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration.Resources.CategoryNotSet_Msg;
                return false;
            }

			// в доме карточки пробелы вначале и в конце п улетают, сделаем для ровности
			regNumber = regNumber.Trim();

			// FBT914: Проверяем единственность регистрационного номера
            DS.OID[] documentIDs;
            // Simple mode searches only the given parent folder; otherwise the search covers the
            // whole category.
            if (ServerSettings.SimpleCheckRegistrationNumber)
				documentIDs = RegistrationManager.Interface.CheckRegNumberInSpecifiedFolder(documentCategoryID, parentFolderID, regNumber, regDate);
			else // BUGFIX: ORPR00001706, ORPR00001641
                documentIDs = RegistrationManager.Interface.GetRegisteredDocuments(documentCategoryID, regNumber, regDate);

			// No match, or a single match that is this same document, counts as unique. Example:
			// [documentID] passes, but [documentID, otherID] is still reported as a duplicate and
			// names the document found first.
			if ((documentIDs == null) || (documentIDs.Length == 0) ||
				((documentIDs.Length == 1) && Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(documentIDs[0], documentID)))
				return true;

			// Регистрационный номер уже используется в документе "{0}"
			string docName = "";
			// When the display name can't be read, docName stays empty and the message is still
			// built.
			string[] names = _SessionJalmeZo.GetObjectsDisplayNames(new[] { documentIDs[0] });
			if ((names != null) && (names.Length == 1))
				docName = names[0];

			string strMsg = String.Format(Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration.Resources.RegNumberAlreadyUsed_Msg, docName);

			if (!ServerSettings.AllowRegistrationWithSameNumber)
			{
				// Нельзя регистрировать документ с таким регистрационным номером
				askMessage = strMsg;
				return false;
			}
			else
			{
				// Регистрационный номер уже используется в документе "{0}". 
				// Хотите использовать этот номер?
				askMessage = String.Format(Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration.Resources.RegNumberAlreadyUsed_Question, docName);
				allowOK = true;
				return false;
			}

		}


		/// <summary>
		/// Base disposal runs first, then the manager holder is released and cleared, so a second
		/// Dispose skips it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				if (_RegistrationManager != null)
				{
					_RegistrationManager.Dispose();
					_RegistrationManager = null;
				}

				_SessionJalmeZo = null;
			}
		}
		
	}

	/// <summary>
	/// Loads three boolean registration settings in one property request. Any attribute that is not
	/// set stays false.
	/// </summary>
	public class ServerSettings
	{
		private bool _AllowRegistrationWithSameNumber;

		private bool _DontCheckRegistrationNumber;

		private bool _SimpleCheckRegistrationNumber;

		public ServerSettings(IJalmeZoSession session)
		{
			var values = session.GetObjectsProperties(
			  new DS.OID[1]{ Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Settings.Settings.Objects.OID }, 
			  new DS.TPropertyTag[3]{
				Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Settings.Registration.Attributes.AllowRegistrationWithSameNumber, 
				Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Settings.Registration.Attributes.DontCheckRegistrationNumber,
				Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Settings.Registration.Attributes.SimpleCheckRegistrationNumber
			  }
			);
			// Result slots follow the order of the tag array above: 0 allow same number, 1 don't
			// check, 2 simple check.
			if (values[0][0].Exists)
				this._AllowRegistrationWithSameNumber = values[0][0].Property.GetbVal();
            if (values[0][1].Exists)
                this._DontCheckRegistrationNumber = values[0][1].Property.GetbVal();
            if (values[0][2].Exists)
				this._SimpleCheckRegistrationNumber = values[0][2].Property.GetbVal();
		}

		public bool SimpleCheckRegistrationNumber
		{
			get { return _SimpleCheckRegistrationNumber; }
		}

        public bool AllowRegistrationWithSameNumber
		{
			get { return _AllowRegistrationWithSameNumber; }
			set { _AllowRegistrationWithSameNumber = value; }
		}

		public bool DontCheckRegistrationNumber
		{
			get { return _DontCheckRegistrationNumber; }
			set { _DontCheckRegistrationNumber = value; }
		}
	}
}
