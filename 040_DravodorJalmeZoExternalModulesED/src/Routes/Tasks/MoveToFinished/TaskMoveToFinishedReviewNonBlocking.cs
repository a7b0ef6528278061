/*
 * Decides whether MoveToFinished must skip a task point. It answers true only for a point in the
 * ExaminationPoint category whose WaitingForExecutorReport property is returned and set to true.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished
{
	internal class TaskMoveToFinishedReviewNonBlocking : ITaskMoveToFinishedReviewNonBlocking
	{
		private IObjectDataManager _Obj;

		public TaskMoveToFinishedReviewNonBlocking(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
		}

		public bool CheckReviewPointMoveToFinishedProcessing(OID taskPointID)
		{
			IManager categoryManager = _Obj.CategoriesManager;
			if (categoryManager.IsObjectBelongsToCategory(taskPointID, ExaminationPoint.Category.OID, false))
			{
				DS.ObjectProperty[] pointReviewProperties = _Obj.GetProperties(taskPointID, new[]
				{
					ExaminationPoint.Attributes.WaitingForExecutorReport.Tag
				}
				);
				// Any of these cases gives false: a null or empty result, a different tag, or a
				// false value. In that case the point is moved as usual.
				if( pointReviewProperties != null &&
					pointReviewProperties.Length > 0 && 
				    DS.TPropertyTagExtensions.IsEquals(
						pointReviewProperties[0].PropertyTag, ExaminationPoint.Attributes.WaitingForExecutorReport.Tag)
				    && pointReviewProperties[0].Value.GetbVal())
				{
					return true;
				}
			}
			return false;
		}
	}
}
