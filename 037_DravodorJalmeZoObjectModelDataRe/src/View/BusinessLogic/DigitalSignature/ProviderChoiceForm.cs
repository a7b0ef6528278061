/*
 * A properties page that lets the user choose the default digital-signature provider of the edited
 * object. On activation, and each time the drop-down opens, the combo box is rebuilt from the
 * "Providers" container of the providers dictionary opened through the current session. The first
 * entry is Unspecified, followed by every holder whose category is or inherits the provider
 * category, except the edited object itself. Picking a provider reports a change of the "Default
 * provider" value from its current OID to the chosen holder's Id, while picking Unspecified
 * reports deletion of the default-provider property.
 */
using System.Windows.Forms;
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{

	public class ProviderChoiceForm : BasePropertiesControl
	{
		#region Constants
		/// <summary>
		/// Name of the property of the providers dictionary whose container is iterated to find
		/// provider objects.
		/// </summary>
		private const string _HierarchyAttributeName = "Providers";
		/// <summary>
		/// Name of the edited object's property that holds the chosen provider; it is used both to
		/// read the current value and as the key given to ProcessValueChanged.
		/// </summary>
		private const string _DefaultProvidersName = "Default provider";

		/// <summary>
		/// Category name
		/// </summary>
		private const string _CategoryName = "JalmeZo.System.Data.DigitalSignature.Digital signature provider";
		#endregion

		#region Data Components
		private Label label1;
		private ComboBox _DefaultProvider_ComboBox;
		#endregion

		private OID _OldDefaultProvider = OIDConverter.Unspecified;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Form unique name
		/// </summary>
		public static readonly string UniqueName = typeof(ProviderChoiceForm).ToString();

		/// <summary>
		/// Constructor
		/// </summary>
		public ProviderChoiceForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// The list is filled before its text is set, so the text can select a matching item.
			FillProvidersComboBox();

			// Shows the name of the object currently referenced by "Default provider" as the
			// selected text.
			SetComboBoxText( _DefaultProvider_ComboBox, GetObjectName( ObjectHolder[ _DefaultProvidersName ] ) );
		}

		/// <summary>
		/// Форма уникальна для вкладки и класса объекта.
		/// </summary>
		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		/// <summary>
		/// Наполнить комбо бокс провайдером цифровой подписи
		/// </summary>
		private void FillProvidersComboBox()
		{
			// Clearing the list would lose the displayed choice, so the text is saved here and
			// restored after refilling.
			string previousValue = _DefaultProvider_ComboBox.Text;
			
			//Очистить _DefaultProvider_ComboBox
			ClearComboBox( _DefaultProvider_ComboBox );

			//Заполнить _DefaultProvider_ComboBox данными
			System.Windows.Forms.ComboBox.ObjectCollection items = _DefaultProvider_ComboBox.Items;
			// Unspecified always sits at index 0, which the selection handler treats as removing
			// the default provider.
			items.Add( Resource.Unspecified );

		    // The dictionary holder is disposed when the using block ends, while the accepted
		    // child holders stay alive as combo items.
		    using( IObjectHolder providersDictionary = ( ( ISessionHolder )ObjectHolder ).Session.OpenObject( Schema.Objects.ProvidersDictionary ) )
		    {
		        IObjectPropertyHolder providersHierarchy = providersDictionary[ _HierarchyAttributeName ];

	            IterateContainer( providersHierarchy, delegate( IObjectHolder objectHolder ) {
	                // A rejected holder is disposed at once because nothing else keeps it;
	                // excluding the holder whose Id equals the edited object's Id keeps the object
	                // from being offered as its own default provider.
	                if (!objectHolder.Category.IsOrInheritedFrom(_CategoryName) ||
						OIDConverter.Equals(objectHolder.Id, ObjectHolder.Id))
	                {
	                    objectHolder.Dispose();
	                }
	                else items.Add(objectHolder);
	            },
                    new[] { "Display name" }
                );
		    }

			// In DropDownList style, restoring Text selects the item with that text if one exists,
			// which can raise SelectedIndexChanged again.
			_DefaultProvider_ComboBox.Text = previousValue;
		}

		protected override void Clear()
		{
			ClearComboBox( _DefaultProvider_ComboBox );
		}

		#region Events of components of form
		private void _DefaultProvider_ComboBox_DropDown(object sender, EventArgs e)
		{
			// The session used for filling comes from ObjectHolder, so nothing is refilled while
			// no object is bound.
			if (ObjectHolder == null) return;
			FillProvidersComboBox();
		}

		private void _DefaultProvider_ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An index of -1 occurs while the list is cleared or when no item matches the text,
			// and nothing is reported in that case.
			if ( _DefaultProvider_ComboBox.SelectedIndex < 0 ) return;
			IObjectPropertyHolder defaultProvidersProperty = ObjectHolder[ _DefaultProvidersName ];
			if ( _DefaultProvider_ComboBox.SelectedIndex != 0 )
			{
				// The old value is the property's OID when the property exists and the schema's
				// unspecified object OID otherwise, while the new value is the Id of the selected
				// holder. For example, index 2 reports the second provider added after
				// Unspecified.
				ProcessValueChanged<OID>( _DefaultProvidersName,
				                          !( defaultProvidersProperty == null || !defaultProvidersProperty.Exists)
				                          	? defaultProvidersProperty.OID
				                          	: ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID,
				                          ((IObjectHolder)_DefaultProvider_ComboBox.SelectedItem).Id );
			}
			else
			{
			    // Deletion is keyed by the schema property tag rather than by the "Default
			    // provider" name used for changes.
			    ProcessValueDeleted(Schema.PropertyTags.DefaultProvider);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void 
			Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProviderChoiceForm));
            label1 = new System.Windows.Forms.Label();
            _DefaultProvider_ComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.ImageKey = DocumentCard.Resources.A;
            label1.Name = "label1";
            // 
            // _DefaultProvider_ComboBox
            // 
            resources.ApplyResources(_DefaultProvider_ComboBox, "_DefaultProvider_ComboBox");
            _DefaultProvider_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _DefaultProvider_ComboBox.FormattingEnabled = true;
            _DefaultProvider_ComboBox.Name = "_DefaultProvider_ComboBox";
            _DefaultProvider_ComboBox.DropDown += new System.EventHandler(_DefaultProvider_ComboBox_DropDown);
            _DefaultProvider_ComboBox.SelectedIndexChanged += new System.EventHandler(_DefaultProvider_ComboBox_SelectedIndexChanged);
            // 
            // ProviderChoiceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(_DefaultProvider_ComboBox);
            this.Controls.Add(label1);
            this.MinimumSize = new System.Drawing.Size(400, 233);
            this.Name = "ProviderChoiceForm";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
