/*
 * Supplies the in-place form for received signed or encrypted mail, and registers it through
 * InboundMessageEncryptedFormInfo as a replacement for the standard inbound message form. Each
 * time the form is activated, unless the object is new, it may show an error banner. If the object
 * holds an opening error, the banner shows that text. If it holds neither an opening error nor a
 * decryption result, the banner shows a generic status error. The banner helper is created on
 * first use and hidden again on shutdown.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Messaging;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;



using Dravodor.JalmeZo.Messaging.Plugin;

using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.AdditionalInformationControl;

using FUISControlsAdditionalInformation = Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class InboundMessageEncryptedForm : InboundMessageForm
    {
        #region Constructors

        public InboundMessageEncryptedForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The full type name is the identifier that the info class reports for this form.
        /// </summary>
        public static string UniqueName
        {
            get{ return typeof(InboundMessageEncryptedForm).FullName; }
        }

        #endregion

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Checked after the base activation on every activation, not only the first.
            _ShowHintMessage();
        }

        private void _ShowHintMessage()
        {
            // Case table: new object gives no banner; opening error stored gives its text; no
            // opening error but a decryption result gives no banner; neither gives the generic
            // status error.
            if(IsNew) return;
            if( !ObjectHolder[AdditionalCryptoInformationsTag.OpeningError].Exists)
            {
                if(!ObjectHolder[AdditionalPropertyTags.DecriptionResult.Tag].Exists)
                    AdditionalCryptoInformationHelper.Show(Resource.ErrorInCheckingStatus,
                                                           FUIS.Controls.AdditionalInformation.
                                                               AdditionalInformationImageType.Error);
                    
                return;
            }
            AdditionalCryptoInformationHelper.Show(ObjectHolder[AdditionalCryptoInformationsTag.OpeningError].StringValue, 
                                                   FUIS.Controls.AdditionalInformation.AdditionalInformationImageType.Error);
        }

        private Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.AdditionalInformationControl.
            AdditionalCryptoInformationHelper _AdditionalCryptoInformationHelper;

        /// <summary>
        /// Builds the helper only on first access and removes the context menu from its error
        /// control at that point, so the error banner never offers a menu.
        /// </summary>
        private AdditionalCryptoInformationHelper AdditionalCryptoInformationHelper
        {
            get
            {
                if(_AdditionalCryptoInformationHelper==null)
                {
                    _AdditionalCryptoInformationHelper=new AdditionalCryptoInformationHelper(this);
                    _AdditionalCryptoInformationHelper.GetAdditionalCryptoInformationControl(
                        FUISControlsAdditionalInformation.AdditionalInformationImageType.Error).
                        ContextMenuStrip = null;
                }
                return _AdditionalCryptoInformationHelper;
            }
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Uses the field, not the property, so a helper that was never created is not built
            // just to be hidden.
            if(_AdditionalCryptoInformationHelper!=null)
            {
                _AdditionalCryptoInformationHelper.Hide();                //hide message
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }


    /// <summary>
    /// Declares InboundMessageEncryptedForm as an override of the form named by
    /// InboundMessageForm.UniqueName for the signed and encrypted inbound categories, shown in
    /// place at normal priority.
    /// </summary>
    public class InboundMessageEncryptedFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Member

        public string[] OverridenFromsUniqueNames
        {
            get { return new string[] { InboundMessageForm.UniqueName }; }
        }

        #endregion

        #region IFormInfo Member

        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new InboundMessageEncryptedForm();
        }

        public IFormInfo Clone()
        {
            // Returns null, not a copy.
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return Dravodor.JalmeZo.Messaging.Plugin.Resource.ImageMail; }
        }

        public string UniqueName
        {
            get { return InboundMessageEncryptedForm.UniqueName; }
        }

        public string Name
        {
            get
            {
                return Dravodor.JalmeZo.Messaging.Plugin.Resource.InboundFormText;
            }
        }

        public string Description
        {
            get { return Dravodor.JalmeZo.Messaging.Plugin.Resource.InboundFormDesc; }
        }

        public string[] CategoryNames
        {
            get
            {
                // Both categories are listed, so this one form serves inbound messages in either
                // the signed or the encrypted category.
                return new string[] {
                    InboundMessageDigitallySigned.Category.Name,
                    InboundMessageEncrypted.Category.Name 
                };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Builds a new array on each read holding the standard inbound form actions, so
                // callers never receive the shared list itself.
                List<IActionInfo> rst = new List<IActionInfo>();               
                rst.AddRange(InboundMessageFormActions.ActionInfos);
                return rst.ToArray();
            }
        }

        #endregion        
    }
}
