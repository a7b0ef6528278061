/*
 * Prepares the copy-reference route point form on load. After the base load it switches the form
 * to view-and-edit mode, hides the executors container, and copies the executor, folder, folder
 * name and executor search flags from the route point object into form values, which
 * CopyReferenceHelper later reads back. Each value is copied only when its attribute exists. The
 * two search flags are copied only together with a folder name, and at least one of them is always
 * saved as true.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace JalmeZo.Web.Routes.Models.CopyReference
{
	/// <summary>
	/// Класс с логикой работы формы "Точка маршрута - Рассылка ссылок".
	/// </summary>
	public class CopyReferenceRoutePointPartialObjectController : BasePartialViewObjectController
	{
		public CopyReferenceRoutePointPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
			: base(formInfo, ApplicationController, partialFormModel)
		{
		}

		public override void BeforeLoad()
		{
			base.BeforeLoad();
            _PartialFormModel.EditMode =
                EditMode.ViewAndEdit;

		    // Hidden before any values are copied; the executor is shown through the single
		    // reference field instead.
		    _HideExecutorsForm();
            // An absent attribute leaves the form value unset, so CopyReferenceHelper shows its
            // default for it.
            if (_PartialFormModel.ObjectHolder[Attributes.Executor.Tag].Exists)
                this._SaveValue(CopyReferenceRoutePointPartialFormInfo.ExecutorRefProperyName, _PartialFormModel.ObjectHolder[Attributes.Executor.Tag].OID);
            if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint.Folder].Exists)
                this._SaveValue(CopyReferenceRoutePointPartialFormInfo.FolderRefProperyName, _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint.Folder].OID);
            if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint.FolderName].Exists)
            {
                this._SaveValue(CopyReferenceRoutePointPartialFormInfo.FoldertxtProperyName, _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint.FolderName].StringValue);
                // Both flags default to false and are read only when their attributes exist.
                bool _executorDept = false;
                bool _executorFolder = false;
                if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint.SearchInDepartmentExecutor].Exists)
                {
                    _executorDept = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint.SearchInDepartmentExecutor].BoolValue;
                }
                if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint.SearchInFolderExecutor].Exists)
                {
                    _executorFolder = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint.SearchInFolderExecutor].BoolValue;
                }
                // Example: both flags false or missing saves dept true and folder false; folder
                // true alone stays dept false and folder true; both true stay true.
                if (!_executorDept && !_executorFolder)
                    _executorDept = true;
                this._SaveValue(CopyReferenceRoutePointPartialFormInfo.ExecutorDeptProperyName, _executorDept);
                this._SaveValue(CopyReferenceRoutePointPartialFormInfo.ExecutorFolderProperyName, _executorFolder);
            }
		}
		/// <summary>
		/// Произодит сокркытие формы исполнителей
		/// </summary>
		private void _HideExecutorsForm()
		{
            // Stops at the first container whose ContainerTag matches the executors attribute; any
            // later match stays visible.
            foreach (var info in this._PartialFormModel.FormInfosHolders)
			{
				var holder = info.FormInfo as CustomPartialContainerInfo;

				// Blank or whitespace tags are skipped before ToPropertyTag is called, so only
				// real tags are compared.
				if (holder != null && !(string.IsNullOrWhiteSpace(holder.ContainerTag)) && holder.ContainerTag.ToPropertyTag().IsEquals(Attributes.Executors.Tag))
				{
					info.Visible = false;
					break;
				}
			}
		}
	}
}
