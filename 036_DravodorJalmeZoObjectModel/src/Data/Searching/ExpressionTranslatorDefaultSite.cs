/*
 * Supplies a search expression translator with the user session and with restrictions on
 * sub-object fields. BuildSubObjectRestriction first resolves the referenced field to an attribute
 * description through SearchRestrictionBuilder. It then builds the restriction from that
 * description and the formatted value. UserSession returns the inner session taken at
 * construction.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Sr = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching
{
	/// <summary>
	/// ExpressionTranslatorSite.
	/// </summary>
	public class ExpressionTranslatorDefaultSite : Sr.IExpressionTranslatorSite2
	{
		private IJalmeZoSession	_Session;
		private ISession	_UserSession;

		public ExpressionTranslatorDefaultSite( IJalmeZoSession session )
		{
			if( session == null )
				throw new ArgumentNullException( "session" );

			this._Session = session;
			// The inner session is read once here, so a later change to session.Session is not
			// seen by UserSession.
			this._UserSession = session.Session;
		}

		#region IExpressionTranslatorSite Members

		public DS.TableRestriction BuildSubObjectRestriction( FieldReferenceExpression fieldReferenceExpression, string formattedValue )
		{
			IAttributeDescriptionHolder pd = 
				SearchRestrictionBuilder.ResolveAttributeFromFieldReferenceExpression( this._Session,
																fieldReferenceExpression );
			return SearchRestrictionBuilder.BuildSubObjectRestriction( pd, formattedValue );
		}

		#endregion

		#region IExpressionTranslatorSite Members

		public ISession UserSession
		{
			get
			{
				return _UserSession;
			}
		}
		#endregion
	}
}
