/*
 * Serves as a route-point creation site whose only active step runs when the revision page loads.
 * It finds the execution author/executor inplace form in the page's form collection and fills its
 * Content with the revision text for the point given to the constructor. Each lookup returns
 * quietly when the form, the view or the text is missing, and whitespace-only text is treated as
 * missing. Both creation callbacks do nothing.
 */
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorExecutorForm;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
	public class RouteHelperRevisionSite : IRoutePointCreationHelperSite
	{
		private DS.OID _PointOID;
		private IJalmeZoSession _JalmeZoSession;

		public RouteHelperRevisionSite(IJalmeZoSession jalmeZoSession, DS.OID pointOID)
		{
			_JalmeZoSession = jalmeZoSession;
			_PointOID = pointOID;
		}

		public void OnRouteObjectCreated(IObjectHolder routeObject)
		{
		}

		public void OnRouteObjectPointCreated(IObjectHolder routeObject, IObjectHolder routeObjectPoint)
		{
		}

		public void OnRouteRevisionPageLoad(IForm form)
		{
			var inplaceFormCollectionContainer = form as IInplaceFormCollectionContainer;
			if (inplaceFormCollectionContainer == null)
				return;

			var executionAuthorExecutorFormView = inplaceFormCollectionContainer.GetFormView(ExecutionAuthorExecutorFormInfo.UniqueName);
			if (executionAuthorExecutorFormView == null)
				return;

			var executionAuthorExecutorForm = executionAuthorExecutorFormView.InplaceForm as Routes.ExecutionAuthorExecutorForm.ExecutionAuthorExecutorForm;
			if (executionAuthorExecutorForm == null)
				return;

			// A new RouteRevisionHelper is built on each page load from the session and point OID
			// given to the constructor.
			var revisionContent = new RouteRevisionHelper(_JalmeZoSession, _PointOID).RevisionContent;
			if (string.IsNullOrWhiteSpace(revisionContent))
				return;

			executionAuthorExecutorForm.Content = revisionContent;
		}
	}
}
