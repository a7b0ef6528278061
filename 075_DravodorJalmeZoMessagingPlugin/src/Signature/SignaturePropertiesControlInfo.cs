/*
 * Describes the signature properties page to the forms framework. It marks the page as an inplace
 * form of low priority for the signature category and creates a new SignaturePropertiesControl on
 * each request. Its icon, name and description come from resources, and it offers the same actions
 * as the base properties page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.Plugin.Signature
{
    public class SignaturePropertiesControlInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region Implementation of IFormInfo

        /// <returns>
        /// <see cref="FormContext"/>
        /// </returns>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <returns>
        /// <see cref="FormPriority"/>
        /// </returns>
        public FormPriority Priority
        {
            get { return FormPriority.Low; }
        }

        public IForm CreateInstance()
        {
            return new SignaturePropertiesControl();
        }

        #endregion

        #region Implementation of IExtensionInfo

        /// <summary>
        /// Cloning is not supported; every call throws NotSupportedException.
        /// </summary>
        public IFormInfo Clone()
        {
            throw new NotSupportedException();
        }

        /// <returns>
        /// The image of this extension.
        /// </returns>
        public Image Icon
        {
            get { return Resources.ImageSignature; }
        }

        /// <returns>
        /// Unique name of this extension.
        /// </returns>
        public string UniqueName
        {
            // Reuses the control's own UniqueName, so the descriptor and the control share one
            // key.
            get { return SignaturePropertiesControl.UniqueName; }
        }

        public string Name
        {
            get { return Resources.SignaturePropertiesControlName; }
        }

        /// <returns>
        /// Description of this extension supplier.
        /// </returns>
        public string Description
        {
            get { return Resources.SignaturePropertiesControlDescription; }
        }

        #endregion

        #region Implementation of IExtensionContextInfo

        /// <returns>
        /// Certain array of attribute name.
        /// </returns>
        public string[] CategoryNames
        {
            // A new one-element array is built on each access.
            get { return new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Category.Name }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for any category name.
            return null;
        }

        #endregion

        #region Implementation of ICommandsInfo

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The base actions are gathered into a new list and returned as a new array, so a
                // caller changing the array does not change
                // BasePropertiesControlActions.ActionInfos. No actions of this class are added.
                List<IActionInfo> infos = new List<IActionInfo>();

                infos.AddRange(BasePropertiesControlActions.ActionInfos);

                return infos.ToArray();
            }
        }

        #endregion
    }
}
