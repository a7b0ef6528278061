using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.Request.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using RequestAttributes = Dravodor.JalmeZo.ExternalModules.Request.Schema.Request.Attributes;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.User;
using SX = System.Security.Cryptography.X509Certificates;
using ACLRights = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Request.Plugin.Tests
{
	// The request card (213's RequestForm, which takes the document card's place for a request), loaded by the client from its
	// Plugins folder, in a client logged in to a server with the business-logic module (departments, employees, the document a
	// request is), the routing module and the Requests module in its embedded loader; the requests' schema is 203's embedded XML, which the
	// Requests module deploys as it starts. The user opens a requests folder, creates a request there
	// (its card), picks who it is from and its type, writes a note and saves it. "At work" on the card signs the request and hands it
	// to the Requests module, which makes its routes and starts them.
	public class RequestJobTests : IClassFixture<RequestsClient>
	{
		// 040's executor template (Schemas.Templates.Objects.Employee.Executor.Minimal.xml: its task folders) and the incoming tasks folder.
		static readonly DS.OID ExecutorTemplate = OIDs.FromString("000000040D69CE6A31DB4090982779BA914A66E3");
		static readonly DS.TPropertyTag TaskInbox = Tags.FromString("0x818F0F00");
		readonly RequestsClient _Client;
		readonly System.Resources.ResourceManager _Texts;

		public RequestJobTests(RequestsClient client)
		{
			_Client = client;
			_Texts = new System.Resources.ResourceManager("Dravodor.JalmeZo.Request.Plugin.Resources", PluginClient.LoadPlugin("Dravodor.JalmeZo.Request.Plugin"));
		}

		IObjectDataManager Data
		{
			get { return _Client.Session.Session.ObjectDataManager; }
		}

		static string Unique(string name)
		{
			return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>An employee (a user of the business logic's Employee category) of no department.</summary>
		DS.OID MakeEmployee(string fullName)
		{
			DS.OID user = _Client.Session.Session.AccessControlManager.UserManagment.Create(
				new UserInfo { Login = "req" + Guid.NewGuid().ToString("N").Substring(0, 8), FullName = fullName });
			Data.SetProperties(user, ObjectPropertyBuilder.Create(BL.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
			return user;
		}

		/// <summary>An employee of a new department.</summary>
		DS.OID MakeEmployee(string fullName, out DS.OID department)
		{
			department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
				ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
				ObjectPropertyBuilder.Create(Unique("Accounts"), ObjectsSchema.PropertyTags.DisplayName));
			DS.OID user = MakeEmployee(fullName);
			Data.AddChild(user, BL.Employee.Attributes.Department.Tag, department);
			return user;
		}

		/// <summary>A folder of requests under the root, with a request type in the types' dictionary.</summary>
		DS.OID MakeFolderAndType(string typeName, out DS.OID type)
		{
			type = Data.CreateObject(DictionaryRequestTypes.Objects.OID, DictionaryRequestTypes.Attributes.RequestTypes.Tag,
				ObjectPropertyBuilder.Create(RequestType.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(typeName, ObjectsSchema.PropertyTags.DisplayName));
			return Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(ForderRequests.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(Unique("Requests"), ObjectsSchema.PropertyTags.DisplayName));
		}

		DS.OID[] RequestsIn(DS.OID folder)
		{
			return Data.GetChildren(new[] { folder }, new[] { ForderRequests.Attributes.Documents.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet));
		}

		/// <summary>The folder's window, its page of requests, and the card "Create" opens there (as the user clicks it).</summary>
		IWindowForm OpenNewRequestCard(DS.OID folder, out IWindowForm window, out IObjectContainerInplaceForm requests)
		{
			window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, folder, null, true));
			_Client.WaitForWindow(window);
			var folderWindow = window;
			requests = _Client.OnUi(() =>
			{
				var page = ((IDefaultWindowForm)folderWindow).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
					.Select(v => v.InplaceForm).OfType<IObjectContainerInplaceForm>()
					.Single(f => Tags.Equals(f.ContainerAttribute.Tag, ForderRequests.Attributes.Documents.Tag));
				Control tab = (Control)page;
				while (tab != null && !(tab is TabPage)) tab = tab.Parent;
				if (tab != null && tab.Parent != null) ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
				return page;
			});
			var actions = requests.ActionManager;
			var started = _Client.BeginOnUi(() => actions.FindFUISAction("CreateObject").Do());
			var card = (IWindowForm)_Client.WaitForForm(f => f.Visible && f != folderWindow.Form && f is IWindowForm, 60, started);
			_Client.OnUi(() => PluginClient.ShowPage(card, "RequestForm"));
			return card;
		}

		[Fact]
		public void ARequestMadeInItsCardInTheRequestsFolderIsStoredAndListed()
		{
			DS.OID department;
			string employeeName = Unique("Ivanov");
			DS.OID employee = MakeEmployee(employeeName, out department);
			DS.OID type;
			string typeName = Unique("Vacation");
			DS.OID folder = MakeFolderAndType(typeName, out type);
			string note = Unique("Two weeks in July");

			IWindowForm window, card = null;
			IObjectContainerInplaceForm requests;
			try
			{
				card = OpenNewRequestCard(folder, out window, out requests);
				var form = card;
				// The user picks who the request is from (the card fills in the employee's department) and its type, and writes the note.
				_Client.OnUi(() =>
				{
					PluginClient.Find<ObjectReferenceValueEditorControl>(form.Form, "_ObjectReferenceValueEditorControl_FromEmployee").Value = employee;
					PluginClient.Find<ObjectReferenceValueEditorControl>(form.Form, "_ObjectReferenceValueEditorControl_Type").Value = type;
					PluginClient.Find<TextBox>(form.Form, "_TextBox_Note").Text = note;
				});
				Assert.Contains(Data.GetProperties(department, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value.GetstrVal(),
					_Client.OnUi(() => PluginClient.Find<TextBox>(form.Form, "_TextBox_FromDepartment").Text));
				var saved = _Client.BeginOnUi(() => PluginClient.Perform(form, "ActionSaveObjectAndCloseForm"));
				PluginClient.WaitUntil(60, () => saved() != null || !_Client.OnUi(() => form.Form.Visible),
					() => string.Join("\n", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())));
				Assert.Null(saved());
				Assert.Empty(_Client.TakeShownErrors());

				// The folder holds the request with what the card wrote, named after its employee and type.
				DS.OID request = Assert.Single(RequestsIn(folder));
				DS.ObjectProperty[] stored = Data.GetProperties(request, new[] { RequestAttributes.FromEmployee.Tag, RequestAttributes.FromDepartment.Tag,
					RequestAttributes.Type.Tag, RequestAttributes.Note.Tag, RequestAttributes.Date.Tag, ObjectsSchema.PropertyTags.DisplayName,
					ObjectsSchema.PropertyTags.ObjectCategoryOID });
				Assert.True(OIDs.Equals(employee, stored[0].Value.GetoidVal()));
				Assert.True(OIDs.Equals(department, stored[1].Value.GetoidVal()));
				Assert.True(OIDs.Equals(type, stored[2].Value.GetoidVal()));
				Assert.Equal(note, stored[3].Value.GetstrVal());
				Assert.True(Tags.Equals(RequestAttributes.Date.Tag, stored[4].PropertyTag));
				Assert.Contains(employeeName, stored[5].Value.GetstrVal());
				Assert.Contains(typeName, stored[5].Value.GetstrVal());
				Assert.True(OIDs.Equals(Dravodor.JalmeZo.ExternalModules.Request.Schema.Request.Category.OID, stored[6].Value.GetoidVal()));
				// The folder's page lists it.
				var page = requests;
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => page.ObjectContainerView.ObjectContainer != null
					&& page.ObjectContainerView.ObjectContainer.Count == 1 && page.ObjectContainerView.DataGridView.Rows.Count == 1),
					() => _Client.OnUi(() => page.ObjectContainerView.ObjectContainer == null ? "no list" : page.ObjectContainerView.ObjectContainer.Count + " listed"));
				_Client.OnUi(() =>
				{
					var rows = page.ObjectContainerView.ObjectContainer;
					rows.Position = 0;
					Assert.True(OIDs.Equals(request, rows.QueryObjects(1, true).Single().Id));
				});
			}
			finally
			{
				_Client.OnUi(() =>
				{
					foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f is IWindowForm).ToArray()) f.Close();
				});
			}
		}

		[Fact]
		public void TheCardSavesNoRequestWithoutATypeNorOneFromAnEmployeeOfNoDepartment()
		{
			DS.OID employee = MakeEmployee(Unique("Petrov"));
			DS.OID type;
			DS.OID folder = MakeFolderAndType(Unique("Business trip"), out type);

			IWindowForm window;
			IObjectContainerInplaceForm requests;
			try
			{
				var card = OpenNewRequestCard(folder, out window, out requests);
				var form = _Client.OnUi(() => PluginClient.ShowPage(card, "RequestForm"));
				var errors = (ErrorProvider)form.GetType().GetField("_ErrorProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
				_Client.OnUi(() => PluginClient.Find<ObjectReferenceValueEditorControl>(form, "_ObjectReferenceValueEditorControl_FromEmployee").Value = employee);
				_Client.OnUi(() => PluginClient.Perform(card, "ActionSaveObjectAndCloseForm"));
				// The card stays open, marks the missing type and the employee's missing department, and stores nothing.
				_Client.OnUi(() =>
				{
					Assert.True(card.Form.Visible);
					Assert.Equal(_Texts.GetString("NeedFillType"), errors.GetError(PluginClient.Find<ObjectReferenceValueEditorControl>(form, "_ObjectReferenceValueEditorControl_Type")));
					Assert.Equal(_Texts.GetString("EmployeeShallBeSupportedForDepartment"), errors.GetError(PluginClient.Find<TextBox>(form, "_TextBox_FromDepartment")));
				});
				Assert.Empty(RequestsIn(folder));
			}
			finally
			{
				_Client.OnUi(() =>
				{
					foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f is IWindowForm).ToArray()) f.Close();
				});
			}
		}

		/// <summary>A request of the type in the folder, from the employee of the department, in the state "New", with a file attached.</summary>
		DS.OID MakeRequest(DS.OID folder, DS.OID employee, DS.OID department, DS.OID type)
		{
			DS.OID request = Data.CreateObject(folder, ForderRequests.Attributes.Documents.Tag,
				ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.Request.Schema.Request.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(Unique("Request"), ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(employee, RequestAttributes.FromEmployee.Tag),
				ObjectPropertyBuilder.Create(department, RequestAttributes.FromDepartment.Tag),
				ObjectPropertyBuilder.Create(type, RequestAttributes.Type.Tag),
				ObjectPropertyBuilder.Create(RequestState.Objects.NewOID, RequestAttributes.State.Tag));
			Data.CreateObject(request, Message.PR_MESSAGE_ATTACHMENTS,
				ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("application.txt", ObjectsSchema.PropertyTags.DisplayName));
			return request;
		}

		/// <summary>
		/// The signer's certificate (self-signed, in Mono's user store) chosen in the default (Microsoft) provider's configuration, as 099's
		/// signature test does; undone on Dispose.
		/// </summary>
		sealed class Signer : IDisposable
		{
			readonly RequestsClient _Client;
			readonly Mono.Security.X509.X509Certificate _Stored;

			public Signer(RequestsClient client)
			{
				_Client = client;
				// Mono's certificate store (BTLS) gives a certificate back without a private key one of whose CRT parameters begins with a
				// zero byte (a random 2048-bit key about once in forty): such a key is drawn again.
				RSACryptoServiceProvider key;
				RSAParameters parameters;
				do
				{
					key = new RSACryptoServiceProvider(2048);
					parameters = key.ExportParameters(true);
				}
				while (new[] { parameters.D, parameters.P, parameters.Q, parameters.DP, parameters.DQ, parameters.InverseQ }.Any(p => p[0] == 0));
				var builder = new Mono.Security.X509.X509CertificateBuilder(3)
				{
					SerialNumber = Guid.NewGuid().ToByteArray(), IssuerName = "CN=Request job test", SubjectName = "CN=Request job test",
					NotBefore = DateTime.Now.AddDays(-1), NotAfter = DateTime.Now.AddDays(30), SubjectPublicKey = key, Hash = "SHA256",
				};
				_Stored = new Mono.Security.X509.X509Certificate(builder.Sign(key)) { RSA = key };
				Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Import(_Stored);
				Options().GetType().GetProperty("Certificate").SetValue(Options(), new SX.X509Certificate2(_Stored.RawData));
			}

			object Options()
			{
				using (var provider = new Dravodor.JalmeZo.Cryptography.Manager(_Client.Session.Session).CreateDefaultProviderInstance())
					return provider.GetType().GetProperty("Options", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(provider);
			}

			public void Dispose()
			{
				object options = Options();
				options.GetType().GetMethod("Reset").Invoke(options, null);
				Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Remove(_Stored);
			}
		}

		/// <summary>The user opens the request's card and clicks "At work"; the card's state box afterwards and the errors it showed.</summary>
		string AtWork(DS.OID request, out string[] errors)
		{
			IWindowForm card = null;
			try
			{
				card = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, request, null, true));
				_Client.WaitForWindow(card);
				var window = card;
				var form = _Client.OnUi(() => PluginClient.ShowPage(window, "RequestForm"));
				var actions = ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionManagerHost)form).ActionManager;
				PluginClient.WaitUntil(60, () => _Client.OnUi(() => actions.FindFUISAction("RequestForm.ActionAtWork").Enabled), () => "\"At work\" stays disabled");
				// The action ends once the card has run it (and the watcher has closed any error dialog it showed).
				bool finished = false;
				var done = _Client.BeginOnUi(() => { actions.FindFUISAction("RequestForm.ActionAtWork").Do(); finished = true; });
				PluginClient.WaitUntil(120, () => finished || done() != null, () => "\"At work\" did not end; the server's output:\n" + _Client.Server.Output);
				Assert.Null(done());
				errors = _Client.TakeShownErrors();
				return _Client.OnUi(() => PluginClient.Find<TextBox>(form, "_TextBox_State").Text);
			}
			finally
			{
				_Client.OnUi(() =>
				{
					foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f is IWindowForm).ToArray()) f.Close();
				});
			}
		}

		/// <summary>An employee of the department made from 040's executor template (its task folders), as RouteTasksTests makes them; logs in with "Secret-5".</summary>
		DS.OID MakeApprover(DS.OID department, string login = null)
		{
			DS.OID approver = OIDs.NewOID(0);
			login = login ?? "approver" + Guid.NewGuid().ToString("N").Substring(0, 8);
			new Employee(_Client.Session.Session, "Approver " + login, login, "Secret-5", approver, department, ExecutorTemplate)
			{ CategoryID = BL.Employee.Category.OID, UserOptions = AccountOptions.None }.Validate();
			return approver;
		}

		/// <summary>A request route template among the business logic's route templates: the approver's approval point.</summary>
		DS.OID MakeTemplate(DS.OID approver)
		{
			DS.OID template = Data.CreateObject(RoutesSchema.RoutesTemplates.OID, RoutesSchema.RoutesTemplates.Attributes.Routes.Tag,
				ObjectPropertyBuilder.Create(Route.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(Unique("Approval of requests"), ObjectsSchema.PropertyTags.DisplayName));
			Data.CreateObject(template, RoutesSchema.Route.Attributes.RoutePoints.Tag,
				ObjectPropertyBuilder.Create(RoutePointApproval.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(Unique("Approve"), ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(approver, RoutesSchema.RoutePoint.Attributes.Executor.Tag));
			return template;
		}

		bool Started(DS.OID route)
		{
			return Tags.Equals(RoutesSchema.Route.Attributes.StartDate.Tag, Data.GetProperties(route, new[] { RoutesSchema.Route.Attributes.StartDate.Tag })[0].PropertyTag);
		}

		[Fact]
		public void AtWorkStartsTheRequestOnTheRouteOfItsTypeAndTheApproverHasTheTask()
		{
			DS.OID department;
			DS.OID employee = MakeEmployee(Unique("Sidorov"), out department);
			DS.OID approver = MakeApprover(department);
			DS.OID template = MakeTemplate(approver);
			DS.OID type;
			DS.OID folder = MakeFolderAndType(Unique("Purchase"), out type);
			Data.AddChild(type, RequestType.Attributes.LinkedRoutes.Tag, template);
			DS.OID request = MakeRequest(folder, employee, department, type);

			string state;
			string[] errors;
			using (new Signer(_Client))
				state = AtWork(request, out errors);
			Assert.Empty(errors);
			Assert.Equal("Under consideration", state);
			Assert.True(OIDs.Equals(RequestState.Objects.UnderConsiderationOID, Data.GetProperties(request, new[] { RequestAttributes.State.Tag })[0].Value.GetoidVal()));
			DS.OID route = Assert.Single(Data.GetChildren(request, RequestAttributes.Routes.Tag));
			Assert.True(Started(route));
			DS.OID point = Assert.Single(Data.GetChildren(route, RoutesSchema.Route.Attributes.RoutePoints.Tag));
			DS.OID inbox = Data.GetProperties(approver, new[] { TaskInbox })[0].Value.GetoidVal();
			Assert.Contains(point, Data.GetChildren(inbox, BL.Folder.Attributes.Documents.Tag), OIDs.EqualityComparer.Instance);
		}

		/// <summary>The type's route comes first, then the department's (the routes-per-department dictionary's entry), chained after it.</summary>
		[Fact]
		public void AtWorkMakesTheTypesRouteThenTheDepartmentsChainedAfterIt()
		{
			DS.OID department;
			DS.OID employee = MakeEmployee(Unique("Orlov"), out department);
			DS.OID approver = MakeApprover(department);
			DS.OID typeTemplate = MakeTemplate(approver), departmentTemplate = MakeTemplate(approver);
			DS.OID entry = Data.CreateObject(DictionaryRoutesDepartments.Objects.OID, DictionaryRoutesDepartments.Attributes.RoutesDepartments.Tag,
				ObjectPropertyBuilder.Create(RoutesDepartments.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(department, RoutesDepartments.Attributes.Department.Tag));
			Data.AddChild(entry, RoutesDepartments.Attributes.Routes.Tag, departmentTemplate);
			DS.OID type;
			DS.OID folder = MakeFolderAndType(Unique("Equipment"), out type);
			Data.AddChild(type, RequestType.Attributes.LinkedRoutes.Tag, typeTemplate);
			DS.OID request = MakeRequest(folder, employee, department, type);

			string[] errors;
			using (new Signer(_Client))
				AtWork(request, out errors);
			Assert.Empty(errors);
			DS.OID[] routes = Data.GetChildren(request, RequestAttributes.Routes.Tag);
			Assert.Equal(2, routes.Length);
			// Each route is named after its template.
			Func<DS.OID, string> name = o => Data.GetProperties(o, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value.GetstrVal();
			DS.OID first = routes.Single(r => name(r) == name(typeTemplate)), second = routes.Single(r => name(r) == name(departmentTemplate));
			Assert.True(OIDs.Equals(second, Assert.Single(Data.GetChildren(first, RoutesSchema.Route.Attributes.NextRoutes.Tag))));
			Assert.True(Started(first) && Started(second));
		}

		[Fact]
		public void AtWorkOnARequestWithoutRoutesShowsTheModulesMessageAndTheRequestStaysNew()
		{
			DS.OID department;
			DS.OID employee = MakeEmployee(Unique("Kozlov"), out department);
			DS.OID type;
			DS.OID folder = MakeFolderAndType(Unique("Leave"), out type);
			DS.OID request = MakeRequest(folder, employee, department, type);

			string[] errors;
			using (new Signer(_Client))
				Assert.Equal("New", AtWork(request, out errors));
			string error = Assert.Single(errors);
			Assert.StartsWith(_Texts.GetString("ForDepartmentNotFindRoute"), error);
			Assert.True(OIDs.Equals(RequestState.Objects.NewOID, Data.GetProperties(request, new[] { RequestAttributes.State.Tag })[0].Value.GetoidVal()));
			Assert.Empty(Data.GetChildren(request, RequestAttributes.Routes.Tag) ?? new DS.OID[0]);
		}

		/// <summary>
		/// 213's approval form (over 112's, for 203's request approval point): the approver opens the point that "At work" started and
		/// agrees; the card checks the request's signature, signs the report and the business logic closes the point.
		/// </summary>
		[Fact]
		public void TheApproverAgreesTheRequestsApprovalPointInTheRequestsApprovalForm()
		{
			DS.OID department;
			DS.OID employee = MakeEmployee(Unique("Zaitsev"), out department);
			string login = "approver" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID approver = MakeApprover(department, login);
			DS.OID type;
			DS.OID folder = MakeFolderAndType(Unique("Training"), out type);
			Data.AddChild(type, RequestType.Attributes.LinkedRoutes.Tag, MakeTemplate(approver));
			DS.OID request = MakeRequest(folder, employee, department, type);
			Data.AccessControlManager.SetACL(request, approver, ACLRights.AllAllowed, ACLRights.Fields.All);

			using (new Signer(_Client))
			{
				string[] errors;
				AtWork(request, out errors);
				Assert.Empty(errors);
				DS.OID point = Assert.Single(Data.GetChildren(Assert.Single(Data.GetChildren(request, RequestAttributes.Routes.Tag)), RoutesSchema.Route.Attributes.RoutePoints.Tag));

				var approverSession = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, "Secret-5")));
				IWindowForm window = null;
				try
				{
					window = _Client.OnUi(() => approverSession.ViewSite.CreateFormManager().OpenForm(approverSession, null, point, null, true));
					_Client.WaitForWindow(window);
					var card = _Client.OnUi(() => PluginClient.ShowPage(window, "ExecutionExecutorForm"));
					Assert.Equal("Dravodor.JalmeZo.Request.Plugin.Routes.ApprovalExecutorForm", card.GetType().FullName);
					var actions = ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionManagerHost)card).ActionManager;
					PluginClient.WaitUntil(60, () => _Client.OnUi(() =>
					{
						var agree = actions.FindFUISAction("RoutePointManagmentInplaceForm.ActionAgree");
						return agree != null && agree.Enabled;
					}), () => _Client.OnUi(() => string.Join(", ", actions.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
					_Client.OnUi(() => actions.FindFUISAction("RoutePointManagmentInplaceForm.ActionAgree").Do());
					PluginClient.WaitUntil(60, () => Tags.Equals(RoutesSchema.RoutePoint.Attributes.FinishDate.Tag,
						Data.GetProperties(point, new[] { RoutesSchema.RoutePoint.Attributes.FinishDate.Tag })[0].PropertyTag),
						() => string.Join("\n", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())));
					Assert.Empty(_Client.TakeShownErrors());
				}
				finally
				{
					_Client.OnUi(() =>
					{
						if (window != null) window.Form.Close();
						approverSession.Dispose();
					});
				}
			}
		}
	}
}
