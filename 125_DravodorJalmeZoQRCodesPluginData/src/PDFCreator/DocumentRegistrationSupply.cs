/*
 * Builds a document's registration number and date from its stored properties. LoadFromDocument
 * reads both values in one request. It takes them only if the document's category defines a
 * registration number attribute, which _HasRegNumberAttribute checks through the category manager.
 * A missing date then falls back to the current time under two rules.
 */
using System;
using System.Linq;

using DS;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
	public class DocumentRegistrationSupply : IDocumentRegistrationSupply
	{
		#region ** ctor



		public DocumentRegistrationSupply( IObjectDataManager obj )
		{
			_Obj = obj ?? throw new ArgumentNullException( nameof( obj ) );
		}

		#endregion


		#region ** IDocumentRegistrationSupply **



		/// <summary>
		/// When set, a document with no stored date gets the current time even if it has no
		/// registration number.
		/// </summary>
		public bool ForceDateTimeNowAsRegistrationDate { get; set; }

		public DocumentRegistration LoadFromDocument( OID documentID )
		{
			var cat = _Obj.CategoriesManager;
			// Tags are requested in a fixed order, so the results are read by position below:
			// index 0 for the number, index 1 for the date.
			var props = _Obj.GetProperties(
				documentID,
				Document.Attributes.RegNumber.Tag,
				Document.Attributes.RegDate.Tag );

			if ( props == null ) throw new ObjectNotExists( documentID.ToStringRepresentation() );

			var regNumber = String.Empty;
			var regDate = DateTime.MinValue;
			// An empty or unspecified category is treated as an error, not as an unregistered
			// document.
			var docTypeID = cat.GetObjectCategory( documentID );
			if ( docTypeID.IsEmptyOrUnspecified() ) throw new ApplicationException( "GetObjectCategory for documentID " + documentID.ToStringRepresentation() + ": " + docTypeID.ToStringRepresentation() );

			// If the category lacks the number attribute, both values keep their defaults: an
			// empty string and DateTime.MinValue.
			if ( _HasRegNumberAttribute( cat, docTypeID ) )
			{
				if ( props[ 0 ].PropertyTag.IsEquals( Document.Attributes.RegNumber.Tag ) )
				{
					regNumber = props[ 0 ].Value.GetstrVal();
				}

				if ( props[ 1 ].PropertyTag.IsEquals( Document.Attributes.RegDate.Tag ) )
				{
					regDate = DateTime.FromFileTime( props[ 1 ].Value.GettVal() ).ToLocalTime();
				}
			}

			// A numbered document always gets a date: with a number but no date, the current time
			// is used.
			if ( !String.IsNullOrEmpty( regNumber )
				&& regDate == DateTime.MinValue ) regDate = DateTime.Now;

			// Applied last so it also supplies a date when no number exists; a stored date is kept.
			if ( ForceDateTimeNowAsRegistrationDate
				&& regDate == DateTime.MinValue ) regDate = DateTime.Now;

			return new DocumentRegistration( regNumber, regDate );
		}
		#endregion


		#region ** private **

		private IObjectDataManager _Obj;

		/// <summary>
		/// Requests only attribute tags and returns true if any non-null attribute carries the
		/// registration number tag; an empty attribute list yields false.
		/// </summary>
		private static bool _HasRegNumberAttribute( IManager cat, OID categoryID ) {
			var categoryDescription = cat.GetCategoryDescription( categoryID
				, CategoryDescription.Fields.None
				, AttributeDescription.Fields.Tag, true);

			if ( categoryDescription == null ) throw new ApplicationException("GetCategoryDescription categoryID: " + categoryID.ToStringRepresentation());
			var attributes = categoryDescription.Attributes;
			if ( attributes == null || attributes.Length == 0 ) return false;
			var regNumberAttribute = attributes
					.Where( x => x != null
						&& x.Tag.IsEquals( Document.Attributes.RegNumber.Tag ) )
					.ToArray();
			
			if ( regNumberAttribute != null && regNumberAttribute.Length != 0 ) return true;
			return false;
		}
		#endregion
	}
}
