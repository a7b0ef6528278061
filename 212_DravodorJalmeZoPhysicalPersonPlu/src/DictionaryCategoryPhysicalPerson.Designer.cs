using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;


using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
	/// <summary>
	/// Provides support of category and dictionary value physical persons property 
	/// for ComObject presentation plugin.
	/// </summary>

	public class DictionaryCategoryPhysicalPerson : BasePropertiesControl
	{
		private const string Codifier = "Codifier";
		private const int ContentFuzzyLevel = 0x10000;

		private System.ComponentModel.IContainer components = null;
		private TextBoxWithDirtyState textBox_DisplayName;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.GroupBox groupBox_DicFields;
		private System.Windows.Forms.Label label_Value;
		private System.Windows.Forms.Label label_NumberCategory;
		private TextBoxWithDirtyState textBox_NumberCategory;
		private bool _fReloadData = false;

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictionaryCategoryPhysicalPerson));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox_DicFields = new System.Windows.Forms.GroupBox();
            this.label_NumberCategory = new System.Windows.Forms.Label();
            this.textBox_NumberCategory = new Dravodor.JalmeZo.PhysicalPerson.Plugin.TextBoxWithDirtyState();
            this.label_Value = new System.Windows.Forms.Label();
            this.textBox_DisplayName = new Dravodor.JalmeZo.PhysicalPerson.Plugin.TextBoxWithDirtyState();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox_DicFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // groupBox_DicFields
            // 
            this.groupBox_DicFields.AccessibleDescription = null;
            this.groupBox_DicFields.AccessibleName = null;
            resources.ApplyResources(this.groupBox_DicFields, "groupBox_DicFields");
            this.groupBox_DicFields.BackgroundImage = null;
            this.groupBox_DicFields.Controls.Add(this.label_NumberCategory);
            this.groupBox_DicFields.Controls.Add(this.textBox_NumberCategory);
            this.groupBox_DicFields.Controls.Add(this.label_Value);
            this.groupBox_DicFields.Controls.Add(this.textBox_DisplayName);
            this.errorProvider1.SetError(this.groupBox_DicFields, resources.GetString("groupBox_DicFields.Error"));
            this.groupBox_DicFields.Font = null;
            this.errorProvider1.SetIconAlignment(this.groupBox_DicFields, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox_DicFields.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.groupBox_DicFields, ((int)(resources.GetObject("groupBox_DicFields.IconPadding"))));
            this.groupBox_DicFields.Name = "groupBox_DicFields";
            this.groupBox_DicFields.TabStop = false;
            // 
            // label_NumberCategory
            // 
            this.label_NumberCategory.AccessibleDescription = null;
            this.label_NumberCategory.AccessibleName = null;
            resources.ApplyResources(this.label_NumberCategory, "label_NumberCategory");
            this.errorProvider1.SetError(this.label_NumberCategory, resources.GetString("label_NumberCategory.Error"));
            this.label_NumberCategory.Font = null;
            this.errorProvider1.SetIconAlignment(this.label_NumberCategory, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_NumberCategory.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label_NumberCategory, ((int)(resources.GetObject("label_NumberCategory.IconPadding"))));
            this.label_NumberCategory.Name = "label_NumberCategory";
            // 
            // textBox_NumberCategory
            // 
            this.textBox_NumberCategory.AccessibleDescription = null;
            this.textBox_NumberCategory.AccessibleName = null;
            resources.ApplyResources(this.textBox_NumberCategory, "textBox_NumberCategory");
            this.textBox_NumberCategory.BackgroundImage = null;
            this.errorProvider1.SetError(this.textBox_NumberCategory, resources.GetString("textBox_NumberCategory.Error"));
            this.textBox_NumberCategory.Font = null;
            this.errorProvider1.SetIconAlignment(this.textBox_NumberCategory, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_NumberCategory.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.textBox_NumberCategory, ((int)(resources.GetObject("textBox_NumberCategory.IconPadding"))));
            this.textBox_NumberCategory.InitializeValue = "";
            this.textBox_NumberCategory.Name = "textBox_NumberCategory";
            this.textBox_NumberCategory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_NumberCategory_KeyPress);
            this.textBox_NumberCategory.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // label_Value
            // 
            this.label_Value.AccessibleDescription = null;
            this.label_Value.AccessibleName = null;
            resources.ApplyResources(this.label_Value, "label_Value");
            this.errorProvider1.SetError(this.label_Value, resources.GetString("label_Value.Error"));
            this.label_Value.Font = null;
            this.errorProvider1.SetIconAlignment(this.label_Value, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_Value.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label_Value, ((int)(resources.GetObject("label_Value.IconPadding"))));
            this.label_Value.Name = "label_Value";
            // 
            // textBox_DisplayName
            // 
            this.textBox_DisplayName.AccessibleDescription = null;
            this.textBox_DisplayName.AccessibleName = null;
            resources.ApplyResources(this.textBox_DisplayName, "textBox_DisplayName");
            this.textBox_DisplayName.BackgroundImage = null;
            this.errorProvider1.SetError(this.textBox_DisplayName, resources.GetString("textBox_DisplayName.Error"));
            this.textBox_DisplayName.Font = null;
            this.errorProvider1.SetIconAlignment(this.textBox_DisplayName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_DisplayName.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.textBox_DisplayName, ((int)(resources.GetObject("textBox_DisplayName.IconPadding"))));
            this.textBox_DisplayName.InitializeValue = "";
            this.textBox_DisplayName.Name = "textBox_DisplayName";
            this.textBox_DisplayName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // DictionaryCategoryPhysicalPerson
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox_DicFields);
            this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
            this.Font = null;
            this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "DictionaryCategoryPhysicalPerson";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox_DicFields.ResumeLayout(false);
            this.groupBox_DicFields.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
		public DictionaryCategoryPhysicalPerson()
		{
			InitializeComponent();
		}

		public override Icon FormIcon
		{
			get
			{
				return Resources.note;
			}
			set
			{
				base.FormIcon = value;
			}
		}

		protected override string MessageBoxCaption
		{
			get
			{
				return Resources.RecordDictionaryCategoryPhisicalPerson;
			}
		}

		public override bool Dirty
		{
			get
			{
				bool fСontrol = true;

				if (this.textBox_DisplayName.Text == "")
				{
					this.errorProvider1.SetIconPadding(this.textBox_DisplayName, -17);
					this.errorProvider1.SetError(this.textBox_DisplayName, Resources.NeedFillValue);

					fСontrol = false;
				}
				else
					this.errorProvider1.SetError(this.textBox_DisplayName, String.Empty);

				if (this.textBox_NumberCategory.Text == "")
				{
					this.errorProvider1.SetIconPadding(this.textBox_NumberCategory, -17);
					this.errorProvider1.SetError(this.textBox_NumberCategory, Resources.NeedFillValue);
					fСontrol = false;
				}
				else
					this.errorProvider1.SetError(this.textBox_NumberCategory, String.Empty);

				if (!fСontrol)
					return false;

				return base.Dirty || this.textBox_DisplayName.Dirty || this.textBox_NumberCategory.Dirty;
			}
		}

        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            _HideSystemForms();
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);

            _ReloadData();
        }
        protected override bool SaveAllowed
        {
            get
            {
                if (!Activated)
                    return true;

                if (_FindInDictionaryValue(textBox_DisplayName.Text, textBox_NumberCategory.Text))
                {
                    this.errorProvider1.SetIconPadding(this.textBox_DisplayName, -17);
                    this.errorProvider1.SetError(this.textBox_DisplayName, Resources.DictionaryRecordIsExist);
                    this.errorProvider1.SetIconPadding(this.textBox_NumberCategory, -17);
                    this.errorProvider1.SetError(this.textBox_NumberCategory, Resources.DictionaryRecordIsExist);
                    return false;
                }
                return true;

            }
        }// protected override bool SaveAllowed


        public override void SaveCompleted()
        {
            this.textBox_DisplayName.InitializeValue = this.textBox_DisplayName.Text;
            this.textBox_NumberCategory.InitializeValue = this.textBox_NumberCategory.Text;

            base.SaveCompleted();
        }//public override void SaveCompleted()

        protected override void SaveRoutine()
        {
            base.ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = this.textBox_DisplayName.Text;
            base.ObjectHolder[Codifier].StringValue = this.textBox_NumberCategory.Text;

            base.SaveRoutine();
        }//protected override void SaveRoutine()

        /// <summary>
        /// Метод вызывается при создании нового объекта. Вызовом метода заполняются свойства объекта формы.
        /// </summary>
        /// <param name="newObject">Объект, для которого создается форма свойств</param>
        /// <param name="contextContainerAttribute">Атрибут-контейнер в котором создается новый объект. 
        /// Если значение параметра равно null, тогда параметр objectSite 
        /// будет содержать информацию о категории создаваемого объекта</param>
        /// <param name="objectSite">Контекст объекта</param>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            _HideSystemForms();
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
        }//public override void InitNewObject( ...

        private void _ReloadData()
        {
            _fReloadData = true;

            textBox_DisplayName.InitializeValue = ObjectHolder.DisplayName;

            if (ObjectHolder[Codifier].Exists)
                textBox_NumberCategory.InitializeValue = ObjectHolder[Codifier].StringValue;

            _fReloadData = false;
        }// private void _ReloadData()

        private bool _FindInDictionaryValue(string displayName, string numberCategory)
        {
            if (!IsNew && ObjectHolder[Codifier].Exists
                && String.Equals(displayName, ObjectHolder.DisplayName, StringComparison.CurrentCultureIgnoreCase)
                && String.Equals(numberCategory, ObjectHolder[Codifier].StringValue, StringComparison.CurrentCultureIgnoreCase))
                return false;

            DS.OID parent;
            if (IsNew)
                parent = ObjectHolder.Parent.Id;
            else
                parent = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParent(ObjectHolder.Id);

            DS.ObjectProperty objectDisplayName = ObjectPropertyBuilder.Create(displayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
            DS.ObjectProperty objectNumberCategory = ObjectPropertyBuilder.Create(numberCategory, ObjectHolder[Codifier].Tag);
            DS.ContentRestriction restrictionDisplayName = new DS.ContentRestriction(ContentFuzzyLevel, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, objectDisplayName);
            DS.ContentRestriction restrictionNumberCategory = new DS.ContentRestriction(ContentFuzzyLevel, ObjectHolder[Codifier].Tag, objectNumberCategory);
            DS.TableRestriction restriction = new DS.TableRestriction(0, new object[] { restrictionDisplayName, restrictionNumberCategory });
            int countResult = ObjectHolder.Session.ObjectDataManager.GetChildrenCount(
                new DS.OID[1][] { new DS.OID[1] { parent } },
                new DS.TPropertyTag[1] { Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Documents },
                restriction,
                true)[0];
            if (countResult > 0)
                return true;
            return false;
        }// private bool _FindInDictionaryValue(string displayName)

        private bool _FindInDictionaryValue(string value, DS.TPropertyTag tPropertyTag)
        {
            DS.OID parent;
            if (IsNew)
                parent = ObjectHolder.Parent.Id;
            else
                parent = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParent(ObjectHolder.Id);

            DS.ObjectProperty objectPhysicalPersonDictionary = ObjectPropertyBuilder.Create(value, tPropertyTag);
            DS.ContentRestriction restrictionPhysicalPersonDictionary = new DS.ContentRestriction(ContentFuzzyLevel, tPropertyTag, objectPhysicalPersonDictionary);
            DS.TableRestriction restriction = new DS.TableRestriction(3, new object[] {restrictionPhysicalPersonDictionary});
            int countResult = ObjectHolder.Session.ObjectDataManager.GetChildrenCount(
                new DS.OID[1][] { new DS.OID[1] { parent } },
                new DS.TPropertyTag[1] { Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Documents },
                restriction,
                true)[0];
            if (countResult > 0)
                return true;
            return false;
        }// private bool _FindInDictionaryValue( ...

        private void _HideSystemForms()
        {
            IInplaceFormView form = null;
            form = base.InplaceFormCollectionContainer.GetFormView("Object base properties form");
            if (form != null) form.Enabled = false;

            IInplaceFormView[] forms = base.InplaceFormCollectionContainer.FindFormView("Attached files");
            if (forms == null || forms.Length == 0) return;
            form = forms[0];
            if (form != null)
                form.Enabled = false;
        }

        private void textBox_TextChanged(object sender, System.EventArgs e)
        {
            if (!_fReloadData)
                RaiseDirtyChanged(EventArgs.Empty);
        }// private void textBox_TextChanged(object sender, System.EventArgs e)

        private void textBox_NumberCategory_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                ObjectSite.SaveObject();
                e.Handled = true;
            }
        }// private void textBox_NumberCategory_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    }//public class DictionaryCategoryPhysicalPerson : BasePropertiesControl
}
