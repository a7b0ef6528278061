/*
 * A properties panel that shows and edits a certificate's ID attribute in a masked text box. On
 * activation it copies the ID from ObjectHolder into the box, or clears the box when the attribute
 * does not exist. After that, every text change is written back to the ID attribute and also to
 * the object's display name. The TextChanged handler is detached while the box is filled and
 * attached afterwards, so loading a value is not treated as an edit. Shutdown detaches it again
 * before the base shutdown runs.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Encryption;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Encryption
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class CertificateForm : BasePropertiesControl
    {
        #region Static Fields

        /// <summary>
        /// The full type name, which FormUniqueName returns as this form's identifier.
        /// </summary>
        public static readonly string UniqName = typeof(CertificateForm).FullName;

        #endregion

        #region Construction

        public CertificateForm()
            : base()
        {
            InitializeComponent();
            // Apply font
            FontApplier.ApplyFont(this);
        }
        #endregion

        #region Protected Properties

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        protected override string MessageBoxCaption
        {
            get { return Resource.FormName; }
        }

        #endregion

        #region Protected Methods

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Setting _IDTextBox.Text below raises TextChanged, so the handler must be off here or
            // the loaded value would be pushed back into ObjectHolder as if the user had typed it.
            _UnadviseEvents();

            // ID
            if (ObjectHolder[Certificate.Attributes.ID.Tag].Exists == true)
            {
                _IDTextBox.Text = ObjectHolder[Certificate.Attributes.ID.Tag].StringValue;
            }
            else
            {
                _IDTextBox.Text = string.Empty;
            }
            // Подписываемся на события
            _AdviseEvents();
        }

        #endregion

        #region Private Methods

        private void _AdviseEvents()
        {
            // Activation detaches the handler before attaching it again, so repeated activation
            // without a Shutdown does not add duplicate handlers.
            _IDTextBox.TextChanged += new EventHandler(_IDTextBox_TextChanged);
        }

        private void _UnadviseEvents()
        {
            // Removing a delegate that was never added does nothing, so this is harmless on the
            // first activation.
            _IDTextBox.TextChanged -= new EventHandler(_IDTextBox_TextChanged);
        }

        /// <summary>
        /// Writes the same text to two tags, so the object's display name always follows the
        /// certificate ID as it is typed.
        /// </summary>
        void _IDTextBox_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_IDTextBox.Text, Certificate.Attributes.ID.Tag);
            // Update property display name
            ProcessStringValueChanged(_IDTextBox.Text, PropertyTags.DisplayName);
        }

        public override void Shutdown()
        {
            // Detaching first means text changes during or after teardown no longer reach
            // ObjectHolder.
            _UnadviseEvents();

            base.Shutdown();
        }

        #endregion
    }
}
