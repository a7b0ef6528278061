/*
 * Declares a container partial that lists the Records of a publication to online documents,
 * drawing its view from the Oblero plugin assembly at Center index 10. The container is tied to
 * that attribute twice, by its tag string and by the name Records, and it creates no object
 * controller.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.Oblero.Schema;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.Oblero.Models
{
	//прошарок для публікації документів у онлайн документи
	public class PublishingToOnlineDocumentsPartialFormInfo : IPartialContainerInfo, IToolBarInfo, JalmeZo.Web.Modules.IControllerFormInfo
	{
		public static string FormUniqueName = typeof(PublishingToOnlineDocumentsPartialFormInfo).FullName;

		public string ToolBarUrl => string.Empty;
		public string URL => "~/Plugin/JalmeZo.Web.Oblero.dll/JalmeZo.Web.Oblero.Views._PublishingToOnlineDocumentsControl.cshtml";

		public PositionEnum Position => PositionEnum.Center;

		public int PositionIndex => 10;

		public string Name => Resources.PublishingToOnlineDocumentsFormName;

		public string Description => string.Empty;

		public string UniqueName => FormUniqueName;

		public string Icon => @"/Content/Temp/JalmeZo.Web.Oblero.Content.Images.earth_document.png";

		public string[] CategoryNames => new[] { "JalmeZo.Oblero.Publishing to Online Documents" };

		public IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel) => null;

		/// <summary>
		/// The tag is turned into its string form here; ContainerAttributeName below names the same
		/// Records attribute, so the two must stay in step.
		/// </summary>
		public string ContainerTag => PublicationInOnlineDocuments.Attributes.Records.Tag.ToStringRepresentation();

		public string ContainerAttributeName => "Records";

		/// <summary>
		/// Rows are loaded through the Oblero controller's PublishingToOnlineDocumentsControl
		/// action.
		/// </summary>
		public string ControllerName => "Oblero";

		public string ActionName => "PublishingToOnlineDocumentsControl";

		public bool ShowInLoad => false;
	}
}
