/*
 * Loads the user's mail signatures for the sign-message button and exposes them to the form and
 * the view. _LoadSignature fills a map from display name to id using SignatureHelper and builds
 * the default signature HTML. _Signatures then copies the map and the first id into the form
 * model; it runs after both load and save. Signatures turns the same map into the text of a
 * JavaScript array of menu items.
 */
using DS;
using Dravodor.JalmeZo.Messaging.Plugin.Signature;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.MailControls.Views;
using JalmeZo.Web.Modules.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace JalmeZo.Web.MailControls.Models.Buttons
{
    public class SignMessagePartialContainerObjectController : BasePartialViewObjectController
    {
        #region Properties

        public string DefaultSignatureContent { get; set; }
        /// <summary>
        /// Empty until a load has found a signature; the map is created only when an entry is
        /// added, so a non-null map always has an element at index 0.
        /// </summary>
        public string FirstSignatureOID
        {
            get
            {
                if (_NameToOID == null)
                {
                    return string.Empty;
                }

                return Sets.GetValueArray<string, string>(_NameToOID)[0];
            }
        }

        /// <summary>
        /// Example with one entry Work→id1: [{caption :'Work', click :
        /// function(){appendSignature("id1"); } },{caption : '-'}, {caption : '&lt;Signatures
        /// text&gt;', click : ... }]. With no map, only the last item appears and there is no
        /// separator.
        /// </summary>
        public string Signatures
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("[");

                if (_NameToOID != null)
                {
                    foreach (var kvp in _NameToOID)
                    {
                        string action = string.Format("appendSignature(\"{0}\")", kvp.Value);
                        sb.Append("{caption :'" + HttpUtility.JavaScriptStringEncode(kvp.Key) + "', click : function(){" + action + "; } }");
                        sb.Append(",");
                    }
                }

                if (_NameToOID != null)
                {
                    sb.Append("{caption : '-'}, ");
                }

                sb.Append("{caption : '" + Resource.Signatures + "', click : function(){ openSignatureContainer(); } }");
                sb.Append("]");

                return sb.ToString();
            }
        }

        #endregion Properties

        #region Constructor

        public SignMessagePartialContainerObjectController(JalmeZo.Web.Modules.Forms.IFormInfo formInfo, ApplicationController ApplicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }
        #endregion Constructor

        #region BasePartialViewObjectController Members

        public override void BeforeLoad()
        {
            base.BeforeLoad();

            _Signatures();
        }

        public override void BeforeSave()
        {
            base.BeforeSave();
        }

        public override void AfterSave()
        {
            base.AfterSave();

            // Reloads after saving so the form model carries the signature list again.
            _Signatures();
        }

        #endregion BasePartialViewObjectController Members

        #region _Loading
        private void _Signatures()
        {
            _LoadSignature();

            _PartialFormModel.SetPartialPropertyValue(SignMessageActionFormInfo.FormUniqueName, "Signatures", _NameToOID);
            _PartialFormModel.SetPartialPropertyValue(SignMessageActionFormInfo.FormUniqueName, "FirstSignatureOID", FirstSignatureOID);
        }

        /// <summary>
        /// If SignatureHelper returns null, nothing changes and DefaultSignatureContent keeps its
        /// previous value.
        /// </summary>
        private void _LoadSignature()
        {
            var message = _PartialFormModel.ObjectHolder;
            JalmeZo.Web.Models.PartialFormModel partialFormModel = _PartialFormModel;

            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectFolder;

            var result = SignatureHelper.GetSignatures(message.Session, out objectFolder);

            if (result == null)
            {
                return;
            }

            // The map is a field and is not cleared, so a second load adds to the first; entries
            // with the same display name overwrite each other, so the last one wins.
            foreach (var folderPair in result)
            {
                if (_NameToOID == null)
                {
                    _NameToOID = new Dictionary<string, string>();
                }

                _NameToOID[folderPair.Value.DisplayName] = folderPair.Value.Id.ToStringRepresentation();
            }

            // Names are kept even without a folder; only the default content is skipped.
            if (objectFolder == null)
            {
                return;
            }

            WebMailHelper webMailHelper = new WebMailHelper(objectFolder);

            // The wrapper id ends with the current object's id string, so each message's signature
            // block gets its own element id.
            this.DefaultSignatureContent = "<div id=\"signatureDivId" + partialFormModel.ObjectHolder.Id.ToStringRepresentation() + "\">" + webMailHelper.Content + "</div>";
        }

        #endregion _Loading

        Dictionary<string, string> _NameToOID;
    }
}
