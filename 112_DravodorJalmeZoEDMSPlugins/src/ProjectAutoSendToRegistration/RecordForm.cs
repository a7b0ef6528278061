/*
 * Inplace document card form that keeps the card's display name in step with the department chosen
 * for project registration. Activation caches the current display name and subscribes to field
 * changes. When the department field changes to a non-empty value, the handler reads that
 * department's display name from the session and reports a DisplayName change from the cached name
 * to it. SaveCompleted refreshes the cache, and Shutdown unsubscribes and clears it, so the
 * handler only runs between activation and shutdown.
 */
using System;
using System.ComponentModel;

using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.ProjectAutoSendToRegistration
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public class RecordForm : DocumentCardInplaceForm
    {
        /// <summary>
        /// Full type name of the form; it is returned as FormUniqueName and is also read by
        /// RecordFormInfo as its UniqueName, so the two always agree.
        /// </summary>
        public static readonly string UniqName = typeof(RecordForm).ToString();

        private string _CurrentName;

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Reset first so a card without a stored display name reports an empty string as the
            // old name, not a value left from an earlier activation.
            _CurrentName = string.Empty;

            IObjectPropertyHolder displayName = this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
            if (displayName != null && displayName.Exists)
                _CurrentName = displayName.StringValue;

            _AdviceEvents();
        }

        public override void Shutdown()
        {
            _UnadviceEvents();

            _CurrentName = null;

            base.Shutdown();
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // Refreshed after saving so the next department change reports the just-saved name as
            // the old value.
            IObjectPropertyHolder displayName = this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
            if (displayName != null && displayName.Exists)
                _CurrentName = displayName.StringValue;
        }

        protected virtual void _AdviceEvents()
        {
            this.AfterFieldChanged += new FieldChangeEventHandler(DocumentForm_AfterFieldChanged);
        }

        protected virtual void _UnadviceEvents()
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method, so this undoes the subscription made at activation.
            this.AfterFieldChanged -= new FieldChangeEventHandler(DocumentForm_AfterFieldChanged);
        }

        protected virtual void DocumentForm_AfterFieldChanged(object sender, FieldChangeEventArgs e)
        {
            if (e.DocumentCardField != null &&
                e.DocumentCardField.Attribute != null &&
                e.DocumentCardField.Attribute.Tag.IsEquals(ExternalModules.EDMS.Schema.ProjectAutoSendToRegistration.Record.Attributes.DepartmentForProjectRegistration.Tag))
            {
                IDocumentCardGridField departmentField = this.Fields[ExternalModules.EDMS.Schema.ProjectAutoSendToRegistration.Record.Attributes.DepartmentForProjectRegistration.Tag];
                // An emptied department field leaves the display name untouched.
                if (departmentField != null && !departmentField.Empty)
                {
                    var departmentOID = (OID)departmentField.Value;
                    string name = this.Session.GetObjectDisplayName(departmentOID);

                    // The cache is not updated here, so two department changes before a save both
                    // report the last loaded or saved name as the old value: loaded A, then
                    // picking X and then Y gives A to X, then A to Y.
                    this.ProcessValueChanged(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, _CurrentName, name);
                }
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
