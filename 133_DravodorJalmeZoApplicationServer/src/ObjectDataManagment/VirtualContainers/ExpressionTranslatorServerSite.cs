/*
 * Hands an expression translator the user session given to the constructor, through UserSession.
 * That property throws ApplicationException when the constructor got null, so a missing session
 * shows up on first use rather than at construction.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Dravodor.FUIS.Localization;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	class ExpressionTranslatorServerSite : IExpressionTranslatorSite, IExpressionTranslatorSite2
	{
		private ISession _UserSession;

		public ExpressionTranslatorServerSite(ISession userSession)
		{
			_UserSession = userSession;
		}

		public DS.TableRestriction BuildSubObjectRestriction(FieldReferenceExpression fieldReferenceExpression, string formattedValue)
		{
			throw new NotImplementedException("Warning! If you see this message request support from developers (look at BuildSubObjectRestriction method!)");
		}

		public ISession UserSession
		{
			get
			{
				// The check runs on every read, so a site built with a null session can be created
				// and passed around but fails as soon as the session is needed.
				if (_UserSession == null)
					throw new ApplicationException("ExpressionTranslatorServerSite._UserSession == null !");
				return _UserSession;
			}
		}

	}
}
