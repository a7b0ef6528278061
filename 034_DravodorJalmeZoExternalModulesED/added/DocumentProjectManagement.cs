// The "EDMS" module's document projects (096's IDocumentProjectManagement2), which no part held, in its plainest form from its callers
// (001 DocumentProjectStateHelper, 112 DocumentProjectForm/DocumentProjectExt, 152 EDMSController), served by ServerSession to the
// calling user's session: a document is a project when it is a document project of the business logic (its category is or inherits
// 015's DocumentProject.Document), created by the caller when he is its project author; handed on, it takes a new owner and author.
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ProjectDocument = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	class DocumentProjectManagement : DisposableMarshalByRefObject, IDocumentProjectManagement2
	{
		private readonly ISession _Session;

		public DocumentProjectManagement(ISession session)
		{
			_Session = session;
		}

		public DocumentProjectState GetState(OID documentOID)
		{
			ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(documentOID,
				PropertyTags.ObjectCategoryOID, ProjectDocument.Attributes.DocumentProjectAuthor.Tag);
			if (!properties[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID)
				|| !_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(properties[0].Value.GetoidVal(), ProjectDocument.Category.OID))
				return DocumentProjectState.NotInProject;
			DocumentProjectState state = DocumentProjectState.CreatingProject;
			if (properties[1].PropertyTag.IsEquals(ProjectDocument.Attributes.DocumentProjectAuthor.Tag)
				&& Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(properties[1].Value.GetoidVal(), _Session.AccessControlManager.CurrentUserOID))
				state |= DocumentProjectState.ProjectIsCreatedByMe;
			return state;
		}

		// The document is handed to the employee: he becomes its owner (what 152's transfer button and 112's forms read), and its
		// project author where it is a project.
		public void ChangeOwner(OID documentOID, OID employeeOID)
		{
			if (GetState(documentOID) != DocumentProjectState.NotInProject)
				_Session.ObjectDataManager.SetProperties(documentOID, ObjectPropertyBuilder.Create(employeeOID, ProjectDocument.Attributes.DocumentProjectAuthor.Tag));
			_Session.ObjectDataManager.AccessControlManager.SetOwner(documentOID, employeeOID);
		}
	}
}
