using Dravodor.JalmeZo.ApplicationServer.Interfaces;
using Dravodor.JalmeZo.Messaging.Plugin.mailMessageData;
using Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer;
using Dravodor.JalmeZo.ObjectModel.Attachments;
using Dravodor.JalmeZo.ObjectModel.Common;
using Dravodor.JalmeZo.ObjectModel.Common.DocumentGenerator;
using Dravodor.JalmeZo.ObjectModel.Common.Extensions;
using Dravodor.JalmeZo.ObjectModel.Constants;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Html.SyntaxParser.GenericParseObjects;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Scheme.ObjectScheme;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Scheme.Public;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Scheme.SchemeSummary.Public;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Services;
using Dravodor.JalmeZo.UI.Dialogs;
using Dravodor.JalmeZo.UIXObjects.ExternalModules.Messaging;
using Dravodor.JalmeZo.Plugin.Gui;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProviderMultiColumnContainer.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.Application;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Extensions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Scheme.SchemeElements.Public;

namespace Dravodor.JalmeZo.Messaging.Plugin {
	/// <summary>
	/// Adds no members; it exposes the inherited MailMessageHelper and BaseMailMessageHelper
	/// behaviour under this name.
	/// </summary>
	public class NewMailMessageHelper : MailMessageHelper {

	}
}
