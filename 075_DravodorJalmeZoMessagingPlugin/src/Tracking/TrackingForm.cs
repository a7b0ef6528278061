/*
 * Properties page that shows delivery and read tracking for a message's recipients. On activation
 * it opens the children container behind the message's recipients property and hands it to an
 * embedded TrackingControl. On shutdown it unbinds the control before releasing that container.
 * The form owns the container; the control only displays it.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;

namespace Dravodor.JalmeZo.Messaging.Plugin.Tracking
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class TrackingForm : BasePropertiesControl
    {
        /// <summary>Called when this <see cref="Form"/> becomes an active view.</summary>
        protected override void ActivateRoutine()
        {
            IObjectPropertyHolder recipientTable = ObjectHolder[Message.PR_MESSAGE_RECIPIENTS];
            // Skipped when the recipients property is absent or has no attribute. The control then
            // stays empty and _Container keeps its previous value.
            if (recipientTable != null && recipientTable.Attribute != null)
            {
                _Container = recipientTable.OpenChildrenObjectsContainer();
                _TrackingControl.LoadRecipientTable(_Container);               
            }
            base.ActivateRoutine();
        }

        /// <summary>
        /// The type's full name, shared with TrackingFormInfo.UniqueName and FormUniqueName so the
        /// registration and the form report the same identifier.
        /// </summary>
        public static string UniqueName { get { return typeof(TrackingForm).FullName; } }
        
        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        public override Icon FormIcon
        {
            get { return Resources.IconTrackingForm; }
            set { base.FormIcon = value; }
        }

        public override void Shutdown()
        {
            // The control is shut down first so it drops its reference to the container. The
            // finally block then hands the container to TryDisposeAndClear even if either shutdown
            // step throws.
            try
            {
                _TrackingControl.Shutdown();
                base.Shutdown();
            }
            finally
            {
                Disposable.TryDisposeAndClear(ref _Container);
            }
        }

        public TrackingForm()
        {
            InitializeComponent();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #region Component Designer generated code

        /// <summary>
        /// Opened in ActivateRoutine and owned by this form; released in Shutdown.
        /// </summary>
        private IObjectContainer _Container;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private TrackingControl _TrackingControl;

        /// <summary> 
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._TrackingControl = new Dravodor.JalmeZo.Messaging.Plugin.Tracking.TrackingControl();
            this.SuspendLayout();
            // 
            // _TrackingControl
            // 
            this._TrackingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TrackingControl.Location = new System.Drawing.Point(0, 0);
            this._TrackingControl.Name = "_TrackingControl";
            this._TrackingControl.Size = new System.Drawing.Size(150, 150);
            this._TrackingControl.TabIndex = 0;
            // 
            // TrackingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TrackingControl);
            this.Name = "TrackingForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
