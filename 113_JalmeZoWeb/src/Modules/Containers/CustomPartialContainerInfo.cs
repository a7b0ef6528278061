/*
 * Describes a partial container form with plain settable properties: container tag and attribute
 * name, URL, position, names, icon, categories, target controller and action, and toolbar
 * settings.
 */
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using System;

namespace JalmeZo.Web.Modules.Containers
{
    public class CustomPartialContainerInfo : IPartialContainerInfo, IControllerFormInfo, IToolBarInfo
	{
		public string ContainerTag { get; set; }

        public string ContainerAttributeName { get; set; }
		
		public string URL { get; set; }

		public PositionEnum Position { get; set; }

		public Int32 PositionIndex { get; set; }

		public string Name { get; set; }
		public string Description { get; set; }
		public string UniqueName { get; set; }
		public string Icon { get; set; }
		public string[] CategoryNames { get; set; }

		/// <summary>
		/// Always returns null, so PartialFormModel creates no controller for a form of this kind,
		/// and GetPartialViewObjectController returns null for it.
		/// </summary>
		public IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, Models.PartialFormModel objectModel)
		{
			return null;
		}

		public string ControllerName { get; set; }
		public string ActionName { get; set; }


        #region " IToolBarInfo Members "

        public bool ShowInLoad { get; set; }
        public string ToolBarUrl { get; set; }

        #endregion
    }
}
