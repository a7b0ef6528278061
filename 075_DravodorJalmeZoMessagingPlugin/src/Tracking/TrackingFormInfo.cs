/*
 * Registers TrackingForm as an in-place, high-priority properties page for outbound messages,
 * bound to their PR_MESSAGE_RECIPIENTS attribute. Name, description and images come from the
 * Tracking resources, and the form's type name serves as the unique name.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.Plugin.Tracking
{
    public class TrackingFormInfo : IFormInfo, ICommandsInfo
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        public IForm CreateInstance()
        {
            return new TrackingForm();
        }

        /// <summary>
        /// Throws NotSupportedException, so this registration cannot be copied through Clone.
        /// </summary>
        public IFormInfo Clone()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IExtensionContextInfo Members

        public System.Drawing.Image Icon
        {
            get { return Resources.ImageTracking; }
        }

        public string UniqueName
        {
            get { return TrackingForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.TrackingFormName; }
        }

        public string Description
        {
            get { return Resources.TrackingFormDesc; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { OutboundMessage.CategoryName }; }
        }

        /// <summary>
        /// Returns the same single attribute name whatever categoryName is passed.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new String[]
			{
				"PR_MESSAGE_RECIPIENTS",
			};
        }

        #endregion

        #region ICommandsInfo Members
        /// <summary>
        /// Builds a new array on every read that holds only the base properties-control actions;
        /// TrackingForm.ActionPerform adds nothing beyond its base.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> items1 = new List<IActionInfo>();
                items1.AddRange(BasePropertiesControlActions.ActionInfos);
                return items1.ToArray();
            }
        }
        #endregion

    }
}
