/*
 * Describes an in-place form with above-normal priority for outbound messages. It names
 * DocumentFormOutgoing as its unique name, creates a fresh instance of it on each request, and
 * offers the same actions as BasePropertiesControlActions.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using System.Drawing;

namespace BrimeTro.Express.Plugin
{
	public class DocumentFormOutgoingInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		public static readonly string UniqueName = typeof(DocumentFormOutgoing).FullName;

		#region IFormInfo Members
		public FormContext Context { get { return FormContext.Inplace; } }
		public FormPriority Priority { get { return FormPriority.AboveNormal; } }

		public IForm CreateInstance()
		{
			return new DocumentFormOutgoing();
		}

		/// <summary>
		/// Returns null instead of a copy, so callers never get a clone of this descriptor.
		/// </summary>
		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon
		{
			get { return null; }
		}

		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}

		string IExtensionContextInfo.Name
		{
			get { return Resource.DocumentFormName; }
		}

		public string Description { get { return Resource.DocumentFormName; } }

		/// <summary>
		/// Builds a new one-element array on each call; the form applies only to the outbound
		/// message category.
		/// </summary>
		public string[] CategoryNames { get { return new string[]{Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName}; } }

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		public IActionInfo[] ActionInfos
		{
			get
			{
				// Copies the shared actions into a new array, so changes to the returned array do
				// not reach BasePropertiesControlActions.ActionInfos.
				List<IActionInfo> actions = new List<IActionInfo>();
				actions.AddRange(BasePropertiesControlActions.ActionInfos);
				return actions.ToArray();
			}
		}
		#endregion
	}
}
