/*
 * This wizard form converts fields of different types. It is built around a selection context and
 * runs a fixed order of pages: choose a document type, choose its fields, show progress, then
 * finish. Pages reach the data through Context and Session. Both are read on the form's thread,
 * marshalled through SynchronizeInvoker when called from elsewhere.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.DatabaseValidator.Plugin.WizardConvertingDifferentTypesOfFields.Pages;

using Dravodor.FUIS.Wizard;

using Context = Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;

#pragma warning disable 1591
#pragma warning disable 1570

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.WizardConvertingDifferentTypesOfFields
{
	/// <summary>
	/// Мастер преобразования полей разных типов.
	/// </summary>
	public class WizardConvertingDifferentTypesOfFields : Dravodor.FUIS.Wizard.Master
	{
		public WizardConvertingDifferentTypesOfFields(Context context)
		{
			FontApplier.ApplyFont(this);
			_Context = context;
			InitializeComponent();			
            
			// The page order is fixed here, once, when the wizard is constructed.
			SetSequence(
				new SelectDocumentType(),
				new SelectDocumentTypeFields(),
				new ProgressPage(),
				new FinishPage());
		}
		
		private Context _Context;

		public Context Context
		{
			get
			{
				// Reading the property again on the form's thread takes the direct return, which
				// ends the marshalled call.
				if(InvokeRequired)
					return SynchronizeInvoker.Invoke<Context>(this, delegate{return this.Context;});

				return _Context;
			}			
		}

		public IJalmeZoSession Session 
		{
            get
            {
                if (InvokeRequired)
                    return SynchronizeInvoker.Invoke<IJalmeZoSession>(this, delegate { return this.Session; });

                // The session is taken from the first context item. That item's Object must
                // implement ISessionHolder, or the cast throws.
                return ((ISessionHolder)Context[0].Object).Session;
            }
		}

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardConvertingDifferentTypesOfFields));
            this.WizardTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // WizardTop
            // 
            resources.ApplyResources(this.WizardTop, "WizardTop");
            // 
            // LogoPictureBox
            // 
            resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
            // 
            // BottomPanel
            // 
            resources.ApplyResources(this.BottomPanel, "BottomPanel");
            // 
            // WizardConvertingDifferentTypesOfFields
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WizardConvertingDifferentTypesOfFields";
            this.WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            ((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
            this.ResumeLayout(false);

        }
	}
}
