/*
 * A settings page that edits three things: a close-card flag stored on the library object, an
 * e-mail address for notifications stored on the acting user, and task redirection (an active flag
 * plus a target employee) stored on the acting user. Initialize loads the stored values while
 * _Initializing is set, so the close-card and e-mail change handlers do not mark the page dirty.
 * The redirect handlers are attached only after loading. CanSave checks the e-mail format and,
 * when redirection is on, that the chosen employee resolves. SaveChanges then writes changed
 * values and deletes cleared ones, and administrators also get a button that writes the close-card
 * value once per user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using System.Text.RegularExpressions;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;

namespace Dravodor.JalmeZo.EDMS.Plugins.GlobalSettings
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class TasksSettingsControl : BaseGlobalSettingsControl
    {
        /// <summary>
        /// Created lazily in InternalInitialize and reused afterwards; CanSave and the change
        /// handlers call SetError on it, so Initialize must run before them.
        /// </summary>
        private ErrorProvider _ErrorProvider;
        /// <summary>
        /// Set only while InternalInitialize runs; the close-card and e-mail handlers return early
        /// while it is true, so loading values neither marks the page dirty nor toggles the apply
        /// button.
        /// </summary>
        private bool _Initializing;
        /// <summary>
        /// Last loaded or saved close-card value; SaveChanges writes to the library only when the
        /// checkbox differs from it.
        /// </summary>
        private bool _InitialCloseCardValue;
        /// <summary>
        /// True only when the acting user's object has the notification-address attribute; it gates
        /// showing the e-mail group box as well as loading and saving the address.
        /// </summary>
        private bool _VisibleEmailControl;
        /// <summary>
        /// Compared with the text box in SaveChanges to decide whether the address must be written
        /// or deleted.
        /// </summary>
        private string _InitialEmailValue = string.Empty;
        /// <summary>
        /// Remembers the redirect target so that checking the active box again restores it after
        /// unchecking cleared the control; reset to Unspecified when a save deletes the redirect.
        /// </summary>
        private DS.OID _RedirectTasksToUserOID = ApplicationServer.Converters.OID.Unspecified;
        /// <summary>
        /// Stays true until the apply button is clicked once; until then toggling the close-card
        /// checkbox does not change the button's enabled state.
        /// </summary>
        private bool _FirstClick = true;

        /// <summary>
        /// Создаёт экземпляр класса <see cref="TasksSettingsControl"/>.
        /// </summary>
        public TasksSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InternalInitialize uses _JalmeZoSession, so it runs after the base initialization.
        /// </summary>
        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            base.Initialize(jalmeZoSession);

            InternalInitialize();
        }

        public override Control SettingsControl => this;

        private void InternalInitialize()
        {
            // The finally block clears the flag even when loading throws, for example when the
            // employee dictionary category is not found.
            _Initializing = true;
            try
            {
                if (_ErrorProvider == null)
                {
                    _ErrorProvider = new ErrorProvider();
                }

                _RedirectTasksToUserControl.DictionaryOID = EmployeeDictionary.ID;

                var employeeDocument = _JalmeZoSession.CategoriesManager.FindCategories(new[] { "JalmeZo.Business logic.Employee dictionary" })[0];
                if(employeeDocument == null)
                { 
                    throw new ApplicationException("Employee dictionary not exists");
                }

                // The selector lists documents of the employee dictionary through the documents
                // attribute and walks its hierarchy through the folders attribute.
                var documentTagList = employeeDocument[Folder.Attributes.Documents.Tag];
                _RedirectTasksToUserControl.DictionaryOID = EmployeeDictionary.ID;
                _RedirectTasksToUserControl.Attribute = documentTagList;
                _RedirectTasksToUserControl.DictionaryContainerContents = Folder.Attributes.Documents.Tag;
                _RedirectTasksToUserControl.DictionaryContainerHierarchy = Folder.Attributes.Folders.Tag;
                _RedirectTasksToUserControl.UseObjectModelForm = true;

                // Reset before the check, so a later Initialize does not keep an earlier true.
                _VisibleEmailControl = false;

                using (var act = _JalmeZoSession.OpenObject(_JalmeZoSession.ActAsUserOID))
                {
                    IObjectPropertyHolder ohGrigDanyPasent = act[SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag];
                    // Only the presence of the attribute decides visibility; the address itself is
                    // read later through GetProperties.
                    if (ohGrigDanyPasent != null && ohGrigDanyPasent.Attribute != null)
                    {
                        _VisibleEmailControl = true;
                    }

                    // Redirection starts off with the selector disabled; both are turned on only
                    // from stored values below.
                    _CheckBoxTaskRedirectActive.Checked = false;
                    _RedirectTasksToUserControl.Enabled = false;

                    IObjectPropertyHolder optah = act[TasksRedirect.Attributes.TasksRedirectActive.Tag];
                    if (optah != null && optah.Exists)
                    {
                        _CheckBoxTaskRedirectActive.Checked = optah.BoolValue;
                    }

                    _RedirectTasksToUserControl.Value = null;

                    IObjectPropertyHolder oph = act[TasksRedirect.Attributes.RedirectTasksToUser.Tag];
                    // The target is loaded only when the stored active flag is true. For example,
                    // a stored target with the flag false leaves the field empty and
                    // _RedirectTasksToUserOID Unspecified, so checking the box later shows no
                    // target.
                    if (_CheckBoxTaskRedirectActive.Checked && oph != null && oph.Exists)
                    {
                        _RedirectTasksToUserControl.Value = _RedirectTasksToUserOID = oph.OID;
                        _RedirectTasksToUserControl.Enabled = true;
                    }
                }

                // Subscribed only after the values above are set, so those assignments do not
                // raise Dirty.
                _CheckBoxTaskRedirectActive.CheckedChanged += _CheckBoxTaskRedirectActive_CheckedChanged;
                _RedirectTasksToUserControl.OnValueChanged += _RedirectTasksToUserControl_OnValueChanged;
                _RedirectTasksToUserControl.OnTextChanged += _RedirectTasksToUserControl_OnTextChanged;
                _RedirectTasksToUserControl.OnBeforeSelectionFormShow += _RedirectTasksToUserControl_OnBeforeSelectionFormShow;

                _EmailNotificationsGroupBox.Visible = _VisibleEmailControl;
                // The apply button stays hidden unless the user is in the administrators group.
                _ApplyAllButton.Visible = false;
                _ApplyAllButton.Enabled = true;

                bool[] userInAdmin = _JalmeZoSession.IsUserInGroups(new DS.OID[] { Objects.AdministratorsGroupOID });
                if (userInAdmin[0])
                {
                    _ApplyAllButton.Visible = true;
                }



                // The close-card value is used only when the first returned property carries the
                // requested tag; otherwise the box is unchecked and _InitialCloseCardValue keeps
                // its current value.
                DS.ObjectProperty[] op = _JalmeZoSession.ObjectDataManager.GetProperties(Library.Objects.LibraryOID, new DS.TPropertyTag[] { Library.Attributes.CloseCard.Tag });
                if (op != null && DS.TPropertyTagExtensions.IsEquals(op[0].PropertyTag, Library.Attributes.CloseCard.Tag))
                {
                    _InitialCloseCardValue = op[0].Value.GetbVal();
                    _CloseCardCheckBox.Checked = _InitialCloseCardValue;
                }
                else
                {
                    _CloseCardCheckBox.Checked = false;
                }

                if (_VisibleEmailControl)
                {
                    // If no matching property comes back, the text box and _InitialEmailValue are
                    // left unchanged.
                    op = _JalmeZoSession.ObjectDataManager.GetProperties(_JalmeZoSession.ActAsUserOID, new DS.TPropertyTag[] { SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag });
                    if (op != null && DS.TPropertyTagExtensions.IsEquals(op[0].PropertyTag, SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag))
                    {
                        _InitialEmailValue = op[0].Value.GetstrVal();
                        _EmailTextBox.Text = _InitialEmailValue;
                    }
                }
            }
            finally
            {
                _Initializing = false;
            }
        }

        /// <summary>
        /// Before the employee selection form opens, this finds the user-department inplace form,
        /// in the inplace collection of a DefaultWindowForm or the current view of a BrowserForm,
        /// and switches off department selection, address books, routing address books and
        /// distribution lists. If any piece is missing, it returns and the form is left as it is.
        /// </summary>
        private void _RedirectTasksToUserControl_OnBeforeSelectionFormShow(object sender, EventArgs e)
        {
            IInplaceFormCollectionContainer collectionContainer = null;
            IInplaceFormView view;

            var form = sender as DefaultWindowForm;
            if (form != null)
            {
                collectionContainer = form.InplaceFormCollectionContainer;
            }
            else
            {
                var browserForm = sender as BrowserForm;
                if (browserForm != null)
                {
                    collectionContainer = browserForm.CurrentViewForm;
                }
            }

            if (collectionContainer == null)
            {
                return;
            }

            view = collectionContainer.GetFormView(UserDepartmentInplaceForm.UniqueName);
            if (view == null || view.InplaceForm == null)
            {
                return;
            }

            var control = view.InplaceForm as IUserDepartmentInplaceForm;
            if (control == null)
            {
                return;
            }

            control.DepartamentSelect = false;
            control.ActorsControl.ShowRoutingAddressBooks = false;
            control.ActorsControl.DistributionListsVisiblity = false;
            control.ActorsControl.ShowAddressBooks = false;
            control.ActorsControl.DepartamentSelect = false;

        }

        /// <summary>
        /// Dirty is set on every change. Checking enables the selector and restores the remembered
        /// target, if any; unchecking disables it and clears its value, so a save then deletes the
        /// redirect.
        /// </summary>
        private void _CheckBoxTaskRedirectActive_CheckedChanged(object sender, EventArgs e)
        {
            Dirty = true;
            _ErrorProvider.SetError(_RedirectTasksToUserControl, string.Empty);
            if (_CheckBoxTaskRedirectActive.Checked)
            {
                _RedirectTasksToUserControl.Enabled = true;
                if (!DS.OIDExtensions.IsEmptyOrUnspecified(_RedirectTasksToUserOID))
                {
                    _RedirectTasksToUserControl.Value = _RedirectTasksToUserOID;
                }
            }
            else
            {
                _RedirectTasksToUserControl.Enabled = false;
                _RedirectTasksToUserControl.Value = null;
            }
        }

        private void _RedirectTasksToUserControl_OnTextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        private void _RedirectTasksToUserControl_OnValueChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        /// <summary>
        /// Writes the current close-card value for every user in the user dictionary, one call per
        /// user; a failure for one user does not stop the rest, but is reported and leaves the button
        /// enabled. Otherwise the button is disabled afterwards until the checkbox is toggled again.
        /// </summary>
        private void _ApplyAllButton_Click(object sender, EventArgs e)
        {
            // From here on, each toggle of the close-card checkbox flips the button's enabled
            // state.
            _FirstClick = false;
            using (new SystemWaitCursor())
            {
                // Each child returned from the user dictionary is used as the user key of a
                // UserPropertyTag. With no children the method returns early and the button stays
                // enabled.
                var tags = _JalmeZoSession.ObjectDataManager.GetChildren(new[] { UserDictionary.OID }, new[] { Folder.Attributes.Documents.Tag }, default(DS.TableRestriction), true, true);
                if (tags == null || tags.Length == 0)
                {
                    return;
                }

                Exception failure = null;
                var objectProperty = new List<UserProperty>();
                for (int i = 0; i < tags.Length; i++)
                {
                    UserProperty con = default(UserProperty);
                    con.UserTag = new UserPropertyTag(Library.Attributes.CloseCard.Tag, tags[i]);
                    con.Value.SetbVal(_CloseCardCheckBox.Checked);
                    objectProperty.Add(con);
                    try
                    {
                        // Each write targets the library object with a single user-keyed property,
                        // so one failing call does not affect the others.
                        _JalmeZoSession.ObjectDataManager.SetProperties(Library.Objects.LibraryOID, new UserProperty[] { con });
                    }
                    catch (Exception ex)
                    {
                        // Only the most recent exception is kept, so the message shows the last
                        // failure.
                        failure = ex;
                    }
                }

                if (failure != null)
                {
                    MessageBox.Show(this, failure.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            _ApplyAllButton.Enabled = false;
        }

        /// <summary>
        /// The close-card flag is written to the library at once when it changed. The e-mail and
        /// redirect changes are collected into one list to write and one list of tags to delete,
        /// and both lists are applied to the acting user at the end.
        /// </summary>
        public override void SaveChanges()
        {
            base.SaveChanges();

            IObjectDataManager objectDataManager = _JalmeZoSession.ObjectDataManager;

            bool closeCardCheck = _CloseCardCheckBox.Checked;
            if (!closeCardCheck.Equals(_InitialCloseCardValue))
            {
                DS.ObjectProperty objectProperty = default(DS.ObjectProperty);
                objectProperty.PropertyTag = Library.Attributes.CloseCard.Tag;
                objectProperty.Value.SetbVal(closeCardCheck);
                objectDataManager.SetProperties(Library.Objects.LibraryOID, new DS.ObjectProperty[] { objectProperty });
                _InitialCloseCardValue = closeCardCheck;
            }

            List<DS.TPropertyTag> propTagsToDelete = new List<DS.TPropertyTag>();
            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();

            #region email notifications block saving
            if (_VisibleEmailControl)
            {
                string mail = _EmailTextBox.Text;

                if (mail.CompareTo(_InitialEmailValue) != 0)
                {
                    // An emptied address deletes the attribute rather than storing an empty
                    // string.
                    if (string.IsNullOrEmpty(mail))
                    {
                        propTagsToDelete.Add(SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag);
                    }
                    else
                    {
                        props.Add(ObjectPropertyBuilder.Create(mail,
                            SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag));

                    }
                }
            }
            #endregion

            // The control's value is resolved before it is read. A non-null target writes both the
            // target and the active flag, while a null one deletes both and forgets the remembered
            // target. For example, an unchecked box has set Value to null, so saving removes the
            // redirect entirely.
            _RedirectTasksToUserControl.ResolveValue();
            if (_RedirectTasksToUserControl.Value != null)
            {
                DS.OID redirectToUser = (DS.OID)_RedirectTasksToUserControl.Value;

                _RedirectTasksToUserOID = redirectToUser;

                DS.ObjectProperty op = ObjectPropertyBuilder.Create(redirectToUser, TasksRedirect.Attributes.RedirectTasksToUser.Tag);
                props.Add(op);

                DS.ObjectProperty taskActiveProp = ObjectPropertyBuilder.Create(_CheckBoxTaskRedirectActive.Checked,
                        TasksRedirect.Attributes.TasksRedirectActive.Tag);
                    props.Add(taskActiveProp);

            }
            else
            {
                propTagsToDelete.Add(TasksRedirect.Attributes.RedirectTasksToUser.Tag);
                propTagsToDelete.Add(TasksRedirect.Attributes.TasksRedirectActive.Tag);

                _RedirectTasksToUserOID = ApplicationServer.Converters.OID.Unspecified;
            }

            // Writes run before deletes, and each call is made only when its list is not empty.
            if (props.Count > 0)
            {
                _JalmeZoSession.ObjectDataManager.SetProperties(_JalmeZoSession.ActAsUserOID, props.ToArray());
            }

            if (propTagsToDelete.Count > 0)
            {
                objectDataManager.DeleteProperties(new DS.OID[] { _JalmeZoSession.ActAsUserOID }, new DS.TPropertyTag[][] { propTagsToDelete.ToArray() });
            }

            // Updated after the save, so the next save compares against what was just stored.
            if (_VisibleEmailControl)
            {
                _InitialEmailValue = _EmailTextBox.Text;
            }
        }

        private void _CloseCardCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_Initializing)
            {
                return;
            }

            // After the first apply click the button alternates. For example, apply leaves it
            // disabled, one toggle enables it, and toggling back disables it again.
            if (!_FirstClick)
            {
                if (!_ApplyAllButton.Enabled)
                {
                    _ApplyAllButton.Enabled = true;
                }
                else
                {
                    _ApplyAllButton.Enabled = false;
                }
            }

            Dirty = true;
        }

        private void _EmailTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Initializing)
            {
                return;
            }

            _ErrorProvider.SetError(_EmailTextBox, string.Empty);
            Dirty = true;
        }

        /// <summary>
        /// Both errors are cleared and rechecked in one pass, so the user sees every problem at
        /// once; any failure returns false.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                _ErrorProvider.SetError(_EmailTextBox, string.Empty);
                bool valid = true;
                string email = _EmailTextBox.Text;
                if (!string.IsNullOrWhiteSpace(email))
                {
                    string pattern = "^[\\w\\-.+_%]+@[\\w\\.\\-]+\\.[A-Za-z0-9]{2,}$";
                    Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                    if (regex.Matches(email).Count == 0)
                    {
                        _ErrorProvider.SetError(_EmailTextBox, Resources.NotValidEmailAddressText);
                        valid = false;
                    }
                }

                _ErrorProvider.SetError(_RedirectTasksToUserControl, string.Empty);
                if (_CheckBoxTaskRedirectActive.Checked)
                {
                    // Only checked when redirection is active; an unchecked box never blocks
                    // saving.
                    if (!_RedirectTasksToUserControl.ResolveValue())
                    {
                        _ErrorProvider.SetError(_RedirectTasksToUserControl, Resources.NotValidRedirectUser);
                        valid = false;
                    }
                }

                return valid;
            }
        }

        /// <summary>
        /// Only redirection is reset. Unchecking raises CheckedChanged, which disables the selector
        /// and marks the page dirty; the close-card and e-mail values are left unchanged.
        /// </summary>
        public override void ResetToDefault()
        {
            _CheckBoxTaskRedirectActive.Checked = false;
            _RedirectTasksToUserControl.Value = null;
        }
    }
}
