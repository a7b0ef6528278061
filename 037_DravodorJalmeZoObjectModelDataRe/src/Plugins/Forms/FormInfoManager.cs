/*
 * Builds and filters the list of forms the client shows for a category. The static constructor
 * runs once per process and passes every form, command-extension and settings description to
 * PluginManagment, each one tying a form type to category names, a context and a priority. For a
 * category, GetFormInfos first compiles any of its server-side scripts not yet installed, then
 * queries PluginManagment. It drops overridden, administrator-blocked and non-displayable forms
 * and expands generic containers into one clone per container attribute. OpenForm wraps that
 * result in a dedicated window, a default window or an embedded collection. The TRACE define keeps
 * the Trace calls compiled in.
 */
#define TRACE

using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectContainerInplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceForm;
using OperatorsGroup = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.OperatorsGroup;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Each instance serves the category handed to the base constructor. The installed-script set
    /// and the blocked-forms cache are static, so every instance in the process shares them,
    /// whichever category it was built for.
    /// </summary>
    internal class FormInfoManager : PluginManagerBase, IFormInfoManager
    {
        #region Конструктор(ы)

        /// <summary>
        /// Конструктор для отображения формы.
        /// </summary>
        /// <param name="categoryDescriptionHolder">
        /// Категория, для которой требуется отобразить список форм.
        /// </param>
        public FormInfoManager(ICategoryDescriptionHolder categoryDescriptionHolder)
            : base(categoryDescriptionHolder)
        {
        }

        #endregion

        #region Поля
        /// <summary>
        /// Holds every script OID that has already been compiled and loaded in this process, so a
        /// script is installed at most once however many categories or instances ask for it. The
        /// same set is the lock object in InstallServerSideScripts. It is created in the static
        /// constructor with the OID equality comparer, so membership is decided by that comparer.
        /// </summary>
        private static readonly HashSet<DS.OID> _InstalledScriptOIDs;
        #endregion

        #region Свойства
        /// <summary>
        /// Код формы, которые были ранее запрещены администратором.
        /// Ключ - идентификатор(UniqueName) формы.
        /// </summary>
        private static Dictionary<string, object> _BlockedForms;

        #endregion // Свойства

        /// <summary>
        /// Определяет, установлены ли уже серверные скрипты для данной категории.
        /// Если нет - устанавливает.
        /// </summary>
        /// <param name="category">Категория.</param>
        public void InstallServerSideScripts(ICategoryDescriptionHolder category)
        {
            // The category's script list is read once. An empty list returns before the lock is
            // taken, so categories without scripts never wait on a compile running for another
            // category.
            DS.OID[] scriptOIDs = category.ScriptOIDs;
            if (scriptOIDs.Length == 0)
                return;

            // Collects only the OIDs missing from the shared set. Duplicates inside the category's
            // own array are not removed here, so an OID listed twice in the category is passed
            // twice to the script holder.
            List<DS.OID> scriptOIDsToInstall = new List<DS.OID>();
            // The lock covers the check, the compile, the extension load and the marking as one
            // step. A second thread asking for the same scripts waits here. Once the first thread
            // has marked them, the second finds nothing left to install and leaves at the count
            // check.
            lock (_InstalledScriptOIDs)
            {
                // Example: the category lists OIDs X, Y and Z, and X was installed earlier for
                // another category. The loop leaves Y and Z to be compiled in this call.
                foreach (DS.OID scriptOID in scriptOIDs)
                {
                    if (!_InstalledScriptOIDs.Contains(scriptOID))
                        scriptOIDsToInstall.Add(scriptOID);
                }

                // Returning inside the lock is sound, because a lock statement releases the
                // monitor on every exit path, including this return and any exception thrown by
                // the compile below.
                if (scriptOIDsToInstall.Count == 0)
                    return;

                string path = AppDomain.CurrentDomain.BaseDirectory;
                // Compiled script output goes into a scripts temp folder under the per-user local
                // application data folder, not under the application's own directory.
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "DRAVODOR-On-Line\\ScriptsTemp");
                // The folder is created on first use. Once it exists, later calls skip creation
                // and reuse it.
                if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {
                        // If the folder cannot be created, whatever the exception, the code falls
                        // back to a relative path, which resolves against the current working
                        // directory at the time of use.
                        path = ".\\";
                    }
                }

                //- грузим скрипты
                {
                    // The holder receives the current application domain, the category's session,
                    // the OIDs still to install and the output folder. The session is reached by
                    // casting Category to ISessionHolder, which throws InvalidCastException if
                    // Category does not implement it.
                    ApplicationServer.Scripting.ScriptHolder scriptHolder =
                        new ApplicationServer.Scripting.ScriptHolder(
                            AppDomain.CurrentDomain,
                            ((ISessionHolder) Category).Session.Session, scriptOIDsToInstall.ToArray(), path);

                    // Load scripts.
                    {
                        // Compile must finish before the extensions are read from the assembly it
                        // produces, so the next step depends on this one. That step passes the
                        // compiled assembly to PluginManagment.LoadExtensionsFromAssembly. If
                        // either step throws, the OIDs stay unmarked and a later call tries again.
                        scriptHolder.Compile();
                    }

                    // Install pluggins.
                    PluginManagment.LoadExtensionsFromAssembly(scriptHolder.AssemblyCompiler.Assembly);
                }

                // OIDs are marked only after compile and load have both succeeded, so a failure in
                // either step never records a script as installed.
                foreach (DS.OID oid in scriptOIDsToInstall)
                {
                    _InstalledScriptOIDs.Add(oid);
                }
            }
        }

        /// <summary>
        /// Статический конструктор, регистрирующий информацию о формах. 
        /// </summary>
        static FormInfoManager()
        {
            // The set is created before any registration because InstallServerSideScripts locks on
            // it. A static constructor runs once per process, before the first instance is created
            // or any static member is used. Any exception thrown anywhere in this constructor
            // surfaces as a TypeInitializationException and leaves the type unusable for the rest
            // of the process.
            _InstalledScriptOIDs =
                new HashSet<DS.OID>(
                    ApplicationServer.Converters.OID.EqualityComparer.Instance);

            // Object properties view for the base object category, embedded at AboveHigh.
            // Categories whose extension scope includes the base object category can receive it
            // from the query in GetFormInfos.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.AboveHigh,
                    typeof (View.ObjectProperties.View),
                    null, View.ObjectProperties.View.UniqueName,
                    Resource.Object, Resource.ObjectDesc,
                    new[] {"JalmeZo.System.Object"},
                    null
                    ));

            // User properties control, the first of three embedded forms for the user category. It
            // is at Normal, while the membership and entry-point controls after it are at
            // BelowNormal. This longer overload adds a leading string before the image slot and a
            // trailing string array, which is empty here.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof (View.AccessControl.Users.UserPropertiesControl),
                    "000000042023799A98C247F89C08BDC292F587DE", 
                    null, 
                    "{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E59}",
                    Resource.User, Resource.UserDesc,
                    new[] {"JalmeZo.System.User"},
                    null,
                    new string[0]
                    )
                {
                    // Action descriptions are attached through the object initializer after
                    // construction. The constructor takes no action argument, so a registration
                    // that omits this initializer has no actions set by this code.
                    CustomFormInfoActionInfos =
                        View.AccessControl.Users.UserPropertiesControlActions.ActionInfos
                });

            // Group membership control for the user category, embedded at BelowNormal. It passes
            // the same leading string as the group properties control registered further down.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof (View.AccessControl.Users.UserMembershipInGroupsControl),
                    "000000044DDE1C0949B64CCAAFE51E5C170CDB27", 
                    null, 
                    "{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E60}",
                    Resource.GroupParticipants, Resource.GroupParticipantsDesc,
                    new[] {"JalmeZo.System.User"},
                    null,
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos =
                        View.AccessControl.Users.UserMembershipInGroupsControlActions.ActionInfos
                });

            // Entry-points control for users, using the shorter overload: no leading string, no
            // trailing array and no action descriptions assigned.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof (View.AccessControl.Users.UserEntryPointsControl),
                    null, 
                    "{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E61}",
                    Resource.UserEntryPoint, Resource.UserEntryPointDesc,
                    new[] {"JalmeZo.System.User"},
                    null
                    ));

            // Group properties are registered for InplaceContainer only, so GetFormInfos handles
            // this entry only in its container branch. There the attribute and Hidden checks
            // decide whether it is listed, and it is never passed straight through as a plain
            // embedded form.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.InplaceContainer, FormPriority.Normal,
                    typeof (View.AccessControl.Groups.GroupPropertiesControl),
                    "000000044DDE1C0949B64CCAAFE51E5C170CDB27",
                    null, 
                    "{1F6A8ACA-BBCC-48fa-BE92-E59742709398}",
                    Resource.UserGroup, Resource.UserGroupDesc,
                    new[] {"JalmeZo.System.Group"},
                    null,
                    new string[0]
                    )
                {
                    // While this form is in a result, the generic container clones bound to the
                    // group's Users and Groups attributes are removed, because their names are in
                    // the override set. Each entry joins the container's unique name, the category
                    // name and the attribute name with backslashes.
                    OverridenFromsUniqueNames = new[]
                                                {
                                                    ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.System.Group\\Users",
                                                    ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.System.Group\\Groups"
                                                },
                    CustomFormInfoActionInfos = View.AccessControl.Groups.GroupPropertiesControlActions.ActionInfos
                }
                );

            // Document type properties, embedded at Normal. Its unique name is a brace-wrapped
            // identifier that the document type form below lists in its trailing array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof (View.BusinessLogic.DocumentType.DocumentTypePropertiesControl),
                    null, "{79707C5C-0E27-401c-ACBD-E849E2B8407B}",
                    Resource.DocumentType, Resource.DocumentTypeDesc,
                    new[] {"JalmeZo.Business logic.Document type"},
                    null
                    ));

            // The document type form serves two categories, document type and system category. Its
            // unique name is the type's full name, so moving or renaming the type changes the name
            // used for blocking and override lookups. The trailing array holds the unique names of
            // the properties control above and of the category form.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.DocumentType.DocumentTypeForm),
                "00000004ED4D577E0736497F920B8464A723CBDB",
                null, 
                typeof(View.BusinessLogic.DocumentType.DocumentTypeForm).FullName,
                Resource.DocumentType, Resource.DocumentTypeDesc,
                new[] { "JalmeZo.Business logic.Document type", "JalmeZo.System.Category" },
                null,
                new[] { "{79707C5C-0E27-401c-ACBD-E849E2B8407B}", DataRepresentation.View.Category.CategoryForm.UniqueName }
                )
            {
                CustomFormInfoActionInfos = View.BusinessLogic.DocumentType.DocumentTypeFormActions.ActionInfos
            });

            // Library form, with its name resource reused as the description. The empty trailing
            // array means this entry names no other forms there.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof (View.BusinessLogic.Library.LibraryForm),
                    "00000004ED4D577E0736497F920B8464A723CBDB", 
                    null,
                    View.BusinessLogic.Library.LibraryForm.UniqueName,
                    View.BusinessLogic.Library.Resources.LibraryFormName,
                    View.BusinessLogic.Library.Resources.LibraryFormName,
                    new[] {"JalmeZo.Business logic.Documents library"},
                    null,
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.Library.LibraryFormActions.ActionInfos
                });

            // Document types container for libraries, offered both embedded and as a window. Its
            // second array names the 'Document types' attribute. When GetCategoryAttributeNames
            // returns such names for a dedicated form, GetFormInfos stops cloning the generic
            // container for those attributes.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.Normal,
                    typeof(View.BusinessLogic.Library.DocumentTypeContainer.DocumentTypeContainerForm),
                    "00000004ED4D577E0736497F920B8464A723CBDB", null,
                    View.BusinessLogic.Library.DocumentTypeContainer.DocumentTypeContainerForm.UniqueName,
                    View.BusinessLogic.Library.Resources.LibraryFormName,
                    View.BusinessLogic.Library.Resources.LibraryFormName,
                    new[] { "JalmeZo.Business logic.Documents library" }, 
                    new[] { "Document types" },
                    new string[0])
                {
                    // Reuses the generic object container's action set instead of an action set of
                    // its own.
                    CustomFormInfoActionInfos = View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // Library storage form for the storage category, naming the 'Libraries' attribute and
            // offered embedded and as a window, like the entry above.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.Normal,
                    typeof (View.BusinessLogic.Library.LibraryStorage.DocumentsLibraryStorageForm),
                    "00000004ED4D577E0736497F920B8464A723CBDB", null,
                    View.BusinessLogic.Library.LibraryStorage.DocumentsLibraryStorageForm.UniqueName,
                    View.BusinessLogic.Library.LibraryStorage.Resources.DocumentsLibraryStorageFormName,
                    View.BusinessLogic.Library.LibraryStorage.Resources.DocumentsLibraryStorageFormName,
                    new[] {"JalmeZo.Business logic.Documents library storage"},
                    new[] {"Libraries"},
                    new string[0])
                {
                    // This form's actions come from its own actions class, unlike the library
                    // containers that reuse the generic container's actions.
                    CustomFormInfoActionInfos =
                        View.BusinessLogic.Library.LibraryStorage.DocumentsLibraryStorageFormActions.ActionInfos
                });

            // The grouped view form takes its category name from the schema constant instead of a
            // literal string, so it follows whatever name the schema declares. It uses the shorter
            // overload with no leading string.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof (View.BusinessLogic.GroupedViews.GroupedView.GroupedViewForm),
                    null,
                    View.BusinessLogic.GroupedViews.GroupedView.GroupedViewForm.UniqueName,
                    View.BusinessLogic.GroupedViews.GroupedView.Resources.GroupedViewFormName,
                    View.BusinessLogic.GroupedViews.GroupedView.Resources.GroupedViewFormName,
                    new[] { ExternalModules.BusinessLogic.GroupedViews.Scheme.GropedView.Category.Name },
                    null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Folder access form for publications at BelowNormal, naming the 'Access' attribute
            // and offered embedded and as a window.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.PublishedFolder.FolderAccessForm),
                    "00000004F0DEEA2B686140E48B80930E9F2E2CC8",
                    null,
                    View.BusinessLogic.PublishedFolder.FolderAccessForm.UniqueName,
                    View.BusinessLogic.PublishedFolder.Resources.AccessFormName,
                    View.BusinessLogic.PublishedFolder.Resources.AccessFormDescription,
                    new[] { "JalmeZo.Business logic.Publication" }, 
                    new[] { "Access" },
                    new string[0])
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.PublishedFolder.FolderAccessFormActions.ActionInfos
                });

            // Dictionaries container for the library category, naming 'Dictionaries'. Together
            // with the document types and folders containers, three dedicated registrations cover
            // different attributes of that same category, so each one affects cloning only for its
            // own attribute.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Library.DictionariesContainer.DictionariesContainerForm),
                    "0000000473573E8CB40C49B8AD6FBD69FF713894",
                    null,
                    View.BusinessLogic.Library.DictionariesContainer.DictionariesContainerForm.UniqueName,
                    View.BusinessLogic.Library.DictionariesContainer.Resources.DictionariesContainerFormName,
                    View.BusinessLogic.Library.DictionariesContainer.Resources.DictionariesContainerFormName,
                    new[] { "JalmeZo.Business logic.Documents library" }, 
                    new[] { "Dictionaries" },
                    new string[0])
                {
                    CustomFormInfoActionInfos = View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // Passes string.Empty as the leading string, where neighbouring entries pass a fixed
            // string or use the shorter overload. Its name and description share one resource.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window),
                    FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Library.FoldersConatainer.FoldersConatainerForm),
                    string.Empty,
                    null,
                    View.BusinessLogic.Library.FoldersConatainer.FoldersConatainerForm.UniqueName,
                    View.BusinessLogic.Library.FoldersConatainer.Resources.FoldersConatainerForm,
                    View.BusinessLogic.Library.FoldersConatainer.Resources.FoldersConatainerForm,
                    new[] { "JalmeZo.Business logic.Documents library" },
                     new[] { "Folders" },
                    new string[0])
                {
                    CustomFormInfoActionInfos = View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // The priority is BelowNormal + 250, an enum value offset by 250 from BelowNormal.
            // Wherever priorities are compared, this sets it apart from the many plain BelowNormal
            // entries. It names the 'Users groups' attribute.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window),
                    FormPriority.BelowNormal + 250,
                    typeof(View.BusinessLogic.Library.UsersContainer.UsersContainerForm),
                    null,
                    View.BusinessLogic.Library.UsersContainer.UsersContainerForm.UniqueName,
                    View.BusinessLogic.Library.UsersContainer.Resources.UsersContainerFormName,
                    View.BusinessLogic.Library.UsersContainer.Resources.UsersContainerFormName,
                    new[] { "JalmeZo.Business logic.Object with Users groups" }, 
                    new[] { "Users groups"})
                {
                    CustomFormInfoActionInfos = View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // FolderControl is registered again further down for the plain folder category. Here
            // it serves the dictionary category under the dictionary folder form's unique name and
            // resources, so the two entries are told apart by unique name.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.Folder.FolderControl),
                    null,
                    View.BusinessLogic.Dictionary.DictionaryFolderForm.UniqueName,
                    View.BusinessLogic.Dictionary.Resources.DictionaryFolderFormName,
                    View.BusinessLogic.Dictionary.Resources.DictionaryFolderFormName,
                    new[] { "JalmeZo.Business logic.Dictionary" },
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.Folder.FolderControlActions.ActionInfos
                });

            // A ready-made info class is appended as it is. Its context, priority and names are
            // set inside that class, not here.
            PluginManagment.AppendCustomFormInfo(new View.BusinessLogic.Dictionary.Document.DictionaryDocumentsContainerFormInfo());

            // CustomFormInfoActionInfos is set to null explicitly, so this form carries no action
            // descriptions.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(FormContext.Inplace, FormPriority.Normal,
                                   typeof (View.BusinessLogic.DocumentTypeField.DocumentTypeFieldPropertiesControl), null,
                                   "{74A857B7-70A2-4f94-8FC0-B96CF95B9376}",
                                   Resource.DocumentTypeField, Resource.DocumentTypeFieldDesc,
                                   new[] {"JalmeZo.Business logic.Document type field"},
                                   null)
                {
                CustomFormInfoActionInfos = null
                });

            // Attribute properties control. Its brace-wrapped unique name appears, together with
            // the document type field properties name, in the trailing array of the document type
            // field form below.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(FormContext.Inplace, FormPriority.Normal,
                                   typeof (View.AttributePropertiesControl),
                                   null,
                                   "{FA92809F-FE9C-4125-B977-AAEA2C8D24CA}",
                                   Resource.CategoryAttribute, Resource.CategoryAttributeDesc,
                                   new[] { "JalmeZo.System.Attribute" },
                                   null)
                {
                    CustomFormInfoActionInfos = null
                });

            // The document type field form registers for the system attribute category and lists
            // both properties controls above in its trailing array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof (View.BusinessLogic.DocumentType.DocumentTypeField.DocumentTypeFieldForm),
                    "0000000473573E8CB40C49B8AD6FBD69FF713894",
                    null, 
                    View.BusinessLogic.DocumentType.DocumentTypeField.DocumentTypeFieldForm.UniqueName,
                    View.BusinessLogic.DocumentType.DocumentTypeField.Resources.DocumentTypeFieldName,
                    View.BusinessLogic.DocumentType.DocumentTypeField.Resources.DocumentTypeFieldDescription,
                    new[] {"JalmeZo.System.Attribute"},
                    null,
                    new[] {"{FA92809F-FE9C-4125-B977-AAEA2C8D24CA}", "{74A857B7-70A2-4f94-8FC0-B96CF95B9376}"}
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Field access list form for the attribute category, naming the 'Modification actors'
            // attribute and offered embedded and as a window, with string.Empty as the leading
            // string.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo((FormContext.InplaceContainer | FormContext.Window), FormPriority.Normal,
                                   typeof(View.BusinessLogic.DocumentType.DocumentTypeField.ACL.DocumentTypeFieldACLForm),
                                   string.Empty,
                                   null,
                                   View.BusinessLogic.DocumentType.DocumentTypeField.ACL.DocumentTypeFieldACLForm.UniqueName,
                                   View.BusinessLogic.DocumentType.DocumentTypeField.Resources.DocumentTypeFieldACLFormName,
                                   View.BusinessLogic.DocumentType.DocumentTypeField.Resources.DocumentTypeFieldACLFormName,
                                   new[] {"JalmeZo.System.Attribute"},
                                   new[] {"Modification actors"},
                                   new string[0])
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // The generic object container, registered as a CustomContainerFormInfo for the base
            // object category with MainView priority. When its description is an
            // IInplaceContainerInfo, GetFormInfos clones it once for each eligible container
            // attribute of the category. The container override strings elsewhere in this
            // constructor are compared against those clones' names.
            PluginManagment.AppendCustomFormInfo(
                new CustomContainerFormInfo(
                    FormContext.InplaceContainer, FormPriority.MainView,
                    typeof(View.ObjectContainer.ObjectContainerInplaceForm),
                    null,
                    View.ObjectContainer.ObjectContainerInplaceForm.UniqueName,
                    Resource.Documents,
                    Resource.DocumentsDesc,
                    new[] { "JalmeZo.System.Object" },
                    null
                ) 
                {
                    CustomFormInfoActionInfos = View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // Attachments form at BelowNormal + 250, naming the 'Attached files' attribute of the
            // object-with-attachments category. Its name constant is UniqName, used as it stands.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.BelowNormal + 250,
                    typeof(View.BusinessLogic.Attachment.AttachmentsInplaceForm),
                    null,
                    View.BusinessLogic.Attachment.AttachmentsInplaceForm.UniqName,
                    View.BusinessLogic.Attachment.Resources.AttachmentsFormName,
                    View.BusinessLogic.Attachment.Resources.AttachmentsFormDesc,
                    new[] { "JalmeZo.System.Messaging.Object with attached file"},
                    new[] { "Attached files" })
                {
                    CustomFormInfoActionInfos =
                        View.BusinessLogic.Attachment.AttachmentsInplaceFormActions.ActionInfos
                });

            // Field settings form for the system category, combining Inplace with
            // SelectionProvider. Wherever a context is tested with a bitwise AND, as in
            // GetFormInfos and OpenForm, it passes a test for either flag.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.Inplace | FormContext.SelectionProvider), FormPriority.BelowNormal,
                    typeof (View.BusinessLogic.DocumentType.FieldSettings.DocumentCardFieldSettingsInplaceForm),
                    null, View.BusinessLogic.DocumentType.FieldSettings.DocumentCardFieldSettingsInplaceForm.UniqueName,
                    Resource.DocumentTypeFieldSettings, Resource.DocumentTypeFieldSettingsDesc,
                    new[] {"JalmeZo.System.Category"},
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Employee properties at BelowNormal - 1, one step below the role control that follows
            // at plain BelowNormal for the same category. While it is in a result, its override
            // list removes the document card form.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal - 1,
                    typeof (View.BusinessLogic.Employee.EmployeePropertiesControl),
                    "000000042023799A98C247F89C08BDC292F587DE", null,
                    View.BusinessLogic.Employee.EmployeePropertiesControl.UniqueName,
                    Resource.Employee, Resource.EmployeeDesc,
                    new[] {"JalmeZo.Business logic.Employee"},
                    null,
                    new string[0]
                    )
                {
                    OverridenFromsUniqueNames = new[]
                                                {
                                                    DataRepresentation.View.DocumentCard.DocumentCardInplaceForm.UniqueName
                                                },
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Employee role control, with the same category and context as the properties control
            // above, is told apart from it only by priority and unique name.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Employee.Role.RolePropertyControl),
                    null, "{498FCF76-B647-489e-B3CC-359187B70253}",
                    Resource.Role, Resource.RoleDesc,
                    new[] {"JalmeZo.Business logic.Employee"},
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.Employee.Role.RolePropertyControlActions.ActionInfos
                });

            // Common human properties at BelowNormal + 50. The contacts control below is at
            // BelowNormal + 150, so the two keep a fixed gap of 100.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal + 50, 
                    typeof(View.BusinessLogic.Human.CommonPropertyControl),
                    "000000042023799A98C247F89C08BDC292F587DE",
                    null, View.BusinessLogic.Human.CommonPropertyControl.UniqueName,
                    Resource.Human, Resource.HumanDesc,
                    new[] {"JalmeZo.Business logic.Human"},
                    null,
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Contacts control for the contacts category, using the same leading string as the
            // user and human registrations.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal + 150, 
                    typeof(View.BusinessLogic.Human.ContactsPropertyControl),
                    "000000042023799A98C247F89C08BDC292F587DE",
                    null, View.BusinessLogic.Human.ContactsPropertyControl.UniqueName,
                    Resource.Contacts, Resource.ContactsDesc,
                    new[] {"JalmeZo.Business logic.Contacts"},
                    null,
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Department properties at Normal. The department container further down passes the
            // same leading string.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.Department.DepartmentPropertyControl),
                "00000004222DDD1D490F4553B0274FAEA32BCC0C",
                null, "{D2810844-EA19-4398-B2DB-F435A13786DE}",
                Resource.Department, Resource.DepartmentDesc,
                new[] { "JalmeZo.Business logic.Department" }, 
                null,
                new string[0]
                )
            {
                CustomFormInfoActionInfos = View.BusinessLogic.Department.DepartmentPropertyControlActions.ActionInfos
            });

            // Position properties at BelowNormal, using the shorter overload without a leading
            // string.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Position.PositionPropertyControl),
                    null,
                    "{644A99FF-D2CB-4d7d-A362-68E29304FC11}",
                    Resource.Position, Resource.PositionDesc,
                    new[] { "JalmeZo.Business logic.Employee position" },
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Department folders role control at BelowNormal - 1, the same one-step offset given
            // to the employee properties control.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal - 1,  
                    typeof(View.BusinessLogic.Department.Role.RolePropertyControl),
                    null, "{8AA29B91-111A-4d75-89F7-79E55E16B259}",
                    Resource.DepartmentFolders, Resource.DepartmentFoldersDesc,
                    new[] {"JalmeZo.Business logic.Department"},
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.Department.Role.RolePropertyControlActions.ActionInfos
                });

            // External modules dictionary control, embedded container only, naming the 'External
            // modules' attribute, with string.Empty as the leading string.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.InplaceContainer, FormPriority.BelowNormal,
                    typeof(View.ExternalModules.ExternalModulesPropertiesControl),
                    string.Empty,
                    null, "{A25FDCF5-2336-4763-A21B-C7DB7BFA418F}",
                    Resource.ExternalModules, Resource.ExternalModulesDesc,
                    new[] { "JalmeZo.System.External module dictionary" },
                    new[] { "External modules" },
                    new string[0]
                    )
                {
                    // Its action set is a static member of the control type itself, not of a
                    // separate actions class.
                    CustomFormInfoActionInfos = View.ExternalModules.ExternalModulesPropertiesControl.ActionInfos
                });

            // Single module properties, embedded at Normal, for the external module category.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.ExternalModules.ModulePropertiesControl), 
                    null,
                    "{232FD621-14FB-4904-824B-99624E4A0C3A}",
                    Resource.MODULE, Resource.MODULE_DESC,
                    new[] { "JalmeZo.System.External module" },
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Locked objects form, Hidden together with Window at AboveHigh. The Window flag makes
            // it a candidate in OpenForm's search of window forms.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Hidden | FormContext.Window,
                    FormPriority.AboveHigh,
                    typeof(DataRepresentation.View.LockedObjects.LockedObjectsForm),
                    null, DataRepresentation.View.LockedObjects.LockedObjectsForm.UniqName,
                    DataRepresentation.View.LockedObjects.Resources.Name,
                    DataRepresentation.View.LockedObjects.Resources.Desc,
                    new[] { "JalmeZo.System.Data.Locked object dictionary" },
                    null
                    )
                {
                    CustomFormInfoActionInfos = DataRepresentation.View.LockedObjects.LockedObjectsFormActions.ActionInfos
                });

            // Users-and-groups deleter with three flags at once, naming both the 'Users' and
            // 'Groups' attributes of the users and groups dictionary.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Hidden | FormContext.Window | FormContext.InplaceContainer,
                    FormPriority.AboveHigh,
                    typeof(DataRepresentation.View.UserAndGroupDeleter.UserAndGroupDeleterForm),
                    null, DataRepresentation.View.UserAndGroupDeleter.UserAndGroupDeleterForm.UniqName,
                    DataRepresentation.View.UserAndGroupDeleter.Resources.Name,
                    DataRepresentation.View.UserAndGroupDeleter.Resources.Desc,
                    new[] { "JalmeZo.System.Users and groups dictionary" },
                    new[] { "Users", "Groups" })
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Department account delete disabler, Hidden and Window at AboveHigh, with no
            // attribute names given.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Hidden | FormContext.Window,
                    FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.UserAndGroupDeleter.DepartmentAccountDeleteDisabler),
                    null, View.BusinessLogic.UserAndGroupDeleter.DepartmentAccountDeleteDisabler.UniqName,
                    View.BusinessLogic.UserAndGroupDeleter.Resources.DepartmentAccountDeleteDisablerName,
                    View.BusinessLogic.UserAndGroupDeleter.Resources.DepartmentAccountDeleteDisablerDesc,
                    new[] { "JalmeZo.Business logic.Department account" },
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // A second deleter type reuses the first deleter's name and description resources but
            // targets the employee dictionary and its 'Employees' attribute.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Hidden | FormContext.Window | FormContext.InplaceContainer,
                    FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.UserAndGroupDeleter.UserAndGroupDeleterForm2),
                    null, View.BusinessLogic.UserAndGroupDeleter.UserAndGroupDeleterForm2.UniqName,
                    DataRepresentation.View.UserAndGroupDeleter.Resources.Name,
                    DataRepresentation.View.UserAndGroupDeleter.Resources.Desc,
                    new[] { "JalmeZo.Business logic.Employee dictionary" },
                    new[] { "Employees" })
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Acting actors form for users with acting actors, naming the 'Acting actors'
            // attribute, at AboveHigh.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.Employee.ActingActors), 
                    "0000000404DAFFED4112454ABE97F7820311262C", 
                    null, 
                    View.BusinessLogic.Employee.ActingActors.UniqName,
                    View.BusinessLogic.Employee.ActingActors.FormName, 
                    View.BusinessLogic.Employee.ActingActors.Description,
                    new[] { "JalmeZo.System.Access control.Roles.User with acting actors" }, 
                    new[] { "Acting actors" },
                    new string[0])
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Department acting actors form, naming the same 'Acting actors' attribute for the
            // department category.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.Department.ActingActors),
                    "00000004EB3AD320771E4E84AFD37F3A89ADC8EA",
                    null, 
                    View.BusinessLogic.Department.ActingActors.UniqueName,
                    ObjectModel.Properties.Resources.ActingActorsFormName,
                    ObjectModel.Properties.Resources.ActingActorsDescription,
                    new[] { "JalmeZo.Business logic.Department" }, 
                    new[] { "Acting actors" },
                    new string[0])
                    {
                        // When both acting actors forms come back for one category, this override
                        // list removes the employee form, and the department form stays.
                        OverridenFromsUniqueNames = new[]
                                                {
                                                    View.BusinessLogic.Employee.ActingActors.UniqName,
                                                },
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // NumeratorEditorInplaceForm is registered twice. This entry is for the numerator
            // category with two attribute names. The second entry, further down, is for the simple
            // numerator category with none.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.InplaceContainer | FormContext.Window, FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Numerator.NumeratorEditorInplaceForm),
                    null, View.BusinessLogic.Numerator.NumeratorEditorInplaceForm.UniqName,
                    View.BusinessLogic.Numerator.NumeratorEditorInplaceForm.FormName,
                    View.BusinessLogic.Numerator.NumeratorEditorInplaceForm.Description,
                    new[] { "JalmeZo.Business logic.Numerator" }, 
                    new[] { "Reserved numbers", "Priority numbers" })
                {
                    // While this form is listed, the generic container clone for the 'Documents
                    // types' attribute of the numerator-for-document-types category is removed.
                    OverridenFromsUniqueNames = new[]
                                                {
                                                    ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.Business logic.Numerator.Numerator for documents types\\Documents types"
                                                },
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Numerators-in-department form for the department category, naming 'Used numerators'
            // and using the generic container's actions.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Window | FormContext.InplaceContainer,
                    FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Numerator.NumeratorsInDepartmentInplaceForm),
                    null, View.BusinessLogic.Numerator.NumeratorsInDepartmentInplaceForm.UniqName,
                    View.BusinessLogic.Numerator.NumeratorsInDepartmentInplaceForm.FormName,
                    View.BusinessLogic.Numerator.NumeratorsInDepartmentInplaceForm.Description,
                    new[] { "JalmeZo.Business logic.Department" }, 
                    new[] { "Used numerators" })
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // Numerator dictionary form, naming the 'Numerators' attribute, offered embedded and
            // as a window.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Window | FormContext.InplaceContainer,
                    FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Numerator.NumeratorsInplaceForm),
                    null, View.BusinessLogic.Numerator.NumeratorsInplaceForm.UniqName,
                    View.BusinessLogic.Numerator.NumeratorsInplaceForm.FormName,
                    View.BusinessLogic.Numerator.NumeratorsInplaceForm.Description,
                    new[] { "JalmeZo.Business logic.Numerator dictionary" }, 
                    new[] { "Numerators" })
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // The reserved numbers form and the priority numbers form after it each name one of
            // the two attributes that the numerator editor also names. They are registered at
            // AboveHigh rather than BelowNormal.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.Window | FormContext.InplaceContainer),
                    FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.Numerator.ReservedNumbersInplaceForm),
                    null, View.BusinessLogic.Numerator.ReservedNumbersInplaceForm.UniqName,
                    View.BusinessLogic.Numerator.ReservedNumbersInplaceForm.FormName,
                    View.BusinessLogic.Numerator.ReservedNumbersInplaceForm.Description,
                    new[] { "JalmeZo.Business logic.Numerator" }, 
                    new[] { "Reserved numbers" })
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.Window | FormContext.InplaceContainer),
                    FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.Numerator.PriorityNumbersInplaceForm),
                    null, View.BusinessLogic.Numerator.PriorityNumbersInplaceForm.UniqName,
                    View.BusinessLogic.Numerator.PriorityNumbersInplaceForm.FormName,
                    View.BusinessLogic.Numerator.PriorityNumbersInplaceForm.Description,
                    new[] { "JalmeZo.Business logic.Numerator" }, 
                    new[] { "Priority numbers" })
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // Reserved number storage form for its storage category, naming 'Entries', at Normal
            // with its own actions class.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.Normal,
                    typeof(View.BusinessLogic.Numerator.ReservedNumberStorageInplaceForm),
                    null, View.BusinessLogic.Numerator.ReservedNumberStorageInplaceForm.UniqName,
                    View.BusinessLogic.Numerator.ReservedNumberStorageInplaceForm.FormName,
                    View.BusinessLogic.Numerator.ReservedNumberStorageInplaceForm.Description,
                    new[] { "JalmeZo.Business logic.Document registration.Reserved number storage" },
                    new[] { "Entries" })
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.Numerator.ReservedNumberStorageFormActions.ActionInfos
                });

            // Editors for single reserved and priority numbers are embedded only. In the container
            // branch of GetFormInfos they therefore skip all attribute matching.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.BelowNormal,
                typeof(View.BusinessLogic.Numerator.ReservedNumberEditorInplaceForm),
                null, View.BusinessLogic.Numerator.ReservedNumberEditorInplaceForm.UniqName,
                View.BusinessLogic.Numerator.ReservedNumberEditorInplaceForm.FormName,
                View.BusinessLogic.Numerator.ReservedNumberEditorInplaceForm.Description,
                new[] { "JalmeZo.Business logic.Reserved number" }, 
                null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.BelowNormal,
                typeof(View.BusinessLogic.Numerator.PriorityNumberEditorInplaceForm),
                null, View.BusinessLogic.Numerator.PriorityNumberEditorInplaceForm.UniqName,
                View.BusinessLogic.Numerator.PriorityNumberEditorInplaceForm.FormName,
                View.BusinessLogic.Numerator.PriorityNumberEditorInplaceForm.Description,
                new[] { "JalmeZo.Business logic.Priority number" }, 
                null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Second registration of the numerator editor, for the simple numerator category, with
            // a null attribute array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.InplaceContainer | FormContext.Window, FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Numerator.NumeratorEditorInplaceForm),
                    null, View.BusinessLogic.Numerator.NumeratorEditorInplaceForm.UniqName,
                    View.BusinessLogic.Numerator.NumeratorEditorInplaceForm.FormName,
                    View.BusinessLogic.Numerator.NumeratorEditorInplaceForm.Description,
                    new[] { "JalmeZo.Business logic.Simple numerator" }, 
                    null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Container for numerator document types. Its attribute name is read from the
            // registration schema constant, not written out as a literal.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.InplaceContainer, FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Numerator.NumeratorDocTypesContainerForm),
                    null, View.BusinessLogic.Numerator.NumeratorDocTypesContainerForm.UniqName,
                    View.BusinessLogic.Numerator.NumeratorDocTypesContainerForm.FormName,
                    View.BusinessLogic.Numerator.NumeratorDocTypesContainerForm.Description,
                    new[] {"JalmeZo.Business logic.Numerator.Numerator for documents types"},
                    new[]{ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Name})
                {
                    CustomFormInfoActionInfos = View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // Connecting-in-departments form for the numerator category, embedded at BelowNormal.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Numerator.ConnectingInDepartmentsForm),
                    null, View.BusinessLogic.Numerator.ConnectingInDepartmentsForm.UniqName,
                    View.BusinessLogic.Numerator.ConnectingInDepartmentsForm.FormName,
                    View.BusinessLogic.Numerator.ConnectingInDepartmentsForm.Description,
                    new[] { "JalmeZo.Business logic.Numerator" }, 
                    null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Folder card form for folders with extended properties, at AboveHigh, reusing the
            // document card's action set.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.AboveHigh,
                    typeof(View.DocumentCard.FolderCardInplaceForm),
                    null, View.DocumentCard.FolderCardInplaceForm.UniqName,
                    View.DocumentCard.FolderCardInplaceForm.FormName,
                    View.DocumentCard.FolderCardInplaceForm.FormName,
                    new[] {"JalmeZo.Business logic.Folder with extended properties"},
                    null
                    )
                {
                    CustomFormInfoActionInfos = DataRepresentation.View.DocumentCard.DocumentCardInplaceFormActions.ActionInfos
                });

            // Profile dictionary form and the user profile form after it, both at BelowNormal,
            // each with a brace-wrapped identifier as its unique name.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof(View.Profiles.DictionaryForm),
                    null, "{18E1A3B6-9EE4-4429-9FFB-24031D0C6625}",
                    View.Profiles.Resources.DictionaryFormName,
                    View.Profiles.Resources.DictionaryFormDesc,
                    new[] { "JalmeZo.ObjectModel.Profiles dictionary" },
                    null)
                {
                    CustomFormInfoActionInfos = DataRepresentation.View.BasePropertiesControlActions.ActionInfos
                });

            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof(View.Profiles.UserForm),
                    null, "{06DE6E39-1342-4adc-B3B2-E91E10B1C340}",
                    View.Profiles.Resources.UserFormName,
                    View.Profiles.Resources.UserFormDesc,
                    new[] { "JalmeZo.ObjectModel.User.Profiles" },
                    null)
                {
                    CustomFormInfoActionInfos = DataRepresentation.View.BasePropertiesControlActions.ActionInfos
                });

            // The profile editor is made of three entries for the profile category: the categories
            // view at BelowNormal, the forms view at BelowNormal + 50, and a Hidden window
            // controller at AboveHigh.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                typeof(View.Profiles.ProfileEditor2.CategoriesView),
                null, View.Profiles.ProfileEditor2.CategoriesView.UniqName,
                View.Profiles.ProfileEditor2.Resources.CategoriesViewName,
                View.Profiles.ProfileEditor2.Resources.CategoriesViewDesc,
                new[] { "JalmeZo.ObjectModel.Profile" },
                null)
                {
                CustomFormInfoActionInfos =
                                           View.Profiles.ProfileEditor2.CategoriesViewActions.ActionInfos
                });

            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal + 50,
                    typeof(View.Profiles.ProfileEditor2.FormsView),
                    null, View.Profiles.ProfileEditor2.FormsView.UniqName,
                    View.Profiles.ProfileEditor2.Resources.FormsViewName,
                    View.Profiles.ProfileEditor2.Resources.FormsViewDesc,
                    new[] { "JalmeZo.ObjectModel.Profile" },
                    null)
                {
                    CustomFormInfoActionInfos =
                                           View.BasePropertiesControlActions.ActionInfos
                });

            // The controller is Hidden and Window, so it can be found by OpenForm's search of
            // window forms without being named in any attribute claim.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Hidden | FormContext.Window, FormPriority.AboveHigh,
                    typeof(View.Profiles.ProfileEditor2.ProfileFormsController),
                    null, View.Profiles.ProfileEditor2.ProfileFormsController.UniqName,
                    View.Profiles.Resources.EditorName,
                    View.Profiles.Resources.EditorDesc,
                    new[] { "JalmeZo.ObjectModel.Profile" },
                    null)
                {
                    CustomFormInfoActionInfos =
                                           View.BasePropertiesControlActions.ActionInfos
                });

            // The two statistic forms share the leading string and the name resource but target
            // the statistics settings and statistics entry categories. The client statistic below
            // uses the plain string "DocumentStatistic" as its unique name.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.Statistic.Statistic),
                "0000000400A01188E2624CF3874D3301812BC4DE",
                 null, 
                 "{AD773CA3-931D-4ee7-BACC-D56AF95154C7}",
                DataRepresentation.View.BusinessLogic.Statistic.Resource.Resource.Name,
                Resource.StatisticDesc,
                new[] { "JalmeZo.Business logic.Statistics.Settings" },
                null,
                new string[0]
                )
            {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
            });

            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.ClientStatistic.ClientStatistic),
                "0000000400A01188E2624CF3874D3301812BC4DE",
                 null, "DocumentStatistic",
                DataRepresentation.View.BusinessLogic.Statistic.Resource.Resource.Name,
                Resource.StatisticDesc,
                new[] { "JalmeZo.Business logic.Statistics.Entry" },
                null,
                new string[0]
                )
            {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
            });

            // CustomFormInfoUserGroup takes an extra array of group OIDs, here the operators group
            // and the administrators group, placed before the leading string.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfoUserGroup(
                FormContext.Inplace, FormPriority.BelowNormal,
                typeof(View.BusinessLogic.Statistic.StatisticsContainerInplaceFrom),
                null,
                new[] { OperatorsGroup.OID, ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID },
                "0000000400A01188E2624CF3874D3301812BC4DE",
                View.BusinessLogic.Statistic.StatisticsContainerInplaceFrom.UniqueName,
                DataRepresentation.View.BusinessLogic.Statistic.Resource.Resource.Name,
                DataRepresentation.View.BusinessLogic.Statistic.Resource.Resource.ContainerFormDescription,
                new[] { "JalmeZo.Business logic.Statistics.Document" },
                null)
            {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
            });

            // Gender form, embedded at Normal, with a brace-wrapped identifier as its unique name.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.Gender.Gender),
                null,
                "{6553D334-81FA-4898-96A7-5C25314523AA}",
                DataRepresentation.View.BusinessLogic.Gender.Resources.Resource.Name, 
                Resource.GenderDesc,
                new[] { "JalmeZo.Business logic.Gender" },
                null
                )
            {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
            });

            // User address form at BelowNormal for the messaging address category, with an empty
            // trailing array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace,
                    FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Address.AddressPropertiesControl),
                    "000000042023799A98C247F89C08BDC292F587DE", 
                    null, 
                    View.BusinessLogic.Address.AddressPropertiesControl.UniqueName, 
                    View.BusinessLogic.Address.Resources.Name,
                    View.BusinessLogic.Address.Resources.Description,
                    new[] {"JalmeZo.System.Messaging.User address"},
                    null,
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Mail user form. Like the employee properties control, it removes the document card
            // form from a result it appears in.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.Messaging.MailUser.MailUser), 
                    null, View.Messaging.MailUser.MailUser.UniqueName,
                    View.Messaging.MailUser.Resource.Name,
                    Resource.MailUserDesc,
                    new[] { "JalmeZo.System.Messaging.Mail user" }, 
                    null)
                    {
                        // The override list holds a form's unique name directly, not a
                        // container-category-attribute path, so it removes that form itself.
                        OverridenFromsUniqueNames = new[]
                                                {
                                                    DataRepresentation.View.DocumentCard.DocumentCardInplaceForm.UniqueName
                                                },
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Distribution list form at Normal for the distribution list category, with its own
            // actions class.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.Messaging.DistributionList.DistributionList),
                    null, View.Messaging.DistributionList.DistributionList.UniqueName, 
                    View.Messaging.DistributionList.Resource.Name,
                    Resource.DistributionListDesc,
                    new[] { "JalmeZo.System.Messaging.Distribution list" }, 
                    null)
                    {
                        // Removes the generic container clone for the list's 'Mailing addresses'
                        // attribute while this form is listed.
                        OverridenFromsUniqueNames = new[]
                                                {
                                                    ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.System.Messaging.Distribution list\\Mailing addresses"
                                                },
                    CustomFormInfoActionInfos = View.Messaging.DistributionList.DistributionListActions.ActionInfos
                });

            // Address book view, SelectionProvider only, using the selection container's action
            // set. OpenForm's embedded path accepts requests that carry this flag.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.SelectionProvider, FormPriority.Normal,
                    typeof(View.Messaging.AddressBooksView.AddressesBookView),
                    null, View.Messaging.AddressBooksView.AddressesBookView.UniqueName,
                    View.Messaging.AddressBooksView.Resource.Name,
                    Resource.AddressBookContainerDesc,
                    new[] {"JalmeZo.System.Messaging.Address books container"}, 
                    null)
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2Actions.
                            ActionInfos
                });

            // Document type selection container for SelectionProvider. Its attribute name is read
            // from the document type dictionary schema.
            PluginManagment.AppendCustomFormInfo(
                new CustomContainerFormInfo(
                    FormContext.SelectionProvider, FormPriority.Normal,
                    typeof(View.BusinessLogic.DocumentType.DocumentTypeSelectionForm),
                    null,
                    View.BusinessLogic.DocumentType.DocumentTypeSelectionForm.UniqueName,
                    View.ObjectContainer.Resource.ObjectContainerSelectionFormName,
                    View.ObjectContainer.Resource.ObjectContainerSelectionFormDescription,
                    new[] { "JalmeZo.Business logic.Document type dictionary" },
                    new[] { ExternalModules.BusinessLogic.Schema.DocumentTypeDictionary.Attributes.DocumentTypes.Name })
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2Actions.
                            ActionInfos
                });

            // Recurrent task form. Its trailing array lists the system task form. The
            // start-of-script form below lists both the recurrent task identifier and the system
            // task form, which links the three task forms by name.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.BelowNormal,
                typeof(View.RecurrentTasks.RecurrentTaskForm),
                null, "{36DA49CE-8C74-4CAA-8ACF-DCEFC973F7F5}", 
                View.RecurrentTasks.Resources.RecurrentTaskFormName,
                View.RecurrentTasks.Resources.RecurrentTaskFormDescription,
                new[] { "JalmeZo.System.Task.Recurrent tasks.Recurrent" }, 
                null,
                new[] { View.RecurrentTasks.SystemTaskForm.UniqName })
                {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.BelowNormal,
                typeof(View.RecurrentTasks.StartOfScriptTaskForm),
                null, View.RecurrentTasks.StartOfScriptTaskForm.UniqueName,
                View.RecurrentTasks.Resources.ScriptTaskFormName, 
                View.RecurrentTasks.Resources.ScriptTaskFormName,
                new[] { "JalmeZo.System.Task.Start of script" }, 
                null,
                new[] { "{36DA49CE-8C74-4CAA-8ACF-DCEFC973F7F5}", View.RecurrentTasks.SystemTaskForm.UniqName})
                {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // The base system task form, whose UniqName is the one both task forms above list.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.BelowNormal,
                typeof(View.RecurrentTasks.SystemTaskForm),
                null, View.RecurrentTasks.SystemTaskForm.UniqName, 
                View.RecurrentTasks.Resources.SystemTaskFormName,
                View.RecurrentTasks.Resources.SystemTaskFormName,
                new[] { "JalmeZo.System.Task" },
                null
                )
                {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Routes form for documents, embedded container only, naming the routes attribute read
            // from the routes schema, with an empty trailing array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.InplaceContainer,  
                FormPriority.BelowNormal,
                typeof(View.BusinessLogic.Routes.InplaceForm.RouteInplaceForm3),
                "000000043829EB13592344B19B17196F4B2F9192", 
                null,
                View.BusinessLogic.Routes.InplaceForm.RouteInplaceForm3.UniqName,
                View.BusinessLogic.Routes.Resources.RouteInplaceForm_Name,
                View.BusinessLogic.Routes.Resources.RouteInplaceForm_Descrition,
                new[] { "JalmeZo.Business logic.Routes.Document" },
                new[] { ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Name },
                new string[0]
                )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.Routes.InplaceForm.RouteInplaceForm3Actions.ActionInfos
                });

            // Name and description are passed as literal strings instead of resources. The
            // category is the route view category.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof (View.BusinessLogic.Routes.InplaceForm.Views.RoutesViewsManager), null, View.BusinessLogic.Routes.InplaceForm.Views.RoutesViewsManager.UniqueName,
                    "View.BusinessLogic.Routes.InplaceForm.Views.RoutesViewsManager",
                    "Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes", new[] {"JalmeZo.Business logic.Routes.Route.View"},
                    null)
                {
                    // While this manager is listed, it removes the customize view form from the
                    // result, so route views replace the generic view editor.
                    OverridenFromsUniqueNames = new[] {ObjectModel.DataRepresentation.View.Views.CustomizeViewForm.UniqueName},
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Routes settings for the routes root category, naming the attribute 'Right to delete
            // routes in the documents'.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace , FormPriority.Normal,
                    typeof(View.BusinessLogic.Routes.Settings.RoutesSettingsForm),
                    "000000043829EB13592344B19B17196F4B2F9192", 
                    null,
                    View.BusinessLogic.Routes.Settings.RoutesSettingsForm.UniqName,
                    View.BusinessLogic.Routes.Resources.RoutesSettingsForm_Name,
                    View.BusinessLogic.Routes.Resources.RoutesSettingsForm_Description,
                    new[] { "JalmeZo.Business logic.Routes.RoutesRoot" },
                    new[] { "Right to delete routes in the documents" },
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Coordination form for coordinate points, embedded at Normal.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.Coordination.InplaceForm),
                null, View.BusinessLogic.Coordination.InplaceForm.UniqName,
                View.BusinessLogic.Coordination.Resources.FormName, View.BusinessLogic.Coordination.Resources.FormDesc,
                new[] { "JalmeZo.Business logic.Coordination.Coordinate point" }, 
                null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // User department form, Window with SelectionProvider, for the employee dictionary.
            // Its trailing array names the document card and folder control forms. As a window
            // form with the selection flag, it can be the single match that OpenForm creates for
            // that category.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Window | FormContext.SelectionProvider,
                    FormPriority.Normal,
                    typeof(View.BusinessLogic.UserDepartmentForm.UserDepartmentInplaceForm),
                    null, View.BusinessLogic.UserDepartmentForm.UserDepartmentInplaceForm.UniqueName,
                    View.BusinessLogic.UserDepartmentForm.Resource.Name,
                    View.BusinessLogic.UserDepartmentForm.Resource.Description,
                    new[] { "JalmeZo.Business logic.Employee dictionary" },
                    null,
                    new[] { DataRepresentation.View.DocumentCard.DocumentCardInplaceForm.UniqueName, View.BusinessLogic.Folder.FolderControl.UniqueName }
                    )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.UserDepartmentForm.UserDepartmentInplaceFormActions.ActionInfos
                });

            // Typical text record form. The group form and the record container follow for related
            // typical text categories.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.TypicalTexts.RecordInplaceForm),
                "000000049BDE4B80C5DC41C2AF9B5A7A9C5A22DD", 
                null,
                View.BusinessLogic.TypicalTexts.RecordInplaceForm.UniqueName,
                View.BusinessLogic.TypicalTexts.Resource.TypicalTextRecordInplaceFormName,
                View.BusinessLogic.TypicalTexts.Resource.TypicalTextRecordInplaceFormDescription,
                new[] { "JalmeZo.Business-logic.Typical text.Text" },
                null,
                new string[0]
                )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.TypicalTexts.GroupInplaceForm),
                null, View.BusinessLogic.TypicalTexts.GroupInplaceForm.UniqueName,
                View.BusinessLogic.TypicalTexts.Resource.TypicalTextGroupInplaceFormName,
                View.BusinessLogic.TypicalTexts.Resource.TypicalTextGroupInplaceFormDescription,
                new[] { "JalmeZo.Business-logic.Typical text.Text group" },
                null
                )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.TypicalTexts.RecordContainerInplaceForm),
                "000000049BDE4B80C5DC41C2AF9B5A7A9C5A22DD", null,
                View.BusinessLogic.TypicalTexts.RecordContainerInplaceForm.UniqueName,
                View.BusinessLogic.TypicalTexts.Resource.RecordContainerInplaceFormText,
                View.BusinessLogic.TypicalTexts.Resource.RecordContainerInplaceFormDescription,
                new[] { "JalmeZo.Business-logic.Typical text.Dictionary of typical texts" },
                null,
                new string[0])
                {
                    // Removes the generic container clone for the 'Typical texts' attribute of the
                    // typical texts dictionary while this container is listed.
                    OverridenFromsUniqueNames = new[]
                                                {
                                                    ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.Business-logic.Typical text.Dictionary of typical texts\\Typical texts"
                                                },
                    CustomFormInfoActionInfos = View.BusinessLogic.TypicalTexts.RecordContainerInplaceFormActions.ActionInfos
                });

            // Category form for the system category. The document type form lists its unique name
            // in its trailing array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.Category.CategoryForm),
                null, View.Category.CategoryForm.UniqueName,
                View.Category.Resource.CategoryForm_Name, View.Category.Resource.CategoryForm_Description,
                new[] { "JalmeZo.System.Category" },
                null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Department views updater at AboveHigh for the department dictionary, with one
            // resource used as both name and description.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace,
                    FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.Department.UpdateView.UpdateView),
                    null, View.BusinessLogic.Department.UpdateView.UpdateView.UniqueName, 
                    Resource.UpdateViewsDepartnments, Resource.UpdateViewsDepartnments,
                    new[] {"JalmeZo.Business logic.Department dictionary"},
                    null)
                {
                    CustomFormInfoActionInfos =
                        View.BusinessLogic.Department.UpdateView.UpdateViewActions.ActionInfos
                });

            // The plain folder registration of FolderControl, under its own unique name, which the
            // user department form lists.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace,
                    FormPriority.AboveHigh,
                    typeof(View.BusinessLogic.Folder.FolderControl),
                    null, View.BusinessLogic.Folder.FolderControl.UniqueName,
                    View.BusinessLogic.Folder.Resource.FormName,
                    View.BusinessLogic.Folder.Resource.Description,
                    new[] { "JalmeZo.Business logic.Folder" },
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.Folder.FolderControlActions.ActionInfos
                });

            // Task manager form for the task dictionary. Its unique name is an identifier without
            // braces, compared as an ordinary string like every other unique name.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.TaskManager.TaskManagerInplaseForm), 
                null,
                "461EFA7B-A0E2-4aac-A0ED-ACDECCC83113",
                DataRepresentation.View.TaskManager.Resource.FormName,
                DataRepresentation.View.TaskManager.Resource.FormName,
                new[] { "JalmeZo.System.Task dictionary" }, 
                null)
                {
                    CustomFormInfoActionInfos = View.TaskManager.TaskManagerInplaseFormActions.ActionInfos
                });

            // Customize view form for the view category. The routes views manager's override list
            // removes it wherever both appear.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.Views.CustomizeViewForm),
                "00000004BB1DF32775C843E98C6479A38618B6D1", 
                null, View.Views.CustomizeViewForm.UniqueName,
                View.Views.Resource.FormName,
                View.Views.Resource.FormDescription,
                new[] { "JalmeZo.System.Views.View" }, 
                null,
                new string[0]
                )
                {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Department container, naming 'Departments' for both the department and department
            // dictionary categories. The Hidden smart deleter further down names the same
            // attribute for the same two categories, but only this entry's claim enters the set
            // that stops generic clones.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.InplaceContainer,
                    FormPriority.BelowNormal, typeof (View.BusinessLogic.Department.DepartmentContainer.DepartmentContainerControl),
                    "00000004222DDD1D490F4553B0274FAEA32BCC0C", null,
                    View.BusinessLogic.Department.DepartmentContainer.DepartmentContainerControl.UniqueName,
                    View.BusinessLogic.Department.DepartmentContainer.Resource.DisplayName,
                    View.BusinessLogic.Department.DepartmentContainer.Resource.DisplayName, new[]
                        {
                            "JalmeZo.Business logic.Department", "JalmeZo.Business logic.Department dictionary"
                        },
                    new[] {"Departments"},
                    new string[0])
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // Numerator auto-numbering manager for the numerator dictionary, embedded at Normal.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.BusinessLogic.Numerator.ManagerUpdatingNumerators),
                    null, View.BusinessLogic.Numerator.ManagerUpdatingNumerators.UniqueName,
                    View.BusinessLogic.Numerator.Resources.AutoNumberingNumeratorsFormName,
                    View.BusinessLogic.Numerator.Resources.AutoNumberingNumeratorsFormName,
                    new[] { "JalmeZo.Business logic.Numerator dictionary" }, 
                    null)
                    {
                        CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                    });

            // Public contacts folder form, with its category name read from the messaging schema.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.Messaging.PublicContacts.PublicContactsFolder.PublicContactsFolderInplaceForm),
                    null, View.Messaging.PublicContacts.PublicContactsFolder.PublicContactsFolderInplaceForm.UniqueName,
                    View.Messaging.PublicContacts.PublicContactsFolder.Resources.PublicContactsFolderInplaceFormName,
                    View.Messaging.PublicContacts.PublicContactsFolder.Resources.PublicContactsFolderInplaceFormDescription,
                    new[] { ApplicationServer.Messaging.Schema.PublicContactsFolder.Category.Name },
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.Messaging.PublicContacts.PublicContactsFolder.PublicContactsFolderInplaceFormActions.ActionInfos
                });

            // Contacts container for the contacts folder, naming the contacts attribute. Its
            // trailing array builds four container entries from the messages folder and
            // object-with-folders category names.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.InplaceContainer, FormPriority.BelowNormal,
                    typeof(View.Messaging.ContactsContainer.InplaceForm),
                    null, View.Messaging.ContactsContainer.InplaceForm.UniqueName,
                    View.Messaging.ContactsContainer.Resources.InplaceFormName,
                    View.Messaging.ContactsContainer.Resources.InplaceFormDesc,
                    new[] { ApplicationServer.Messaging.Schema.ContactsFolder.Category.Name },
                    new[] { ApplicationServer.Messaging.Schema.ContactsFolder.Attributes.Contacts.Name},
                    new[] { "JalmeZo.System.Object.ObjectContainerInplaceForm\\" + ApplicationServer.Messaging.Schema.MessagesFolder.Category.Name + "\\PR_FOLDER_ASSOCIATED_CONTENTS",
                        "JalmeZo.System.Object.ObjectContainerInplaceForm\\" + ApplicationServer.Messaging.Schema.MessagesFolder.Category.Name + "\\PR_CONTAINER_CLASS",
                        "JalmeZo.System.Object.ObjectContainerInplaceForm\\" + ApplicationServer.Messaging.Schema.MessagesFolder.Category.Name + "\\Filters",
                        "JalmeZo.System.Object.ObjectContainerInplaceForm\\" + ApplicationServer.Messaging.Schema.ObjectWithMessageFolders.Category.Name + "\\Folders"}
                    )
                {
                    CustomFormInfoActionInfos = View.Messaging.ContactsContainer.InplaceFormActions.ActionInfos
                });

            // The public contacts container repeats those four entries and puts the private
            // contacts container's unique name first.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.InplaceContainer, FormPriority.BelowNormal,
                    typeof(View.Messaging.PublicContacts.ContactsContainer.InplaceForm),
                    null, View.Messaging.PublicContacts.ContactsContainer.InplaceForm.UniqueName,
                    View.Messaging.PublicContacts.ContactsContainer.Resources.InplaceFormName,
                    View.Messaging.PublicContacts.ContactsContainer.Resources.InplaceFormDesc,
                    new[] { ApplicationServer.Messaging.Schema.PublicContactsFolder.Category.Name },
                    new[] { ApplicationServer.Messaging.Schema.ContactsFolder.Attributes.Contacts.Name},
                    new[] { DataRepresentation.View.Messaging.ContactsContainer.InplaceForm.UniqueName,
                        "JalmeZo.System.Object.ObjectContainerInplaceForm\\" + ApplicationServer.Messaging.Schema.MessagesFolder.Category.Name + "\\PR_FOLDER_ASSOCIATED_CONTENTS",
                        "JalmeZo.System.Object.ObjectContainerInplaceForm\\" + ApplicationServer.Messaging.Schema.MessagesFolder.Category.Name + "\\PR_CONTAINER_CLASS",
                        "JalmeZo.System.Object.ObjectContainerInplaceForm\\" + ApplicationServer.Messaging.Schema.MessagesFolder.Category.Name + "\\Filters",
                        "JalmeZo.System.Object.ObjectContainerInplaceForm\\" + ApplicationServer.Messaging.Schema.ObjectWithMessageFolders.Category.Name + "\\Folders"}
                    )
                {
                    CustomFormInfoActionInfos = View.Messaging.ContactsContainer.InplaceFormActions.ActionInfos
                });

            // Document card for the document category. It uses the shorter overload, with an image
            // resource where many others pass null. The employee and mail user forms override it.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof (DataRepresentation.View.DocumentCard.DocumentCardInplaceForm),
                    DataRepresentation.View.DocumentCard.Resources.image_document_16,
                    DataRepresentation.View.DocumentCard.DocumentCardInplaceForm.UniqueName,
                    DataRepresentation.View.DocumentCard.Resources.DocumentCardInplaceFormName,
                    DataRepresentation.View.DocumentCard.Resources.DocumentCardInplaceFormDesc,
                    new[] { "JalmeZo.Business logic.Document" },
                    null)
                {
                    CustomFormInfoActionInfos = DataRepresentation.View.DocumentCard.DocumentCardInplaceFormActions.ActionInfos
                });

            // Dictionary document form, also passing an image resource, with its own actions
            // class.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.Dictionary.DictionaryDocumentForm),
                View.BusinessLogic.Dictionary.Resources.image_Dictionary_Document_16,
                DataRepresentation.View.BusinessLogic.Dictionary.DictionaryDocumentForm.UniqueName,
                View.BusinessLogic.Dictionary.Resources.DictionaryDocumentFormName,
                View.BusinessLogic.Dictionary.Resources.DictionaryDocumentFormDescriprion,
                new[] { "JalmeZo.Business logic.Dictionary document" },
                null
                )
            {
                CustomFormInfoActionInfos =
                    View.BusinessLogic.Dictionary.DictionaryDocumentFormActions.ActionInfos
            });

            // A command extension rather than a form. It goes through
            // AppendCustomCommandsExtensionInfo and attaches its actions through
            // CustomCommandsExtensionActionInfos, for the task category name taken from the task
            // manager schema.
            PluginManagment.AppendCustomCommandsExtensionInfo(
                new CommandsExtensionInfo(typeof (View.TaskManager.TaskInplaceForm),
                    typeof (View.TaskManager.TaskInplaceForm).FullName,
                    View.TaskManager.Resource.Name, View.TaskManager.Resource.Desc,
                    null,
                    new[] {ApplicationServer.Managment.TaskManager.Schema.Categories.TaskCategoryUniqName}, null)
                {
                    CustomCommandsExtensionActionInfos =
                        DataRepresentation.View.TaskManager.TaskInplaceFormActions.ActionInfos
                });

            // Department smart deleter, Hidden, Window and InplaceContainer, naming 'Departments'
            // for the two department categories.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Hidden | FormContext.Window | FormContext.InplaceContainer, 
                    FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Department.DepartmentSmartDeleter.DepartmentContainerDeleter),
                    null, View.BusinessLogic.Department.DepartmentSmartDeleter.DepartmentContainerDeleter.UniqName,
                    View.BusinessLogic.Department.DepartmentSmartDeleter.Resources.Name,
                    View.BusinessLogic.Department.DepartmentSmartDeleter.Resources.Desc,
                    new[] { "JalmeZo.Business logic.Department", "JalmeZo.Business logic.Department dictionary" },
                    new[] { "Departments" })
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Registered for SelectionProvider together with Window. It is a
            // candidate for the dedicated selection window chosen in OpenForm.
            PluginManagment.AppendCustomFormInfo(new CustomFormInfo(
                FormContext.SelectionProvider | FormContext.Window,
                FormPriority.Normal, typeof(View.BusinessLogic.SelectDepartmentDialog),
                                                null, typeof(View.BusinessLogic.SelectDepartmentDialog).FullName,
                                                "DataRepresentation.View.BusinessLogic.SelectDepartmentDialog",
                                                "SelectDepartmentDialog. Context: FormContext.Window | FormContext.SelectionProvider.",
                                                new[] { "JalmeZo.Business logic.Department dictionary" },
                                                null
                                ));

            // The same selection container type is registered twice, under its full type name here
            // and under its UniqueName constant in the next entry, so there are separate entries
            // for the dictionary and the library storage categories.
            PluginManagment.AppendCustomFormInfo(
                new CustomContainerFormInfo(FormContext.SelectionProvider, FormPriority.Normal,
                                            typeof(View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2),
                                            null,
                                            typeof(View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2).
                                                FullName,
                                            View.ObjectContainer.Resource.ObjectContainerSelectionFormName,
                                            View.ObjectContainer.Resource.ObjectContainerSelectionFormDescription,
                                            new[] {"JalmeZo.Business logic.Dictionary"},
                                            new[] {"Documents"})
                    {
                        CustomFormInfoActionInfos =
                            View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2Actions.ActionInfos
                    });

            PluginManagment.AppendCustomFormInfo(
                new CustomContainerFormInfo(FormContext.SelectionProvider, FormPriority.Normal,
                                            typeof(View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2),
                                            null,
                                            View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2.UniqueName,
                                            View.ObjectContainer.Resource.ObjectContainerSelectionFormName,
                                            View.ObjectContainer.Resource.ObjectContainerSelectionFormDescription,
                                            new[] {"JalmeZo.Business logic.Documents library storage"},
                                            null)
                    {
                        CustomFormInfoActionInfos =
                            View.ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2Actions.ActionInfos
                    });

            // The other selection form type, at BelowNormal, naming the 'Templates' attribute of
            // the object-with-reports category.
            PluginManagment.AppendCustomFormInfo(
                new CustomContainerFormInfo(FormContext.SelectionProvider, FormPriority.BelowNormal,
                                            typeof(View.ObjectContainer.ObjectContainerSelectionForm),
                                            null,
                                            typeof(View.ObjectContainer.ObjectContainerSelectionForm).FullName,
                                            View.ObjectContainer.Resource.ObjectContainerSelectionFormName,
                                            View.ObjectContainer.Resource.ObjectContainerSelectionFormDescription,
                                            new[] {"JalmeZo.Business logic.Reporting.Object with reports"},
                                            new[] {"Templates"})
                    {
                        CustomFormInfoActionInfos =
                            View.ObjectContainer.ObjectContainerSelectionFormActions.ActionInfos
                    }
                );

            // Script route point form. Its trailing array holds three container entries of the
            // route point category written as verbatim strings. A single backslash there gives the
            // same text as the doubled, escaped backslashes used elsewhere.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.BusinessLogic.Routes.Scripts.ScriptRoutePointInplaceForm), null,
                    View.BusinessLogic.Routes.Scripts.ScriptRoutePointInplaceForm.UniqName,
                    View.BusinessLogic.Routes.Scripts.Resources.FormName,
                    View.BusinessLogic.Routes.Scripts.Resources.FormDesc,
                    new[] {"JalmeZo.Business logic.Routes.Script route point"},
                    null, new[]
                                                {
                                                    ObjectContainerInplaceForm.UniqueName + @"\JalmeZo.Business logic.Routes.Route point\Next route points",
                                                    ObjectContainerInplaceForm.UniqueName + @"\JalmeZo.Business logic.Routes.Route point\Linked route points",
                                                    ObjectContainerInplaceForm.UniqueName +
                                                    @"\JalmeZo.Business logic.Routes.Route point\Executors"
                                                }
                    )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.Routes.RoutePointControlActions.ActionInfos
                });

            // Route designer form for the route category. Its trailing array names the container
            // entry for the route's 'Route points' attribute.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(View.BusinessLogic.Routes.Designer.Form.DesignerForm),
                "000000043829EB13592344B19B17196F4B2F9192",
                null, 
                View.BusinessLogic.Routes.Designer.Form.FormsNames.DesignerForm.UniqueName,
                View.BusinessLogic.Routes.Designer.Form.Resources.FormName,
                View.BusinessLogic.Routes.Designer.Form.Resources.FormDesc,
                new[] { "JalmeZo.Business logic.Routes.Route" }, 
                null, new[] { ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.Business logic.Routes.Route\\Route points" }
                )
            {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
            });

            // Routes templates form at BelowNormal + 50, naming 'Routes', offered embedded and as
            // a window.
            PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                (FormContext.InplaceContainer | FormContext.Window),
                FormPriority.BelowNormal + 50,
                typeof(View.BusinessLogic.Routes.Designer.Form.RoutesTemplatesForm),
                "000000043829EB13592344B19B17196F4B2F9192", null,
                View.BusinessLogic.Routes.Designer.Form.RoutesTemplatesForm.UniqueName,
                View.BusinessLogic.Routes.Designer.Form.Resources.RoutesTemplatesFormName,
                View.BusinessLogic.Routes.Designer.Form.Resources.RoutesTemplatesFormName,
                new[] { "JalmeZo.Business logic.Routes templates" }, 
                new[] { "Routes" },
                new string[0]
                )
            {
                CustomFormInfoActionInfos =
                    View.BusinessLogic.Routes.Designer.Form.RoutesTemplatesFormActions.ActionInfos
            });

            // Global quota form at Normal for the quota storage category.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace,
                    FormPriority.Normal,
                    typeof(View.Messaging.Quotas.GlobalQuotaForm),
                    null, View.Messaging.Quotas.GlobalQuotaForm.UniqueName,
                    View.Messaging.Quotas.Resources.GlobalQuotaFormName,
                    View.Messaging.Quotas.Resources.GlobalQuotaFormDescription,
                     new[] { "JalmeZo.Messaging.Quotas.Quota storage" },
                     null)
                {
                    CustomFormInfoActionInfos = View.Messaging.Quotas.GlobalQuotaFormActions.ActionInfos
                });

            // Old email removal form at BelowNormal - 40, sharing the quota storage category with
            // the global quota form above.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace,
                    FormPriority.BelowNormal - 40,
                    typeof(View.Messaging.Quotas.RemoveOldEmailForm),
                    null, View.Messaging.Quotas.RemoveOldEmailForm.UniqName,
                    View.Messaging.Quotas.Resources.EmailAmountQuotaFormName,
                    View.Messaging.Quotas.Resources.EmailAmountQuotaFormName,
                     new[] { "JalmeZo.Messaging.Quotas.Quota storage" },
                     null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // User quota form for the user category. It fills the leading string with string.Empty
            // and passes an image resource after it.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace,
                    FormPriority.BelowNormal,
                    typeof(View.Messaging.Quotas.UserQuoteForm),
                    string.Empty, 
                    View.Messaging.Quotas.Resources.image_Quote,
                    View.Messaging.Quotas.UserQuoteForm.UniqueName,
                    View.Messaging.Quotas.Resources.UserQuoteFormName,
                    View.Messaging.Quotas.Resources.UserQuoteFormDescription,
                     new[] { "JalmeZo.System.User" },
                    null,
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Event log information form for the event log document category, reusing the quota
            // image resource.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace,
                FormPriority.BelowNormal,
                typeof(View.EventLog.EventLogInformationForm),
                View.Messaging.Quotas.Resources.image_Quote,
                View.EventLog.EventLogInformationForm.UniqueName,
                View.EventLog.Resource.EventLogInformationFormName,
                View.EventLog.Resource.EventLogInformationFormDescription,
                new[] {"JalmeZo.System.Event Log.Base document"},
                null)
                {
                    CustomFormInfoActionInfos = View.EventLog.EventLogInformationFormActions.ActionInfos
                });

            // Grouped views container. Both its category and attribute names are read from the
            // grouped views schema.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    (FormContext.InplaceContainer | FormContext.Window), FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.GroupedViews.GroupedViewsContainer.GroupedViewsContainerForm),
                    string.Empty, null,
                    View.BusinessLogic.GroupedViews.GroupedViewsContainer.GroupedViewsContainerForm.UniqueName,
                    Resource.GroupedViewsContainerFormName,
                    Resource.GroupedViewsContainerFormDescription,
                    new[] {ExternalModules.BusinessLogic.GroupedViews.Scheme.GrouppedViewContainer.Category.Name},
                    new[] {ExternalModules.BusinessLogic.GroupedViews.Scheme.GrouppedViewContainer.Attributes.GroupedViews.Name},
                    new string[0])
                {
                    CustomFormInfoActionInfos =
                        View.BusinessLogic.GroupedViews.GroupedViewsContainer.GroupedViewsContainerFormActions.ActionInfos
                });


            // Notification command extension for folders with notification, with string.Empty as
            // its description and a folder image.
            PluginManagment.AppendCustomCommandsExtensionInfo(
                new CommandsExtensionInfo(typeof (View.BusinessLogic.NotificationConfigurator.NotificationCommandExtension.NotificationCommandExtension),
                    View.BusinessLogic.NotificationConfigurator.NotificationCommandExtension.NotificationCommandExtension.UniqueName,
                    View.BusinessLogic.NotificationConfigurator.Resource.NotificationButtonName, string.Empty,
                    View.BusinessLogic.NotificationConfigurator.Resource.folder_time, 
                    new[] { "JalmeZo.Business logic.Folders with notification" }, null)
                {
                    CustomCommandsExtensionActionInfos =
                        View.BusinessLogic.NotificationConfigurator.NotificationCommandExtension.
                            NotificationCommandExtensionActions.ActionInfos
                });

            // Global settings descriptions go through the separate AppenGlobalSettingsInfo call.
            // Seven are appended here, in this order.
            PluginManagment.AppenGlobalSettingsInfo(new View.ApplicationSettings.ProcessorAcceleration.ProcessorAccelerationSettingsInfo());
            PluginManagment.AppenGlobalSettingsInfo(new View.ApplicationSettings.Scanner.ScannerControlInfo());
            PluginManagment.AppenGlobalSettingsInfo(new View.ApplicationSettings.Routes.RoutesControlInfo());
            PluginManagment.AppenGlobalSettingsInfo(new View.ApplicationSettings.DistributionDelegated.DistributionDelegatedControlInfo());
            PluginManagment.AppenGlobalSettingsInfo(new View.ApplicationSettings.ClientLocalization.ClientLocalizationControlInfo());
            PluginManagment.AppenGlobalSettingsInfo(new View.ApplicationSettings.DisabledForCreationCategories.DisabledForCreationCategoriesControlInfo());
            PluginManagment.AppenGlobalSettingsInfo(new View.ApplicationSettings.AllActions.AllActionsControlInfo());

            // Certificate form, with its category name read from the encryption schema and one
            // resource used as both name and description.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.Encryption.CertificateForm), 
                    null, View.Encryption.CertificateForm.UniqName,
                    View.Encryption.Resource.FormName, View.Encryption.Resource.FormName,
                    new[] {ApplicationServer.Encryption.Schema.Certificate.Category.Name},
                    null
                    )
                    {
                        CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                    });

            // Localization settings form for the localization settings category, with an empty
            // trailing array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.Localization.LocalizationForm), "00000004F957103B2BC74020AFA4FD4EC2B2C5E6",
                    null,
                    View.Localization.LocalizationForm.UniqueName,
                    View.Localization.Resources.LocalizationFormName,
                    View.Localization.Resources.LocalizationFormName,
                    new[] { "JalmeZo.System.Localization.Settings" }, 
                    null,
                    new string[0])
                    {
                        CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                    });

            // Passes null for both the leading string and the image, and a literal unique name.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace,
                    FormPriority.Normal, 
                    typeof(View.FileStreamMode.FileStreamSettingsForm),
                    null, null, "FileStreamSettingsForm",
                    View.FileStreamMode.Resource.FileStreamSettingsFormName, 
                    View.FileStreamMode.Resource.FileStreamSettingsFormName,
                    new[] {"JalmeZo.System.Settings.FileStream"},
                    null,
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos = View.FileStreamMode.FileStreamSettingsFormActions.ActionInfos
                });

            // Mail copy trigger form. Its trailing array names the trigger's 'Events source' and
            // 'Processed objects categories' container entries. The report move trigger further
            // down repeats both.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.BelowNormal,
                typeof(View.Messaging.MailCopyTrigger.MailCopyTriggerForm),
                null, View.Messaging.MailCopyTrigger.MailCopyTriggerForm.UniqueName, 
                View.Messaging.MailCopyTrigger.Resources.Name,
                View.Messaging.MailCopyTrigger.Resources.Name,
                new[] { "JalmeZo.System.AsyncTriggers.Mail message copy trigger" },
                null,
                new[]
                {
                    ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.System.AsyncTriggers.Trigger\\Events source",
                    ObjectContainerInplaceForm.UniqueName +
                    "\\JalmeZo.System.AsyncTriggers.Trigger\\Processed objects categories"
                })
                {
                    CustomFormInfoActionInfos = View.Messaging.MailCopyTrigger.MailCopyTriggerFormActions.ActionInfos
                });
			
			// Password policy control for the password policy settings category, embedded at
			// Normal.
			PluginManagment.AppendCustomFormInfo(
            new CustomFormInfo(
                FormContext.Inplace,
                FormPriority.Normal,
                typeof(View.AccessControl.PasswordPolicy.PasswordPolicyControl),
                null,
                View.AccessControl.PasswordPolicy.PasswordPolicyControl.UniqueName,
                View.AccessControl.PasswordPolicy.Resources.PasswordPolicyFormName,
                View.AccessControl.PasswordPolicy.Resources.PasswordPolicyDescription,
                new[] { "JalmeZo.System.Settings.Password Policy" },
                null
                )
            {
                 CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
            });


            // Default value form for document type fields at BelowNormal, beside the field
            // properties control registered for the same category.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof (View.BusinessLogic.DocumentType.CategoryScript.DefaultValueForm),
                    "0000000436916DC4BB7246F2A3D780F7840373F5",
                    null, View.BusinessLogic.DocumentType.CategoryScript.DefaultValueForm.UniqueName,
                    View.BusinessLogic.DocumentType.CategoryScript.Resource.DefaultValueFormName,
                    View.BusinessLogic.DocumentType.CategoryScript.Resource.DefaultValueFormDescription,
                    new[] {"JalmeZo.Business logic.Document type field"},
                    null,
                    new string[0]
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Registered as Hidden, so it is installed but not shown as a tab. For
            // GetFormInfos it never claims attributes from the generic container.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Hidden | FormContext.InplaceContainer,
                    FormPriority.AboveHigh,
                    typeof (View.BusinessLogic.Library.CreateLibraryPhantomForm),
                    null, View.BusinessLogic.Library.CreateLibraryPhantomForm.UniqueName,
                    View.BusinessLogic.Library.CreateLibraryPhantomForm.UniqueName, string.Empty,
                    new[] {"JalmeZo.Business logic.Object with libraries"},
                    null
                    )
                {
                    CustomFormInfoActionInfos =
                        View.BusinessLogic.Library.CreateLibraryPhantomFormActions.ActionInfos
                });

            // Distribution delegation plan form for the delegation plan category, with an empty
            // trailing array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.BusinessLogic.Employee.PlanDistributionDelegationForm), 
                    "0000000404DAFFED4112454ABE97F7820311262C",
                    null, View.BusinessLogic.Employee.PlanDistributionDelegationForm.UniqueName,
                    View.BusinessLogic.Employee.Resource.PlanOfDistributionDelegationFormText,
                    View.BusinessLogic.Employee.Resource.PlanOfDistributionDelegationFormText,
                    new[] {"JalmeZo.System.Access control.Plan of distribution delegation"},
                    null,
                    new string[0])
                {
                    CustomFormInfoActionInfos =
                        View.BasePropertiesControlActions.ActionInfos
                });

            // Linked document types form, restricted through CustomFormInfoUserGroup to the
            // administrators group OID. It names 'Linked document types' of the route category.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfoUserGroup(
                    FormContext.InplaceContainer, FormPriority.BelowNormal,
                    typeof(View.BusinessLogic.Routes.LinkedDocumentTypesForm.LinkedDocumentTypesForm),
                    null, new[] {ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID}, string.Empty,
                    View.BusinessLogic.Routes.LinkedDocumentTypesForm.LinkedDocumentTypesForm.UniqueName,
                    View.BusinessLogic.Routes.LinkedDocumentTypesForm.Resource.LinkedDocumentTypesFormName,
                    View.BusinessLogic.Routes.LinkedDocumentTypesForm.Resource.LinkedDocumentTypesFormName,
                    new[] {"JalmeZo.Business logic.Routes.Route"},
                    new[] {"Linked document types"})
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // File handling settings form. The next entry covers allowed file extensions per
            // record, under a literal unique name.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(FormContext.Inplace,
                                   FormPriority.Normal, typeof(View.BusinessLogic.FileHandlingSettings.FileHandlingSettingsForm),
                                   null,
                                   View.BusinessLogic.FileHandlingSettings.FileHandlingSettingsForm.UniqueName,
                                   View.BusinessLogic.FileHandlingSettings.Resource.FileHandlingSettingsForm,
                                   View.BusinessLogic.FileHandlingSettings.Resource.FileHandlingSettingsFormDescription,
                                   new[]
                                       {
                                           "JalmeZo.Business logic.File handling settings"
                                       },
                                   null
                    )
                    {
                        CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                    });

            PluginManagment.AppendCustomFormInfo(new CustomFormInfo(
                FormContext.Inplace,
                FormPriority.Normal, typeof(View.BusinessLogic.FileHandlingSettings.DocTypeAllowedFileExtensionsForm),
                null, "FileHandlingSettings.DocTypeAllowedFileExtensionsForm",
                View.BusinessLogic.FileHandlingSettings.Resource.DocTypeFormName,
                View.BusinessLogic.FileHandlingSettings.Resource.DocTypeFormName,
                new[]
                    {
                        "JalmeZo.Business logic.Allowed file types settings.Record"
                    },
                null)
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Employee template form, embedded at Normal.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof (View.BusinessLogic.Template.TemplateForm),
                    null, View.BusinessLogic.Template.TemplateForm.UniqueName,
                    View.BusinessLogic.Template.Resources.TemplateFormName,
                    View.BusinessLogic.Template.Resources.TemplateFormName,
                    new[] {"JalmeZo.Business logic.Employee template"},
                    null
                    )
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Report move trigger form. Its category string appears identically in the third
            // trailing entry, so the two must change together to keep matching. It also names
            // 'Employees'.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.BelowNormal,
                    typeof (View.BusinessLogic.Triggers.TriggerMoveReportToFolderInplaceForm),
                    null, View.BusinessLogic.Triggers.TriggerMoveReportToFolderInplaceForm.UniqueName,
                    View.BusinessLogic.Resource.EmployeesText,
                    View.BusinessLogic.Resource.EmployeesText,                    
                    new[] 
                        {
                            "JalmeZo.System.AsyncTriggersReport move to folder trigger"
                        },
                    new[] {"Employees"},
                    new[]
                        {
                            ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.System.AsyncTriggers.Trigger\\Events source",
                            ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.System.AsyncTriggers.Trigger\\Processed objects categories",
                            ObjectContainerInplaceForm.UniqueName + "\\JalmeZo.System.AsyncTriggersReport move to folder trigger\\Employees"
                        }
                    )
                {
                    CustomFormInfoActionInfos =
                        View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos
                });

            // Trigger form for the trigger category. It lists the script form's unique name in its
            // trailing array.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace, FormPriority.Normal,
                    typeof(View.BusinessLogic.Triggers.TriggerInplaceForm),
                    null, View.BusinessLogic.Triggers.TriggerInplaceForm.UniqueName,
                    View.BusinessLogic.Resource.TriggerText,
                    View.BusinessLogic.Resource.TriggerText,
                    new[]
                        {
                            "JalmeZo.System.AsyncTriggers.Trigger"
                        },
                    null,
                    new[]
                        {
                            View.BusinessLogic.Scripts.ScriptInplaceForm.UniqueName
                        })
                {
                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Script form for the scripting category, embedded at Normal.
            PluginManagment.AppendCustomFormInfo(new CustomFormInfo(
                                                    FormContext.Inplace, FormPriority.Normal,
                                                    typeof (View.BusinessLogic.Scripts.ScriptInplaceForm), null,
                                                    View.BusinessLogic.Scripts.ScriptInplaceForm.UniqueName,
                                                    View.BusinessLogic.Resource.ScriptText,
                                                    View.BusinessLogic.Resource.ScriptText, new[]
                                                        {
                                                            "JalmeZo.System.Scripting.Script"
                                                        },
                                                    null
                                                     )
                                                {
                                                    CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                                                });

            // Notification settings form. It passes null for both the leading string and the
            // image, and its actions are a static member of the form type.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                    FormContext.Inplace,
                    FormPriority.Normal, typeof (View.BusinessLogic.NotificationConfigurator.SettingsForm),
                    null, null,
                    DataRepresentation.View.BusinessLogic.Library.LibraryForm.UniqueName,
                    View.BusinessLogic.NotificationConfigurator.Resource.SettingsForm,
                    View.BusinessLogic.NotificationConfigurator.Resource.SettingsForm,
                    new[] {"JalmeZo.Business logic.Notifications"},
                    null,
                    new string[0]
                )
                {
                    CustomFormInfoActionInfos = View.BusinessLogic.NotificationConfigurator.SettingsForm.ActionInfos
                });

            // Monitoring control for its system category, embedded at Normal.
            PluginManagment.AppendCustomFormInfo(
                new CustomFormInfo(
                FormContext.Inplace, FormPriority.Normal,
                typeof(ObjectModel.DataRepresentation.View.WorkablingMonitoring.WorkablingMonitoringControl),
                null,
                ObjectModel.DataRepresentation.View.WorkablingMonitoring.WorkablingMonitoringControl.UniqueName,
                ObjectModel.DataRepresentation.View.WorkablingMonitoring.Resources.WorkablingMonitoringFormName,
                ObjectModel.DataRepresentation.View.WorkablingMonitoring.Resources.WorkablingMonitoringDescription,
                new[] { "JalmeZo.System.WorkablingMonitoring" },
                null
                )
                {
                CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
                });

            // Move-documents-to-subfolders form for the source folder settings category, the last
            // registration.
            PluginManagment.AppendCustomFormInfo(
        new CustomFormInfo(
            FormContext.Inplace, FormPriority.Normal,
            typeof(View.BusinessLogic.MoveDocumentsToSubfolders.MoveDocumentsToSubfoldersInplaceForm),
            null,
            ObjectModel.DataRepresentation.View.BusinessLogic.MoveDocumentsToSubfolders.MoveDocumentsToSubfoldersInplaceForm.UniqName,
            ObjectModel.DataRepresentation.View.BusinessLogic.MoveDocumentsToSubfolders.MoveDocumentsToSubfoldersInplaceForm.FormName,
            ObjectModel.DataRepresentation.View.BusinessLogic.MoveDocumentsToSubfolders.MoveDocumentsToSubfoldersInplaceForm.Description,
            new[] { "JalmeZo.Business logic.Source folder settings" },
            null
            )
        {
            CustomFormInfoActionInfos = View.BasePropertiesControlActions.ActionInfos
        });

        }

        #region Методы

        /// <summary>
        /// Returns the form descriptions for this manager's category in the given context.
        /// includeParentCategories is passed to GetExtensionsCategoryNames and decides which
        /// category names the query is scoped to.
        /// </summary>
        public IFormInfo[] GetFormInfos(FormContext formContext, bool includeParentCategories)
        {
            // Если контекст не определен, то тогда информация возвращается без привязки к категории.
            if (CategoryContext == null)
            {
                // With no category context the raw query is returned, with null category names. No
                // scripts are installed and no override, blocked or displayable filtering is
                // applied.
                return PluginManagment.GetFormInfo(formContext, null, null);
            }

            // Scripts are installed before the query, so extensions loaded from the category's
            // compiled scripts are already with PluginManagment when it is asked.
            InstallServerSideScripts(Category);

            string[] extensionScopeCategoryNames = GetExtensionsCategoryNames(includeParentCategories);
            IFormInfo[] formInfos = PluginManagment.GetFormInfo(formContext, extensionScopeCategoryNames, null);

            // The override set is built from every returned description that implements
            // IFormInfoOverride, before any filtering. A form that is later blocked or not
            // displayable still suppresses the forms it names.
            Dictionary<string, object> formsForOvirride = new Dictionary<string, object>();

            for (int formInfosIndex = 0; formInfosIndex < formInfos.Length; formInfosIndex++)
            {
                IFormInfoOverride formInfoOverride = formInfos[formInfosIndex] as IFormInfoOverride;
                if (formInfoOverride != null)
                {
                    string[] formsNames = formInfoOverride.OverridenFromsUniqueNames;
                    if (formsNames != null)
                    {
                        for (int i = 0; i < formsNames.Length; i++)
                        {
                            // Assigning by indexer instead of Add allows several forms to list the
                            // same name without throwing. Only the keys are used; the values stay
                            // null. The other name sets below follow the same pattern.
                            formsForOvirride[formsNames[i]] = null;
                        }
                    }
                }
            }

            // This branch runs when the requested context contains InplaceContainer, even combined
            // with other flags. It applies the blocked-forms list, the configuration check, the
            // override set and per-attribute container expansion.
            if ((formContext & FormContext.InplaceContainer) != 0)
            {
                List<IFormInfo> list = new List<IFormInfo>();

                // Names of the category's eligible container attributes. A dedicated form with a
                // non-empty attribute list is accepted only if it names at least one of them.
                Dictionary<string, object> validationCategoryInplaceContainerAttrs = new Dictionary<string, object>();

                // Attributes are requested in the contents query context. A null answer leaves
                // attributeDescrs null, and then every InplaceContainer form is dropped below,
                // while forms without that flag are still kept.
                IAttributeDescriptionHolder[] attributeDescrs = CategoryContext.GetMultiContainerAttributes(
                    AttributesQueryContext.Contents, null);
                if (attributeDescrs != null)
                {
                    List<IAttributeDescriptionHolder> attributeDescrList = new List<IAttributeDescriptionHolder>();
                    for (int i = 0; i < attributeDescrs.Length; i++)
                    {
                        // Single-reference and single-line reference attributes are removed from the container
                        // list and from the validation set. No container clone is made for them,
                        // and no dedicated form can be matched through them.
                        if (attributeDescrs[i].Format != ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReference &&
                            attributeDescrs[i].Format != ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReferencesSingleLine)
                        {
                            attributeDescrList.Add(attributeDescrs[i]);
                            validationCategoryInplaceContainerAttrs[attributeDescrs[i].Name] = null;
                        }
                    }
                    // After filtering, the array holds only eligible attributes, in their original
                    // order, and may be empty.
                    attributeDescrs = attributeDescrList.ToArray();
                }

                // This collects the attribute names claimed by dedicated, non-container embedded
                // forms that are not overridden and not Hidden. Generic container clones are
                // then skipped for exactly these attributes.
                var disabledCategoryInplaceContainerAttrs = new Dictionary<string, object>();
                // Worked case: the category has Users, Groups and Owner, where Owner is a single
                // reference and so is not eligible. A non-Hidden dedicated container form naming
                // Users puts Users in this set, so below the generic container is cloned for
                // Groups only.
                for (int i = 0; i < formInfos.Length; i++)
                {
                    if ((formInfos[i].Context & FormContext.InplaceContainer) == 0)
                        continue;
                    if (formInfos[i] is IInplaceContainerInfo)
                        continue;
                    // Overridden dedicated forms are skipped here, so they neither appear in the
                    // result nor claim attributes.
                    if (formsForOvirride.ContainsKey(formInfos[i].UniqueName))
                        continue;

                    // The names are those the description reports for the current category name. A
                    // null or empty answer claims nothing.
                    string[] inplaceContainerAttributeNames = formInfos[i].GetCategoryAttributeNames(CategoryContext.Name);
                    if (inplaceContainerAttributeNames == null || inplaceContainerAttributeNames.Length == 0)
                        continue;
                    // Hidden forms do not claim attributes. The generic
                    // container can still be cloned for the attributes they name.
                    if ((formInfos[i].Context & FormContext.Hidden) != 0)
                        continue;

                    for (int j = 0; j < inplaceContainerAttributeNames.Length; j++)
                    {
                        disabledCategoryInplaceContainerAttrs[inplaceContainerAttributeNames[j]] = null;
                    }
                }

                // Для категордных.
                foreach (IFormInfo formInfo in formInfos)
                {
                    // The blocked list is checked first. BlockedForms reads its file on first use,
                    // so the first call in a process may touch the disk.
                    if (BlockedForms.ContainsKey(formInfo.UniqueName))
                        continue;
                    if (formsForOvirride.ContainsKey(formInfo.UniqueName))
                        continue;
                    // Displayability is asked of the session configuration one form at a time.
                    // Each call passes the full requested context and a one-element name array,
                    // and only the first element of the answer is read.
                    if (!CategoryContext.Session.Configuration.IsFormsDisplayable(formContext, new string[] { formInfo.UniqueName })[0])
                        continue;

                    // Forms registered without InplaceContainer pass straight through, after the
                    // blocked, override and displayable checks.
                    if ((formInfo.Context & FormContext.InplaceContainer) == 0)
                    {
                        list.Add(formInfo);
                        continue;
                    }

                    // InplaceContainer forms need at least one eligible attribute. Without any,
                    // both dedicated forms and generic containers are left out.
                    if (attributeDescrs == null || attributeDescrs.Length == 0)
                        continue;
                    // The loop walks the attributes, but a dedicated form always leaves on its
                    // first pass, so the attribute index matters only for container infos.
                    for (int i = 0; i < attributeDescrs.Length; i++)
                    {
                        if (!(formInfo is IInplaceContainerInfo))
                        {
                            // For a dedicated form, null names add it once without conditions. A
                            // non-empty list adds it once if any name is eligible, and an empty
                            // list adds nothing. Example: names {"Libraries"} with eligible
                            // {"Libraries", "Folders"} adds it once.
                            string[] attributeNames = formInfo.GetCategoryAttributeNames(CategoryContext.Name);
                            if (attributeNames == null)
                            {
                                list.Add(formInfo);
                                break;
                            }
                            for (int index = 0; index < attributeNames.Length; index++)
                            {
                                if (attributeNames[index] != null &&
                                    validationCategoryInplaceContainerAttrs.ContainsKey(attributeNames[index]))
                                {
                                    list.Add(formInfo);
                                    break;
                                }
                            }
                            break;
                        }

                        // Attributes claimed by dedicated forms get no generic clone, and the loop
                        // moves on to the next attribute.
                        if (disabledCategoryInplaceContainerAttrs.ContainsKey(attributeDescrs[i].Name))
                            continue;

                        // A fresh clone is taken for each attribute, because each is bound to a
                        // different attribute and listed as a separate form.
                        IFormInfo clone = formInfo.Clone();
                        if (clone == null) // Клонирование не обеспечено!
                        {
                            // A description that returns no clone adds nothing for this or any
                            // later attribute.
                            break;
                        }

                        IInplaceContainerInfo testInplaceContainerInfo = clone as IInplaceContainerInfo;
                        if (testInplaceContainerInfo == null)
                        {
                            // If the clone is not a container info, it is added once without an
                            // attribute and the loop ends.
                            list.Add(clone);
                            break;
                        }

                        // Each clone is bound to exactly one container attribute, so one container
                        // registration yields one embedded form per eligible attribute. The
                        // override check comes after the binding, so it is made against the
                        // clone's name once the attribute is set. Registrations above list
                        // overridden names such as ObjectContainerInplaceForm.UniqueName +
                        // "\\JalmeZo.System.Group\\Users".
                        testInplaceContainerInfo.ContainerAttribute = attributeDescrs[i];
                        // Example: for the group category with Users, Groups and a third eligible
                        // attribute, and the group properties form in the result, the Users and
                        // Groups clones are dropped here and only the third attribute's clone is
                        // added.
                        if (!formsForOvirride.ContainsKey(clone.UniqueName))
                            list.Add(clone);
                    }
                }

                // The filtered list replaces the query result. Order follows the query order, with
                // each container's clones in attribute order.
                formInfos = list.ToArray();
            }
                // Для независимых.
            else if (formsForOvirride.Count != 0)
            {
                // Without InplaceContainer, only overridden forms are removed. The blocked list
                // and the displayable check are not consulted on this path.
                List<IFormInfo> list = new List<IFormInfo>();
                for (int i = 0; i < formInfos.Length; i++)
                {
                    if (formsForOvirride.ContainsKey(formInfos[i].UniqueName))
                        continue;

                    list.Add(formInfos[i]);
                }

                formInfos = list.ToArray();
            }

            // When neither branch runs, the query result is returned as PluginManagment gave it.
            return formInfos;
        }

        #endregion // Методы

        /// <summary>
        /// Код формы, которые были ранее запрещены администратором.
        /// Ключ - идентификатор(UniqueName) формы.
        /// </summary>
        public static Dictionary<string, object> BlockedForms
        {
            get
            {
                // The cache is filled once per process and shared by all instances. A later edit
                // of the file is not read again, and a missing folder or file caches an empty
                // dictionary.
                if (_BlockedForms != null)
                {
                    return _BlockedForms;
                }

                // The dictionary is assigned before the file is read, so if reading throws, later
                // calls return whatever had been read up to that point.
                _BlockedForms = new Dictionary<string, object>();

                // Определяем место сохранения пользовательских настроек
                string configFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "Dravodor-On-Line", "Dravodor.JalmeZo.Administrator");

                // The file is in an administrator settings folder under the roaming application
                // data folder, not the local folder used for compiled scripts.
                if (Directory.Exists(configFolder))
                {
                    string file_name = Path.Combine(configFolder, "blockedforms.txt");
                    if (File.Exists(file_name))
                    {
                        using (StreamReader file = new StreamReader(file_name))
                        {
                            // Each line is one unique name, taken as written without trimming. An
                            // empty file gives a null first line and no entries, blank lines add
                            // an empty-string key, and repeated names collapse into one key.
                            string title = file.ReadLine();
                            if (title != null)
                                _BlockedForms[title] = null;
                            while (!file.EndOfStream)
                            {
                                title = file.ReadLine();
                                _BlockedForms[title] = null;
                            }
                        }
                    }
                }

                return _BlockedForms;
            }
        }

        /// <summary>
        /// Opens the forms of this manager's category for the given context and parent. With Window
        /// set, it returns the instance of a single matching window form or a default window
        /// hosting the embedded collection. Otherwise it returns the embedded collection itself.
        /// </summary>
        public IForm OpenForm(FormContext formContext, IForm parentForm)
        {
            if (CategoryContext == null)
            {
                // Only a manager bound to a category can open forms, whereas GetFormInfos also
                // answers without one.
                throw new InvalidOperationException("You must call it only for categories.");
            }

            if ((formContext & FormContext.Window) != 0)
            {
                // A window asked for alone holds the category's forms, as the form manager's window does.
                if (formContext == FormContext.Window)
                    formContext |= FormContext.Inplace | FormContext.InplaceContainer;
                // Window forms are looked up with Window alone and with parent categories
                // included. That request lacks InplaceContainer, so GetFormInfos filters it only
                // by overrides.
                IFormInfo[] windowForms = GetFormInfos(FormContext.Window, true);

                if (windowForms != null)
                {
                    if (windowForms.Length != 0)
                    {
                        // The trace line is written only when at least one window form was found.
                        Trace.WriteLine(string.Format(
                            "FormInfoManager.OpenForm  windowForms != null, windowForms.Length: {0}", windowForms.Length));
                    }

                    // ВАЖНО!
                    {
                        // The selection, window and embedded flags are stripped. A candidate is
                        // accepted only by some other flag the caller asked for, e.g. SelectionProvider.
                        FormContext newFormContext = formContext;

                        // Удаляем лишние флаги контекста
                        newFormContext &= ~FormContext.Window;
                        // Worked case: Window alone was widened above to Window | Inplace |
                        // InplaceContainer, so after these lines Inplace remains. Window |
                        // SelectionProvider leaves SelectionProvider. Only Window and
                        // InplaceContainer are cleared.
                        newFormContext &= ~FormContext.Window;
                        newFormContext &= ~FormContext.InplaceContainer;

                        // If no flag remains, the window forms are ignored and the default window
                        // below is built.
                        if (newFormContext != 0)
                        {
                            List<IFormInfo> formInfosWithCorrectContext = new List<IFormInfo>();
                            for (int i = 0; i < windowForms.Length; i++)
                            {
                                // A window form qualifies by sharing any one of the remaining
                                // flags.
                                if ((windowForms[i].Context & newFormContext) != 0)
                                {
                                    formInfosWithCorrectContext.Add(windowForms[i]);
                                }
                            }
                            windowForms = formInfosWithCorrectContext.ToArray();

                            // Exactly one match is created and returned directly. No match falls
                            // through to the default window, and two or more are rejected as
                            // ambiguous.
                            switch (windowForms.Length)
                            {
                                case 0: // От сюда выходим.
                                    break;

                                case 1:
                                    return windowForms[0].CreateInstance();

                                default:
                                    throw new ArgumentException("More than one window form found.");
                            }
                        }
                    }
                }

                if ((formContext & FormContext.Window) != 0 ||
                    (formContext & FormContext.InplaceContainer) != 0 ||
                    (formContext & FormContext.SelectionProvider) != 0 ||
                    (formContext & FormContext.SelectionProvider) != 0 ||
                    (formContext & FormContext.SelectionProvider) != 0)
                {
                    // The embedded collection is created for the window view context and then
                    // wrapped by the default window, which also receives the category and the
                    // parent form.
                    InplaceFormCollectionContainerControl inplaceForm =
                        new InplaceFormCollectionContainerControl(
                            Commands.ViewContext.WindowForm);

                    DefaultWindowForm windowForm = new DefaultWindowForm(inplaceForm, CategoryContext) { ParentForm = parentForm };
                    // The category name is the settings key, so the collection's settings are
                    // stored per category.
                    inplaceForm.SettingsKey = CategoryContext.Name;

                    // Embedded forms are queried without Window. Window alone becomes Inplace |
                    // InplaceContainer and goes through the container branch of GetFormInfos,
                    // while Window | SelectionProvider with no single match becomes
                    // SelectionProvider and only has overrides removed.
                    IFormInfo[] inplaceFormInfos = GetFormInfos(formContext & ~FormContext.Window, true);

                    IJalmeZoSession session = CategoryDescriptionHolder.Session;
                    Trace.WriteLine(string.Format(
                        "FormInfoManager.OpenForm inplaceForm.InstallFormInfos (new window)   " +
                        "CategoryDescriptionHolder:{0} ({1})", CategoryDescriptionHolder.Name, CategoryDescriptionHolder));
                    // The same context without Window is handed to the collection, so it works
                    // with the flags that were used for the query.
                    inplaceForm.InstallFormInfos(CategoryDescriptionHolder, inplaceFormInfos, formContext & ~FormContext.Window, session);

                    return windowForm;
                }

                throw new ArgumentException(string.Format("Unknown form context: {0}", formContext));
            }

            // Without the selection flag the embedded container itself is returned, not a window.
            // SelectionProvider is accepted only on this path.
            if ((formContext & FormContext.Window) != 0 ||
                (formContext & FormContext.InplaceContainer) != 0 ||
                (formContext & FormContext.SelectionProvider) != 0 ||
                (formContext & FormContext.SelectionProvider) != 0 ||
                (formContext & FormContext.SelectionProvider) != 0 ||
                (formContext & FormContext.SelectionProvider) != 0)
            {
                // Reached only without Window, so InplaceContainer or SelectionProvider must be
                // set to get here. The collection uses the inplace view context and takes the
                // parent form and the category name as its settings key.
                InplaceFormCollectionContainerControl inplaceForm =
                    new InplaceFormCollectionContainerControl(Commands.ViewContext.InplaceForm)
                    {
                        ParentForm = parentForm,
                        SettingsKey = CategoryContext.Name
                    };

                IJalmeZoSession session = CategoryDescriptionHolder.Session;
                Trace.WriteLine(string.Format("FormInfoManager.OpenForm inplaceForm.InstallFormInfos (unk branch)"));
                // Unlike the window path, the forms are queried with the caller's context
                // unchanged.
                inplaceForm.InstallFormInfos(CategoryDescriptionHolder, GetFormInfos(formContext, true), formContext, session);

                // The collection itself is returned. No window is created on this path.
                return inplaceForm;
            }

            // This is reached when none of the recognised flags is set, e.g. Inplace alone.
            throw new ArgumentException(string.Format("Unknown form context (part2): {0}", formContext));
        }
    }
}
