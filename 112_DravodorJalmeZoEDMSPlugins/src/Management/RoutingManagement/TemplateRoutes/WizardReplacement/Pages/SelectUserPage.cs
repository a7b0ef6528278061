/*
 * Collects two different employees and at least one of two replacement options, and validates them
 * before the wizard moves on. On its first display it binds both reference editors to the employee
 * dictionary and attaches change handlers that clear any validation message. After validation
 * passes, the checkbox states choose the following pages through SetSequence. Each of those pages
 * is created once and reused.
 */
using System;
using System.ComponentModel;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    public partial class SelectUserPage : Page
    {
        /// <summary>
        /// Shows validation messages beside the offending control; every message is cleared
        /// whenever any input changes.
        /// </summary>
        private ErrorProvider _ErrorProvider = new ErrorProvider();
        private SelectTemplateRoutesPage _SelectTemplateRoutesPage;
        private SelectExistRoutesPage _SelectExistRoutesPage;
        private ProgressPage _ProgressPage;
        private FinishPage _FinishPage;

        /// <summary>
        /// Guards the one-time setup, so showing the page again neither resets the chosen users nor
        /// attaches the change handlers a second time.
        /// </summary>
        private bool _FirstShow = true;

        public SelectUserPage()
        {
            InitializeComponent();
        }

        private void SelectUserPage_PageShown(object sender, ShowEventArgs e)
        {
            if (!_FirstShow)
            {
                return;
            }

            ReplacementWizard wizard = Master as ReplacementWizard;
            if (wizard == null)
            {
                throw new NullReferenceException("wizard == null");
            }

            // Looks up the employee dictionary category by name and uses the first result.
            ICategoryDescriptionHolder usersDictionaryCategory = wizard.JalmeZoSession.CategoriesManager.FindCategories(new []{ "JalmeZo.Business logic.Employee dictionary" })[0];
            if ( usersDictionaryCategory == null )
            {
                throw new ApplicationException("Employee dictionary not exists");
            }
            // Both editors use the Documents attribute of this category together with
            // UserDictionary, so each one picks an employee.
            IAttributeDescriptionHolder usersAttribute = usersDictionaryCategory[Folder.Attributes.Documents.Tag];

            _User1.Attribute = usersAttribute;
            _User1.DictionaryOID = UserDictionary.OID;
            _User1.UseObjectModelForm = true;
            // Both editors start empty, so validation requires an explicit choice.
            _User1.Value = null;

            _User2.Attribute = usersAttribute;
            _User2.DictionaryOID = UserDictionary.OID;
            _User2.UseObjectModelForm = true;
            _User2.Value = null;

            _User1.OnValueChanged += _User1_OnValueChanged;
            _User2.OnValueChanged += _User2_OnValueChanged;

            _ReplacementInTemplatesСheckBox.CheckedChanged += _ReplacementInTemplatesСheckBox_CheckedChanged;

            _ReplacementInExistCheckBox.CheckedChanged += _ReplacementInExistCheckBox_CheckedChanged;

            _FirstShow = false;
        }

        void _ReplacementInExistCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _ClearErrorProvider();
        }

        void _ReplacementInTemplatesСheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _ClearErrorProvider();
        }

        void _User2_OnValueChanged(object sender, EventArgs e)
        {
            _ClearErrorProvider();
        }

        void _User1_OnValueChanged(object sender, EventArgs e)
        {
            _ClearErrorProvider();
        }

        /// <summary>
        /// The options message is only ever set on the templates checkbox, so clearing these three
        /// controls removes every message this page sets.
        /// </summary>
        private void _ClearErrorProvider()
        {
            _ErrorProvider.SetError(_User1, string.Empty);
            _ErrorProvider.SetError(_User2, string.Empty);
            _ErrorProvider.SetError(_ReplacementInTemplatesСheckBox, string.Empty);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so only one message shows at a time;
        /// setting Cancel keeps the wizard on this page.
        /// </summary>
        private void SelectUserPage_ValidatePage(object sender, CancelEventArgs e)
        {
            if (User1OID.IsEmptyOrUnspecified())
            {
                _ErrorProvider.SetError(_User1, Resource.ChooseEmployee);
                _ErrorProvider.SetIconPadding(_User1, -55);
                e.Cancel = true;
                return;
            }

            if (User2OID.IsEmptyOrUnspecified())
            {
                _ErrorProvider.SetError(_User2, Resource.ChooseEmployee);
                _ErrorProvider.SetIconPadding(_User2, -55);
                e.Cancel = true;
                return;
            }

            // Replacing a user with the same user is rejected.
            if (User1OID.IsEquals(User2OID))
            {
                _ErrorProvider.SetError(_User2, Resource.MustSelectDifferentUsers);
                _ErrorProvider.SetIconPadding(_User2, -55);
                e.Cancel = true;
                return;
            }

            if (_ReplacementInExistCheckBox.Checked == false && _ReplacementInTemplatesСheckBox.Checked == false)
            {
                _ErrorProvider.SetError(_ReplacementInTemplatesСheckBox, Resource.NeedChooseReplacementOptionsText);
                _ErrorProvider.SetIconPadding(_ReplacementInTemplatesСheckBox, 10);
                e.Cancel = true;
                return;
            }
        }
        
        public OID User1OID
        {
            get
            {
                // Gives Unspecified when nothing is chosen or the editor holds something other
                // than an OID, which validation treats as no choice.
                OID returningValue = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                if (_User1.Value != null && _User1.Value is OID)
                {
                    return (OID) _User1.Value;
                }

                return returningValue;
            }
        }

        public OID User2OID
        {
            get
            {
                OID returningValue = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                if (_User2.Value != null && _User2.Value is OID)
                {
                    return (OID)_User2.Value;
                }

                return returningValue;
            }
        }

        public bool ReplacementInTemplateRoutes
        {
            get { return _ReplacementInTemplatesСheckBox.Checked; }
        }

        public bool ReplacementInExistRoutes
        {
            get { return _ReplacementInExistCheckBox.Checked; }
        }

        /// <summary>
        /// Created on first use and cached, so validating again reuses the same page instance and
        /// its list state.
        /// </summary>
        private SelectTemplateRoutesPage SelectTemplateRoutesPage
        {
            get
            {
                if (_SelectTemplateRoutesPage == null)
                {
                    _SelectTemplateRoutesPage = new SelectTemplateRoutesPage();
                }
                return _SelectTemplateRoutesPage;
            }
        }

        private SelectExistRoutesPage SelectExistRoutesPage
        {
            get
            {
                if (_SelectExistRoutesPage == null)
                {
                    _SelectExistRoutesPage = new SelectExistRoutesPage();
                }
                return _SelectExistRoutesPage;
            }
        }

        private ProgressPage ProgressPage
        {
            get
            {
                if (_ProgressPage == null)
                {
                    _ProgressPage = new ProgressPage();
                }
                return _ProgressPage;
            }
        }

        private FinishPage FinishPage
        {
            get
            {
                if (_FinishPage == null)
                {
                    _FinishPage = new FinishPage();
                }
                return _FinishPage;
            }
        }

        /// <summary>
        /// Validation requires at least one option: both options give template selection followed
        /// by existing-route selection, a single option gives only its own selection page, and
        /// every sequence ends with the progress and finish pages.
        /// </summary>
        private void SelectUserPage_ValidatedPage(object sender, EventArgs e)
        {
            if (_ReplacementInTemplatesСheckBox.Checked && _ReplacementInExistCheckBox.Checked)
            {
                SetSequence(SelectTemplateRoutesPage, SelectExistRoutesPage, ProgressPage, FinishPage);
                return;
            }

            if (_ReplacementInTemplatesСheckBox.Checked)
            {
                SetSequence(SelectTemplateRoutesPage, ProgressPage, FinishPage);
                return;
            }
            
            if (_ReplacementInExistCheckBox.Checked)
            {
                SetSequence(SelectExistRoutesPage, ProgressPage, FinishPage);
                return;
            }
        }
    }
}
