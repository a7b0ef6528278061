/*
 * Edits a numerator object that belongs to a department by delegating the UI to
 * NumeratorEditorControl and mapping its fields to and from the object's properties. On the first
 * Activate after a load or a new-object init, _PrepareInitialData reads the stored name, number,
 * pattern, on/off flag and unique name. It also checks whether the parent's used-numerators list
 * marks this numerator for autoregistration, then hands all of these to the control. SaveRoutine
 * writes back only the fields the control flags as dirty. ActivateRoutine attaches a
 * DepartmentSaveHelper, which after a successful save adds the object to the department's
 * used-numerators attribute and saves the department.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
	/// <summary>
	/// Kept out of the designer toolbox and the property browser.
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class NumeratorEditorInplaceForm : BasePropertiesControl
	{
		#region Constants
		/// <summary>
		/// DepartmentSaveHelper looks up the department attribute by this name, not by tag.
		/// </summary>
		public const string ATTRIBUTE_NAME_USED_NUMERATORS  = "Used numerators"; 
		
		/// <summary>
		/// Returned by FormUniqueName.
		/// </summary>
		public static string UniqName		= "{9AAC2B6F-D468-461d-8577-5FED271DFEDF}";

		/// <summary>
    	/// Attribute name for regnumber.
    	/// </summary>    	
    	public static DS.TPropertyTag PR_REGNUMBER = PropertyTag.FromUInt32(0xF00A001E);
	
		#endregion
        #region Constructor

        public NumeratorEditorInplaceForm()
        {
            InitializeComponent();
        }

		#endregion
        #region Properties / Fields

		/// <summary>
		/// Both resource strings are read once, when the type is initialized.
		/// </summary>
		public static string FormName		= Resources.NumeratorFormName;
		public static string Description	= Resources.NumeratorFormDescription;
		
		protected override string FormUniqueName
    	{
        	get
			{
				return UniqName;
			}
    	}
		
    	/// <summary>
    	/// Falls back to the numerator form name when there is no holder or no stored display name,
    	/// for example for a new numerator.
    	/// </summary>
    	protected override string CurrentDisplayName
    	{
        	get
    		{
				if(ObjectHolder != null && ObjectHolder[PropertyTags.DisplayName].Exists)
        			return base.CurrentDisplayName;
        		else
        			return Resources.NumeratorFormName;
    		}
    	}

	    protected override string FormText
    	{
        	get
    		{
				return base.FormText;
    		}
    	}

		/// <summary>
		/// Uses the name currently typed in the control rather than the stored one. An empty name
		/// gives the plain form name.
		/// </summary>
		protected override string MessageBoxCaption
    	{
        	get
    		{
				string numName = _NumeratorEditorControl.NumeratorName;

				string result = Resources.NumeratorFormName;
				if( !String.IsNullOrEmpty(numName) )
					result = String.Format( Resources.MessageBoxFormattedCaption, numName );
				return result;
    		}
    	}

    	protected override string CreationFormText
    	{
        	get
    		{
				return Resources.NumeratorFormName;
    		}
    	}

		/// <summary>
		/// Set by the first Activate and cleared by InitNewObject and LoadObject, so the control is
		/// filled once per object. It also decides whether the control's dirty state counts.
		/// </summary>
		private bool	_Activated = false;
		
		/// <summary>
		/// Replaced on every ActivateRoutine, using the holder's current parent as the department.
		/// </summary>
		private DepartmentSaveHelper _DepartmentSaveHelper	= null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		
		private NumeratorEditorControl _NumeratorEditorControl;
		
        #endregion

		#region Methods

		#region Overrides
		
		public override void Activate()
		{
			base.Activate();
			if(!this._Activated)
			{
				this._Activated = true;
				this._PrepareInitialData(this.IsNew);
			}
		}


		/// <summary>
		/// Without creation, every value keeps the default set below, so a new numerator starts
		/// with an empty name and pattern, number "0", switched off and no autoregistration.
		/// </summary>
		protected void _PrepareInitialData(bool creation )
		{
			string displayName  = string.Empty;
			string number       = 0.ToString();
			string pattern      = string.Empty;
			bool turnedOn       = false;
			bool autoRegistration = false;
			string tempUniq = string.Empty;
			
			if(!creation)
			{
				
				IObjectPropertyHolder displayNameProp   = ObjectHolder[PropertyTags.DisplayName];
				IObjectPropertyHolder numberProp   = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes.Number.Tag];
				IObjectPropertyHolder patternProp  = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.Pattern.Tag];
				IObjectPropertyHolder turnedOnProp = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag];
				// This list is read from the parent holder, the department, not from the numerator
				// itself.
				IObjectPropertyHolder usedNumeratorsProp = ObjectHolder.Parent[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Department.Attributes.UsedNumerators.Tag];
				IObjectPropertyHolder numeratorUniqName = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName];
				
				if(turnedOnProp != null && turnedOnProp.Exists)
					turnedOn = turnedOnProp.BoolValue;
				
				if(displayNameProp != null && displayNameProp.Exists)
					displayName = displayNameProp.StringValue;
				
				if(numberProp != null && numberProp.Exists)
					number = numberProp.IntValue.ToString();
				
				if(patternProp != null && patternProp.Exists)
					pattern = patternProp.StringValue;
				
				if(usedNumeratorsProp != null && usedNumeratorsProp.Exists )
				{
					DS.OID[] usedNumeratorsOids = usedNumeratorsProp.OIDs;
					if( usedNumeratorsOids == null || usedNumeratorsOids.Length == 0 )
						autoRegistration = false;
					else
					{
						// Only the Autoregistration tag is requested. The loop reads the result
						// row by row, in step with the OID list.
						DS.ObjectProperty[][] autoregistrationProps = ObjectHolder.Session.ObjectDataManager.GetProperties(usedNumeratorsOids, new DS.TPropertyTag[]{Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes.Autoregistration.Tag});
						// The flag is set only for the list entry whose OID equals this object's
						// id and whose first property is a true Autoregistration. For example,
						// with list [A, B], this object B and B's flag true, the result is true;
						// if B's flag is false, it stays false.
						if( autoregistrationProps != null && autoregistrationProps.Length != 0 )
							for( int i = 0; i < usedNumeratorsOids.Length; i++ )
								if( autoregistrationProps[i][0].PropertyTag.IsEquals( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes.Autoregistration.Tag )
								   && autoregistrationProps[i][0].Value.GetbVal()
								   && usedNumeratorsOids[i].IsEquals( ObjectHolder.Id ) )
								{
									autoRegistration = true;
									break;
								}
					}
				}
				
				if(numeratorUniqName != null && numeratorUniqName.Exists)
					tempUniq = numeratorUniqName.StringValue;
			}
			
			// Removing the handler before adding it keeps repeated preparation from subscribing
			// twice.
			this._NumeratorEditorControl.Initialize(displayName, number, pattern, turnedOn, creation, ObjectHolder, autoRegistration ,ObjectSite, tempUniq);
			this._NumeratorEditorControl.OnDirtyChanged -= new NumeratorEditorControl.DirtyChanged( _NumeratorEditorControl_OnDirtyChanged );
			this._NumeratorEditorControl.OnDirtyChanged += new NumeratorEditorControl.DirtyChanged( _NumeratorEditorControl_OnDirtyChanged );
		}



		void _NumeratorEditorControl_OnDirtyChanged()
		{
			// Relays the control's dirty change as this form's own change.
			this.RaiseDirtyChanged(EventArgs.Empty);
		}

        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute,
            IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
			
            // Makes the next Activate re-read data for the newly assigned object.
            this._Activated = false;
        }

        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute,
            IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
			
			// Same as for a new object: the next Activate reloads the control from this object.
			this._Activated = false;
			
        }
		#region Save

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			
			this._DepartmentSaveHelper = new DepartmentSaveHelper(this.ObjectHolder.Parent);
			// The helper now receives this holder's save events and updates the department after
			// it saves.
			this.ObjectHolder.AdviseOnObjectHolderEvents(this._DepartmentSaveHelper);
		}

		protected override bool SaveAllowed
		{
			get
			{
				// Before activation the control holds no data, so it cannot block the save.
				// Afterwards both the control's check and the base check must pass.
				if(!this.Activated) return true;
				bool result = false;
				if(this._NumeratorEditorControl.CanSave && base.SaveAllowed)
				result = true;
				
				return result;
			}
		}

		#region Routines
		
		protected override void SaveRoutine()
		{
			base.SaveRoutine();
			// Each flagged field is written in turn. If its attribute is missing from the schema,
			// the routine throws with the earlier fields already assigned on the holder.
			NumeratorControlDirtyFlags df = _NumeratorEditorControl.DirtyFlags;
			
			if( (df & NumeratorControlDirtyFlags.Active) != 0 )
			{
				IObjectPropertyHolder turnedOn = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag];
				if (turnedOn == null || turnedOn.Attribute == null)
					throw new ApplicationException("Schema:\"Turned on\" not found!");
				turnedOn.BoolValue = _NumeratorEditorControl.TurnedOn;
			}

			if( (df & NumeratorControlDirtyFlags.Name) != 0 )
			{
				IObjectPropertyHolder displayName = ObjectHolder[PropertyTags.DisplayName];
				if (displayName == null || displayName.Attribute == null)
					throw new ApplicationException("Schema:\"Display name\" not found!");          
				displayName.StringValue = _NumeratorEditorControl.NumeratorName;
			}

			if( (df & NumeratorControlDirtyFlags.Number) != 0 )
			{
				IObjectPropertyHolder number = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes.Number.Tag];
				if (number == null || number.Attribute == null)
					throw new ApplicationException("Schema:\"Number\" not found!");
				// Parses the control's text, for example "42" becomes 42. Text that is not a
				// number throws.
				System.ComponentModel.Int32Converter cnv = new System.ComponentModel.Int32Converter();
				number.IntValue = (int)cnv.ConvertFromString(_NumeratorEditorControl.Number);
			}

			if( (df & NumeratorControlDirtyFlags.NumberFormat) != 0 )
			{
				IObjectPropertyHolder numberFormat = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.Pattern.Tag];
				if (numberFormat == null || numberFormat.Attribute == null)
					throw new ApplicationException("Schema:\"Pattern\" not found!");
				numberFormat.StringValue = _NumeratorEditorControl.NumberFormat;
			}

			if( (df & NumeratorControlDirtyFlags.UseForAutomatickRegistration) != 0 )
			{
				IObjectPropertyHolder autorergistration = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes.Autoregistration.Tag];
				if (autorergistration == null || autorergistration.Attribute == null)
					throw new ApplicationException("Schema:\"Autoregistration\" not found!");
				autorergistration.BoolValue = _NumeratorEditorControl.UsedForAutomaticRegistration;
			}

			if( (df & NumeratorControlDirtyFlags.UseScript) != 0 )
			{
				// The script attribute is looked up by name, not by tag.
				IObjectPropertyHolder script = ObjectHolder["Script"];
				if (script == null || script.Attribute == null)
					throw new ApplicationException("Schema:\"Script\" not found!");
				// An empty or unspecified OID clears the stored script instead of saving the OID.
				if( !Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified( _NumeratorEditorControl.ScriptOID ) )
					script.OID = _NumeratorEditorControl.ScriptOID;
				else
					script.DeleteValue();
			}
			
			if( (df & NumeratorControlDirtyFlags.DocumentType) != 0 )
			{
				IObjectPropertyHolder documentType = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag];
				if (documentType == null || documentType.Attribute == null)
					throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException("Schema:\"Documents types\" not found!");
				documentType.OIDs = _NumeratorEditorControl.CategoriesOIDs;
			}

			if( (df & NumeratorControlDirtyFlags.UniqueName) != 0 )
			{
				IObjectPropertyHolder uniquName = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName];
				if (uniquName == null || uniquName.Attribute == null)
					throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException("Schema:\"Unique name\" not found!");
				uniquName.StringValue= _NumeratorEditorControl.NumeratorUniqueName;
			}

		}
		#endregion Routines

		#endregion Save

		/// <summary>
		/// Saves the parent, then removes itself, so each subscription runs once.
		/// </summary>
		void ObjectHolder_AfterSave(object sender, ObjectModel.Data.AfterSaveObjectHolderEventArgs e)
		{
			this.ObjectHolder.Parent.SaveChanges();
			this.ObjectHolder.AfterSave -= new ObjectModel.Data.AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
		}


		public override void Shutdown()
		{
			// The handler is removed only when a holder exists.
			if(this.ObjectHolder != null)
        		this.ObjectHolder.AfterSave -= new ObjectModel.Data.AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
			base.Shutdown();
		}
		
		public override void SaveCompleted()
		{
			base.SaveCompleted();
			// Lets the control reset its own saved state after the form's save.
			_NumeratorEditorControl.SaveCompleted();
		}
		
		#endregion Overrides

		#region Public Interface
		
		public override bool Dirty
		{
			get
			{
				bool numEditorDirty = false;

				if( _Activated )
					numEditorDirty = _NumeratorEditorControl.Dirty;

				// The control's dirty state counts only after activation; before that, only the
				// base state counts.
				return base.Dirty | numEditorDirty;
			}
		}

		#endregion Public Interface

		#region Initialization

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
            this._NumeratorEditorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator.NumeratorEditorControl();
            this.SuspendLayout();
            // 
            // _NumeratorEditorControl
            // 
            this._NumeratorEditorControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._NumeratorEditorControl.CategoriesOIDs = new DS.OID[0];
            this._NumeratorEditorControl.Location = new System.Drawing.Point(3, 3);
            this._NumeratorEditorControl.Name = "_NumeratorEditorControl";
            this._NumeratorEditorControl.Number = "";
            this._NumeratorEditorControl.NumberFormat = "";
            this._NumeratorEditorControl.NumeratorName = "";
            this._NumeratorEditorControl.Size = new System.Drawing.Size(417, 405);
            this._NumeratorEditorControl.TabIndex = 0;
            this._NumeratorEditorControl.TurnedOn = false;
            this._NumeratorEditorControl.UsedForAutomaticRegistration = false;
            // 
            // NumeratorEditorInplaceForm
            // 
            this.Controls.Add(this._NumeratorEditorControl);
            this.Name = "NumeratorEditorInplaceForm";
            this.Size = new System.Drawing.Size(432, 411);
            this.ResumeLayout(false);

		}
		
		#endregion Initialization

		/// <summary>
		/// Observer on the numerator holder that keeps the department's used-numerators list in
		/// step with saved numerators.
		/// </summary>
		private class DepartmentSaveHelper : IObjectHolderEventsNotifier
		{
		
			private IObjectHolder _Department;
			
			#region Constructor
			
			public DepartmentSaveHelper(IObjectHolder department)
			{
				this._Department = department;
			}
			
			#endregion
		
			#region IObjectHolderEventsNotifier
			
			public void ObjectDisposed(IObjectHolder sender)
			{
				// Unadvises when the holder is disposed, so that holder no longer calls this
				// helper.
				sender.UnadviseFromObjectHolderEvents(this);
			}
			
			public virtual void BeforeSaveChanges(IObjectHolder sender, bool savingToServer)
			{ }
			
			/// <summary>
			/// Returns without action if there is no department, no sender or the save failed.
			/// Otherwise it appends the saved holder to the used-numerators attribute and saves the
			/// department; if the attribute is missing, it does nothing.
			/// </summary>
			public virtual void AfterSaveChanges(IObjectHolder sender, bool savingToServer, bool succeeded)
			{
				if(this._Department == null)
					return;
				
				if(sender == null)
					return;
				
				if(!succeeded)
					return;
				
                IObjectPropertyHolder receiversProp = this._Department[ATTRIBUTE_NAME_USED_NUMERATORS];
                if(receiversProp != null && receiversProp.Attribute != null)
                {
                	this._Department.AddObjects(receiversProp.Attribute, new IObjectHolder[]{sender});
                    this._Department.SaveChanges();
                }
			}
			
			/// <summary>
			/// Progress and Status notifications are accepted and ignored.
			/// </summary>
			public double Progress
			{
				set{}
			}
			
			public string Status
			{
				set{}
			}

			#endregion
		}
		
		#endregion Methods
	}
}
