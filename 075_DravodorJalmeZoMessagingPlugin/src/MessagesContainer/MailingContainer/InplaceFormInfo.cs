/*
 * Describes the inplace mailing form to the plugin host. It sets the inplace container context and
 * normal priority, and it creates a new InplaceForm on each CreateInstance call. Its unique name,
 * display strings and icon come from InplaceForm and Resource. It offers one category with one
 * attribute name and exposes the actions built by InplaceFormActions.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer
{
    public class InplaceFormInfo : IFormInfo
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new InplaceForm();
        }

        public IFormInfo Clone()
        {
            // Cloning is not supported, and any call throws NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion

        #region ISmallExtensionInfo Members

        public System.Drawing.Image Icon
        {
            get { return Resource.ImageMail; }
        }

        #endregion

        #region IExtensionInfo Members

        public string UniqueName
        {
            get { return InplaceForm.UniqueName; }
        }

        public string Name
        {
            get { return Resource.FormName; }
        }

        public string Description
        {
            get { return Resource.FormDescription; }
        }

        #endregion

        #region IExtensionContextInfo Members

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.System.Messaging.Object with Mailing" }; }
        }

        /// <summary>
        /// The argument is ignored, so the same single attribute name is returned for every
        /// category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "Mailing" };
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get 
            {
                // The actions are copied into another new list, so the result is a separate array
                // from the one InplaceFormActions returns.
                var res = new System.Collections.Generic.List<IActionInfo>();
                res.AddRange(InplaceFormActions.ActionInfos);
                return res.ToArray();
            }
        }
        
        #endregion
    }
}
