/*
 * Edits a person's names, birth date, passport fields and identification code for the object in
 * ObjectHolder, as one form inside a container of in-place forms. ActivateRoutine fills the
 * controls, either blank for a new object or from fetched attributes. Once Activated is true, each
 * change handler writes its control's value back under a named attribute.
 * InstallInContainerComplete finds a sibling UserPropertiesControl, and name edits are copied into
 * its FullName. Clicking an empty name box fills the name boxes by splitting that FullName.
 * CanSave refuses to save when another object under the users-and-groups dictionary already has
 * the same identification code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users;

using DS;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using Dravodor.JalmeZo.ObjectModel.Properties;

using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human
{
    using Human = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human;

    [ToolboxItem(false)]
    [Browsable(false)]
    public class CommonPropertyControl : BasePropertiesControl, ICommonPropertyControl
    {
        /// <summary>
        /// Reuses the unique name defined in Forms.Common rather than declaring its own.
        /// </summary>
        public static readonly string UniqueName = Forms.Common.UniqueName;

        /// <summary>
        /// Property tag passed to the restriction in CanSave, so the duplicate search compares the
        /// entered code against this property of the searched children.
        /// </summary>
        private TPropertyTag _IdentificationCodeTag = PropertyTag.FromString("0x7ABF001E");

        /// <summary>
        /// These five names are used as string keys both for the category lookup in ActivateRoutine
        /// and for ObjectHolder reads and writes, so each must match an attribute name in the
        /// object's category.
        /// </summary>
        private const string _PassportSeriesAttributeName = "Passport series";
        private const string _PassportNumberAttributeName = "Passport number";
        private const string _PassportIssueDateAttributeName = "Passport issue date";
        private const string _PassportIssuerAttributeName = "Passport issuer";
        private const string _IdentificationCodeAttributeName = "Identification code";

        /// <summary>
        /// Stays null until InstallInContainerComplete finds the sibling form; SetFullName and
        /// _FullName return early while it is null.
        /// </summary>
        private UserPropertiesControl _UserPropertiesControl;

        public CommonPropertyControl()
        {
            InitializeComponent();
            
            FontApplier.ApplyFont(this);
        }

        #region Message box info
        /// <summary>
        /// Joins last, first and second name with single spaces, adding a space only when text
        /// already precedes a non-empty part, so empty parts leave no stray spaces. Example: last
        /// "A", first "", second "C" gives "A" then "A" then "A C"; last "", first "B", second "C"
        /// gives "B C"; all three empty gives "".
        /// </summary>
        private string _ConstructedFullName
        {
            get
            {
                string lastName = _LastNameTextBox.Text;
                string firstName = _FirstNameTextBox.Text;
                string secondName = _SecondNameTextBox.Text;

                string fullName = string.Empty;

                fullName += lastName;

                if ((fullName != string.Empty) && (firstName != string.Empty))
                {
                    fullName += " ";
                }

                fullName += firstName;

                if ((fullName != string.Empty) && (secondName != string.Empty))
                {
                    fullName += " ";
                }

                fullName += secondName;

                return fullName;
            }
        }

        /// <summary>
        /// Prefers the name typed into the boxes and falls back to ObjectHolder.DisplayName only
        /// when all three name boxes are empty.
        /// </summary>
        protected override string ModifiedDisplayName
        {
            get
            {
                string fullName = _ConstructedFullName;

                if (string.IsNullOrEmpty(fullName))
                {
                    fullName = ObjectHolder.DisplayName;
                }

                return fullName;
            }
        }

        /// <summary>
        /// Runs the base install first, then looks up a sibling form view by a fixed identifier in
        /// the container and keeps its form as UserPropertiesControl. If the container or the view
        /// is missing, the field stays null and the name sync features do nothing.
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            if (InplaceFormCollectionContainer == null)
            {
                return;
            }

            IInplaceFormView inplaceFormView1 = InplaceFormCollectionContainer.GetFormView("{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E59}");
            if (inplaceFormView1 == null)
            {
                return;
            }

            _UserPropertiesControl = (UserPropertiesControl)inplaceFormView1.InplaceForm;
        }

        protected override string MessageBoxCaption
        {
            get
            {
                return Resources.HumanManagementMessageBoxCaption;
            }
        }

        /// <summary>
        /// The creation form uses the same text as the edit form.
        /// </summary>
        protected override string CreationFormText
        {
            get
            {
                return FormText;
            }
        }

        protected override string FormText
        {
            get
            {
                return Resources.Human;
            }            
        }
        #endregion

        #region Activate query

        /// <summary>
        /// Default picker values are derived from today's date: for example, on a date in 2024 the
        /// birth date default has year 2004 and the passport issue date default has year 2020, with
        /// the same month and day. For a new object, null is passed as the stored value together
        /// with these dates.
        /// </summary>
        protected override void ActivateRoutine()
        {
            DateTime currentDate = DateTime.Now;
            
            DateTime maxDate = new DateTime(currentDate.Year - 20, currentDate.Month, currentDate.Day);
            DateTime minDate = new DateTime(currentDate.Year - 4, currentDate.Month, currentDate.Day);

            if (IsNew)
            {
                _LastNameTextBox.Text               = string.Empty;
                _FirstNameTextBox.Text              = string.Empty;
                _SecondNameTextBox.Text             = string.Empty;

                _PassportSeriesTextBox.Text         = string.Empty;
                _PassportNumberTextBox.Text         = string.Empty;
                _PassportIssuerTextBox.Text         = string.Empty;
                _IdentificationCodeTextBox.Text     = string.Empty;
             
                SetDateTimePickerValue(_BirthDayCalendar,           null, maxDate);
                SetDateTimePickerValue(_PassportIssueDateCalendar,  null, minDate);
            }
            else
            {
                // The fetched-attribute list is cleared and refilled with exactly the nine
                // attributes read below, so the holder's fetched set matches the fields this
                // control shows.
                IFetchedAttributes atrColl  = (IFetchedAttributes)ObjectHolder;
                ICategoryDescriptionHolder categoryDescriptionHolder = ObjectHolder.Category;

                atrColl.FetchedAttributes.Clear();
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[Human.Attributes.FisrtName.Name]);
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[Human.Attributes.SecondName.Name]);
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[Human.Attributes.LastName.Name]);
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[Human.Attributes.BirthDay.Name]);        
                        
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[_PassportSeriesAttributeName]);        
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[_PassportNumberAttributeName]);        
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[_PassportIssueDateAttributeName]);        
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[_PassportIssuerAttributeName]);        
                atrColl.FetchedAttributes.Add(categoryDescriptionHolder[_IdentificationCodeAttributeName]);        

                _LastNameTextBox.Text               = GetStringValue(ObjectHolder[Human.Attributes.LastName.Name]);
                _FirstNameTextBox.Text              = GetStringValue(ObjectHolder[Human.Attributes.FisrtName.Name]);
                _SecondNameTextBox.Text             = GetStringValue(ObjectHolder[Human.Attributes.SecondName.Name]);
                _PassportSeriesTextBox.Text         = GetStringValue(ObjectHolder[_PassportSeriesAttributeName]);
                _PassportNumberTextBox.Text         = GetStringValue(ObjectHolder[_PassportNumberAttributeName]);
                // The issuer field is read with the multi-line getter, while the other text fields
                // use the single-line one.
                _PassportIssuerTextBox.Text         = GetMultiLineStringValue(ObjectHolder[_PassportIssuerAttributeName]);
                _IdentificationCodeTextBox.Text     = GetStringValue(ObjectHolder[_IdentificationCodeAttributeName]);

                SetDateTimePickerValue(_BirthDayCalendar,          ObjectHolder[Human.Attributes.BirthDay.Name],   maxDate);
                SetDateTimePickerValue(_PassportIssueDateCalendar, ObjectHolder[_PassportIssueDateAttributeName],  minDate);
            }
         
            // Clears any duplicate-code warning left by an earlier CanSave check, whether the
            // object is new or loaded.
            _ErrorProvider.SetError(_IdentificationCodeTextBox, string.Empty);
        }
        #endregion

        #region Form designer properties
        public TextBox FirstNameTextBox
        {
            get
            {
                return _FirstNameTextBox;
            }
        }

        /// <summary>
        /// The icon always comes from resources, and assignments through the setter are ignored.
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                return Resources.IconHuman;
            }
            set
            {
            }
        }
        #endregion

        #region Implementing IObjectRepresentationControl

        /// <summary>
        /// Deletion is reported as done without doing anything here. The delete action is also
        /// hidden through StandardActionNamesToHide.
        /// </summary>
        protected override ActionStatus DeleteRoutine()
        {
            return ActionStatus.Done;
        }

        #endregion

        #region Field modification handlers
        /// <summary>
        /// Edits are ignored until Activated is true, so text set while the control is not
        /// activated is not written back to the object. After storing the value, the full name is
        /// pushed to the user form.
        /// </summary>
        private void _LastNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }

            ProcessStringValueChanged(_LastNameTextBox, Human.Attributes.LastName.Name);

            SetFullName();
        }

        private void _FirstNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }

            ProcessStringValueChanged(_FirstNameTextBox, Human.Attributes.FisrtName.Name);

            SetFullName();
        }

        private void _SecondNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }

            ProcessStringValueChanged(_SecondNameTextBox, Human.Attributes.SecondName.Name);

            SetFullName();
        }

        private void _PassportSeriesTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }

            ProcessStringValueChanged(_PassportSeriesTextBox, _PassportSeriesAttributeName);
        }

        private void _PassportNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }

            ProcessStringValueChanged(_PassportNumberTextBox, _PassportNumberAttributeName);
        }

        private void _PassportIssuerTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }

            ProcessStringValueChanged(_PassportIssuerTextBox, _PassportIssuerAttributeName);
        }

        /// <summary>
        /// The warning is cleared before the Activated check, so any change to the code removes a
        /// stale duplicate message even when the value is not written back.
        /// </summary>
        private void _IdentificationCodeTextBox_TextChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_IdentificationCodeTextBox, string.Empty);

            if (!Activated)
            {
                return;
            }

            ProcessStringValueChanged(_IdentificationCodeTextBox, _IdentificationCodeAttributeName);
        }

        private void _BirthDayCalendar_ValueChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }

            ProcessDateTimeValueChanged(_BirthDayCalendar, Human.Attributes.BirthDay.Name);
        }

        private void _PassportIssueDateCalendar_ValueChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }

            ProcessDateTimeValueChanged(_PassportIssueDateCalendar, _PassportIssueDateAttributeName);
        }
        #endregion

        #region User allocation
        /// <summary>
        /// Copies the combined name into the user form only when it is non-empty. Emptying all
        /// three boxes therefore leaves the user form's full name unchanged.
        /// </summary>
        private void SetFullName()
        {
            if (_UserPropertiesControl == null)
            {
                return;
            }

            string fullName = _ConstructedFullName;

            if (fullName != string.Empty)
            {
                _UserPropertiesControl.FullName = fullName;
            }
        }

        public TextBox LastNameTextBox
        {
            get
            {
                return _LastNameTextBox;
            }
        }
        #endregion

        #region AutoComplete fields
        private void CommonPropertyControl_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills the name boxes from the user form only when the clicked box is empty. Boxes that
        /// already have text are not overwritten.
        /// </summary>
        private void _FirstNameTextBox_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_FirstNameTextBox.Text))
            {
                _FullName();
            }
        }

        private void _SecondNameTextBox_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_SecondNameTextBox.Text))
            {
                _FullName();
            }
        }

        private void _LastNameTextBox_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_LastNameTextBox.Text))
            {
                _FullName();
            }
        }

        /// <summary>
        /// Splits the user form's FullName on single spaces, skips empty pieces and keeps at most
        /// the first three as last, first and second name. Example: "A  B C D" splits into "A", "",
        /// "B", "C", "D", giving A, B and C, while D is dropped. With fewer than three pieces, the
        /// remaining slots stay null.
        /// </summary>
        private void _FullName()
        {
            if (_UserPropertiesControl == null)
            {
                return;
            }

            string fullName = _UserPropertiesControl.FullName;
            if (!string.IsNullOrEmpty(fullName))
            {
                string[] nameParts = fullName.Split(new char[] { ' ' });

                string[] bandlesOfName = new string[3];

                int bandlesOfName_Index = 0;
                for (int i = 0; i < nameParts.Length; i++)
                {                    
                    if (!string.IsNullOrEmpty(nameParts[i]) && (bandlesOfName_Index < 3))
                    {
                        bandlesOfName[bandlesOfName_Index] = nameParts[i];
                        bandlesOfName_Index++;
                    }
                }

                // Each assignment raises TextChanged. Once activated, that handler stores the
                // value and calls SetFullName, which rewrites the user form's FullName. The pieces
                // were already taken into bandlesOfName, so this does not change what the later
                // boxes receive.
                if (string.IsNullOrEmpty(_LastNameTextBox.Text))
                {
                    _LastNameTextBox.Text = bandlesOfName[0];
                }
                if (string.IsNullOrEmpty(_FirstNameTextBox.Text))
                {
                    _FirstNameTextBox.Text = bandlesOfName[1];
                }
                if (string.IsNullOrEmpty(_SecondNameTextBox.Text))
                {
                    _SecondNameTextBox.Text = bandlesOfName[2];
                }
            }
        }
        #endregion

        #region Correct can save
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                return new string[] { StandardActionNames.ActionDeleteObject };
            }
        }

        /// <summary>
        /// The duplicate check runs only when a code is entered; an empty code goes straight to the
        /// base rule.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if (!string.IsNullOrEmpty(_IdentificationCodeTextBox.Text))
                {
                    // The restriction matches the entered code against the identification code
                    // tag, and the query below uses it to search the UserContainer children of the
                    // users-and-groups dictionary.
                    PropertyRestrictionHelper propertyRestrictionHelper = 
                        new PropertyRestrictionHelper(_IdentificationCodeTag, 
                                                      _IdentificationCodeTextBox.Text,
                                                      4);

                    TableRestrictionHelper tableRestrictionHelper =
                        new TableRestrictionHelper(4, propertyRestrictionHelper);


                    DS.OID[] people = Session.ObjectDataManager.GetChildren(new DS.OID[] { Objects.UsersAndGroupsDictionaryOID },
                                                                            new TPropertyTag[] 
                                                                            { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer }, 
                                                                            tableRestrictionHelper, 
                                                                            true, 
                                                                            true);
                    if (people != null)
                    {
                        if (people.Length > 0)
                        {
                            List<OID> p = new List<OID>();

                            // The object being edited is excluded, so saving an object whose own
                            // stored code matches is not reported as a duplicate.
                            foreach (var person in people)
                            {
                                if (!ObjectHolder.Id.IsEquals(person))
                                {
                                    p.Add(person);
                                }
                            }

                            if (p.Count > 0)
                            {
                                // Only the first other match is named in the message. The negative
                                // padding draws the error icon inside the text box's edge rather
                                // than beside it.
                                _ErrorProvider.SetError(_IdentificationCodeTextBox, string.Format(Resource.IdentificationCodeAlreadyUseText, 
                                                                                                  ((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(p[0])));
                                _ErrorProvider.SetIconPadding(_IdentificationCodeTextBox, -24);

                                return false;
                            }
                        }
                    }
                }
                
                return base.CanSave;
            }
        }
        #endregion

        #region Forms.Designer Layout Methods

        /// <summary>
        /// Disposes the designer component container, which owns the ErrorProvider, before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three group boxes with their labels and inputs and applies localized layout
        /// from resources. It hooks the TextChanged, ValueChanged and Click handlers above and
        /// creates both date pickers unchecked with a check box shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonPropertyControl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._BirthDayCalendar = new System.Windows.Forms.DateTimePicker();
            this._SecondNameTextBox = new System.Windows.Forms.TextBox();
            this._FirstNameTextBox = new System.Windows.Forms.TextBox();
            this._LastNameTextBox = new System.Windows.Forms.TextBox();
            this._BirthDayLabel = new System.Windows.Forms.Label();
            this._SecondNameLabel = new System.Windows.Forms.Label();
            this._FirstNameLabel = new System.Windows.Forms.Label();
            this._LastNameLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._PassportIssueDateCalendar = new System.Windows.Forms.DateTimePicker();
            this._PassportIssuerTextBox = new System.Windows.Forms.TextBox();
            this._PassportNumberTextBox = new System.Windows.Forms.TextBox();
            this._PassportSeriesTextBox = new System.Windows.Forms.TextBox();
            this._PassportNumberLabel = new System.Windows.Forms.Label();
            this._PassportIssuerLabel = new System.Windows.Forms.Label();
            this._PassportIssueDateLabel = new System.Windows.Forms.Label();
            this._PassportSeriesLabel = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._IdentificationCodeTextBox = new System.Windows.Forms.TextBox();
            this._IdentificationCodeLabel = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._BirthDayCalendar);
            this.groupBox1.Controls.Add(this._SecondNameTextBox);
            this.groupBox1.Controls.Add(this._FirstNameTextBox);
            this.groupBox1.Controls.Add(this._LastNameTextBox);
            this.groupBox1.Controls.Add(this._BirthDayLabel);
            this.groupBox1.Controls.Add(this._SecondNameLabel);
            this.groupBox1.Controls.Add(this._FirstNameLabel);
            this.groupBox1.Controls.Add(this._LastNameLabel);
            this._ErrorProvider.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this._ErrorProvider.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _BirthDayCalendar
            // 
            resources.ApplyResources(this._BirthDayCalendar, "_BirthDayCalendar");
            this._BirthDayCalendar.Checked = false;
            this._ErrorProvider.SetError(this._BirthDayCalendar, resources.GetString("_BirthDayCalendar.Error"));
            this._ErrorProvider.SetIconAlignment(this._BirthDayCalendar, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_BirthDayCalendar.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._BirthDayCalendar, ((int)(resources.GetObject("_BirthDayCalendar.IconPadding"))));
            this._BirthDayCalendar.Name = "_BirthDayCalendar";
            this._BirthDayCalendar.ShowCheckBox = true;
            this._BirthDayCalendar.ValueChanged += new System.EventHandler(this._BirthDayCalendar_ValueChanged);
            // 
            // _SecondNameTextBox
            // 
            resources.ApplyResources(this._SecondNameTextBox, "_SecondNameTextBox");
            this._ErrorProvider.SetError(this._SecondNameTextBox, resources.GetString("_SecondNameTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._SecondNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SecondNameTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SecondNameTextBox, ((int)(resources.GetObject("_SecondNameTextBox.IconPadding"))));
            this._SecondNameTextBox.Name = "_SecondNameTextBox";
            this._SecondNameTextBox.Click += new System.EventHandler(this._SecondNameTextBox_Click);
            this._SecondNameTextBox.TextChanged += new System.EventHandler(this._SecondNameTextBox_TextChanged);
            // 
            // _FirstNameTextBox
            // 
            resources.ApplyResources(this._FirstNameTextBox, "_FirstNameTextBox");
            this._ErrorProvider.SetError(this._FirstNameTextBox, resources.GetString("_FirstNameTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._FirstNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FirstNameTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._FirstNameTextBox, ((int)(resources.GetObject("_FirstNameTextBox.IconPadding"))));
            this._FirstNameTextBox.Name = "_FirstNameTextBox";
            this._FirstNameTextBox.Click += new System.EventHandler(this._FirstNameTextBox_Click);
            this._FirstNameTextBox.TextChanged += new System.EventHandler(this._FirstNameTextBox_TextChanged);
            // 
            // _LastNameTextBox
            // 
            resources.ApplyResources(this._LastNameTextBox, "_LastNameTextBox");
            this._ErrorProvider.SetError(this._LastNameTextBox, resources.GetString("_LastNameTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._LastNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LastNameTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LastNameTextBox, ((int)(resources.GetObject("_LastNameTextBox.IconPadding"))));
            this._LastNameTextBox.Name = "_LastNameTextBox";
            this._LastNameTextBox.Click += new System.EventHandler(this._LastNameTextBox_Click);
            this._LastNameTextBox.TextChanged += new System.EventHandler(this._LastNameTextBox_TextChanged);
            // 
            // _BirthDayLabel
            // 
            resources.ApplyResources(this._BirthDayLabel, "_BirthDayLabel");
            this._ErrorProvider.SetError(this._BirthDayLabel, resources.GetString("_BirthDayLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._BirthDayLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_BirthDayLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._BirthDayLabel, ((int)(resources.GetObject("_BirthDayLabel.IconPadding"))));
            this._BirthDayLabel.Name = "_BirthDayLabel";
            // 
            // _SecondNameLabel
            // 
            resources.ApplyResources(this._SecondNameLabel, "_SecondNameLabel");
            this._ErrorProvider.SetError(this._SecondNameLabel, resources.GetString("_SecondNameLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._SecondNameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SecondNameLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SecondNameLabel, ((int)(resources.GetObject("_SecondNameLabel.IconPadding"))));
            this._SecondNameLabel.Name = "_SecondNameLabel";
            // 
            // _FirstNameLabel
            // 
            resources.ApplyResources(this._FirstNameLabel, "_FirstNameLabel");
            this._ErrorProvider.SetError(this._FirstNameLabel, resources.GetString("_FirstNameLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._FirstNameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FirstNameLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._FirstNameLabel, ((int)(resources.GetObject("_FirstNameLabel.IconPadding"))));
            this._FirstNameLabel.Name = "_FirstNameLabel";
            // 
            // _LastNameLabel
            // 
            resources.ApplyResources(this._LastNameLabel, "_LastNameLabel");
            this._ErrorProvider.SetError(this._LastNameLabel, resources.GetString("_LastNameLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._LastNameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LastNameLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LastNameLabel, ((int)(resources.GetObject("_LastNameLabel.IconPadding"))));
            this._LastNameLabel.Name = "_LastNameLabel";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this._PassportIssueDateCalendar);
            this.groupBox2.Controls.Add(this._PassportIssuerTextBox);
            this.groupBox2.Controls.Add(this._PassportNumberTextBox);
            this.groupBox2.Controls.Add(this._PassportSeriesTextBox);
            this.groupBox2.Controls.Add(this._PassportNumberLabel);
            this.groupBox2.Controls.Add(this._PassportIssuerLabel);
            this.groupBox2.Controls.Add(this._PassportIssueDateLabel);
            this.groupBox2.Controls.Add(this._PassportSeriesLabel);
            this._ErrorProvider.SetError(this.groupBox2, resources.GetString("groupBox2.Error"));
            this._ErrorProvider.SetIconAlignment(this.groupBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox2.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.groupBox2, ((int)(resources.GetObject("groupBox2.IconPadding"))));
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _PassportIssueDateCalendar
            // 
            resources.ApplyResources(this._PassportIssueDateCalendar, "_PassportIssueDateCalendar");
            this._PassportIssueDateCalendar.Checked = false;
            this._ErrorProvider.SetError(this._PassportIssueDateCalendar, resources.GetString("_PassportIssueDateCalendar.Error"));
            this._ErrorProvider.SetIconAlignment(this._PassportIssueDateCalendar, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PassportIssueDateCalendar.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PassportIssueDateCalendar, ((int)(resources.GetObject("_PassportIssueDateCalendar.IconPadding"))));
            this._PassportIssueDateCalendar.Name = "_PassportIssueDateCalendar";
            this._PassportIssueDateCalendar.ShowCheckBox = true;
            this._PassportIssueDateCalendar.ValueChanged += new System.EventHandler(this._PassportIssueDateCalendar_ValueChanged);
            // 
            // _PassportIssuerTextBox
            // 
            resources.ApplyResources(this._PassportIssuerTextBox, "_PassportIssuerTextBox");
            this._ErrorProvider.SetError(this._PassportIssuerTextBox, resources.GetString("_PassportIssuerTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._PassportIssuerTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PassportIssuerTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PassportIssuerTextBox, ((int)(resources.GetObject("_PassportIssuerTextBox.IconPadding"))));
            this._PassportIssuerTextBox.Name = "_PassportIssuerTextBox";
            this._PassportIssuerTextBox.TextChanged += new System.EventHandler(this._PassportIssuerTextBox_TextChanged);
            // 
            // _PassportNumberTextBox
            // 
            resources.ApplyResources(this._PassportNumberTextBox, "_PassportNumberTextBox");
            this._ErrorProvider.SetError(this._PassportNumberTextBox, resources.GetString("_PassportNumberTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._PassportNumberTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PassportNumberTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PassportNumberTextBox, ((int)(resources.GetObject("_PassportNumberTextBox.IconPadding"))));
            this._PassportNumberTextBox.Name = "_PassportNumberTextBox";
            this._PassportNumberTextBox.TextChanged += new System.EventHandler(this._PassportNumberTextBox_TextChanged);
            // 
            // _PassportSeriesTextBox
            // 
            resources.ApplyResources(this._PassportSeriesTextBox, "_PassportSeriesTextBox");
            this._ErrorProvider.SetError(this._PassportSeriesTextBox, resources.GetString("_PassportSeriesTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._PassportSeriesTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PassportSeriesTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PassportSeriesTextBox, ((int)(resources.GetObject("_PassportSeriesTextBox.IconPadding"))));
            this._PassportSeriesTextBox.Name = "_PassportSeriesTextBox";
            this._PassportSeriesTextBox.TextChanged += new System.EventHandler(this._PassportSeriesTextBox_TextChanged);
            // 
            // _PassportNumberLabel
            // 
            resources.ApplyResources(this._PassportNumberLabel, "_PassportNumberLabel");
            this._ErrorProvider.SetError(this._PassportNumberLabel, resources.GetString("_PassportNumberLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._PassportNumberLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PassportNumberLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PassportNumberLabel, ((int)(resources.GetObject("_PassportNumberLabel.IconPadding"))));
            this._PassportNumberLabel.Name = "_PassportNumberLabel";
            // 
            // _PassportIssuerLabel
            // 
            resources.ApplyResources(this._PassportIssuerLabel, "_PassportIssuerLabel");
            this._ErrorProvider.SetError(this._PassportIssuerLabel, resources.GetString("_PassportIssuerLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._PassportIssuerLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PassportIssuerLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PassportIssuerLabel, ((int)(resources.GetObject("_PassportIssuerLabel.IconPadding"))));
            this._PassportIssuerLabel.Name = "_PassportIssuerLabel";
            // 
            // _PassportIssueDateLabel
            // 
            resources.ApplyResources(this._PassportIssueDateLabel, "_PassportIssueDateLabel");
            this._ErrorProvider.SetError(this._PassportIssueDateLabel, resources.GetString("_PassportIssueDateLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._PassportIssueDateLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PassportIssueDateLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PassportIssueDateLabel, ((int)(resources.GetObject("_PassportIssueDateLabel.IconPadding"))));
            this._PassportIssueDateLabel.Name = "_PassportIssueDateLabel";
            // 
            // _PassportSeriesLabel
            // 
            resources.ApplyResources(this._PassportSeriesLabel, "_PassportSeriesLabel");
            this._ErrorProvider.SetError(this._PassportSeriesLabel, resources.GetString("_PassportSeriesLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._PassportSeriesLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PassportSeriesLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PassportSeriesLabel, ((int)(resources.GetObject("_PassportSeriesLabel.IconPadding"))));
            this._PassportSeriesLabel.Name = "_PassportSeriesLabel";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this._IdentificationCodeTextBox);
            this.groupBox3.Controls.Add(this._IdentificationCodeLabel);
            this._ErrorProvider.SetError(this.groupBox3, resources.GetString("groupBox3.Error"));
            this._ErrorProvider.SetIconAlignment(this.groupBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox3.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.groupBox3, ((int)(resources.GetObject("groupBox3.IconPadding"))));
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // _IdentificationCodeTextBox
            // 
            resources.ApplyResources(this._IdentificationCodeTextBox, "_IdentificationCodeTextBox");
            this._ErrorProvider.SetError(this._IdentificationCodeTextBox, resources.GetString("_IdentificationCodeTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._IdentificationCodeTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_IdentificationCodeTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._IdentificationCodeTextBox, ((int)(resources.GetObject("_IdentificationCodeTextBox.IconPadding"))));
            this._IdentificationCodeTextBox.Name = "_IdentificationCodeTextBox";
            this._IdentificationCodeTextBox.TextChanged += new System.EventHandler(this._IdentificationCodeTextBox_TextChanged);
            // 
            // _IdentificationCodeLabel
            // 
            resources.ApplyResources(this._IdentificationCodeLabel, "_IdentificationCodeLabel");
            this._ErrorProvider.SetError(this._IdentificationCodeLabel, resources.GetString("_IdentificationCodeLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._IdentificationCodeLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_IdentificationCodeLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._IdentificationCodeLabel, ((int)(resources.GetObject("_IdentificationCodeLabel.IconPadding"))));
            this._IdentificationCodeLabel.Name = "_IdentificationCodeLabel";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // CommonPropertyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.MinimumSize = new System.Drawing.Size(317, 317);
            this.Name = "CommonPropertyControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Designer-created controls, assigned only in InitializeComponent. The handlers and
        /// ActivateRoutine read and write the text boxes and pickers directly.
        /// </summary>
        private IContainer components;
        private GroupBox groupBox1;
        private TextBox _SecondNameTextBox;
        private TextBox _FirstNameTextBox;
        private TextBox _LastNameTextBox;
        private Label _SecondNameLabel;
        private Label _FirstNameLabel;
        private Label _LastNameLabel;
        private GroupBox groupBox2;
        private TextBox _PassportIssuerTextBox;
        private TextBox _PassportNumberTextBox;
        private TextBox _PassportSeriesTextBox;
        private Label _PassportNumberLabel;
        private Label _PassportIssuerLabel;
        private Label _PassportIssueDateLabel;
        private Label _PassportSeriesLabel;
        private GroupBox groupBox3;
        private Label _BirthDayLabel;
        private DateTimePicker _PassportIssueDateCalendar;
        private TextBox _IdentificationCodeTextBox;
        private Label _IdentificationCodeLabel;
        private ErrorProvider _ErrorProvider;
        private DateTimePicker _BirthDayCalendar;
        #endregion
    }
}
