/*
 * Describes a hidden, in-place form to the host and registers the commands it exposes. Its
 * properties give the form's identity, context and category. CreateInstance builds a new
 * ConvertToPDFPhantomForm on each call. ActionInfos lists the form's commands, taking every action
 * identifier from constants on ConvertToPDFPhantomForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
	public class ConvertToPDFPhantomFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		/// <summary>
		/// Full type name of the form class, returned by both UniqueName and Name, so renaming or
		/// moving that class changes the identifier this info reports.
		/// </summary>
		public static readonly string UniqueNameConvertToPDF = typeof(ConvertToPDFPhantomForm).FullName;
		/// <summary>
		/// The flags are combined with bitwise OR, so the form is marked as both hidden and
		/// in-place at once.
		/// </summary>
		public FormContext Context { get { return FormContext.Hidden | FormContext.Inplace; } }
		public FormPriority Priority { get { return FormPriority.Normal; } }
		/// <summary>
		/// No instance is cached here, so each call yields a separate form object.
		/// </summary>
		public IForm CreateInstance()
		{
			return new ConvertToPDFPhantomForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon { get { return null; } }

		public string UniqueName
		{
			get { return UniqueNameConvertToPDF; }
		}

		/// <summary>
		/// Same value as UniqueName, so the name shown is the full type name rather than a
		/// localized resource string.
		/// </summary>
		public string Name
		{
			get { return UniqueNameConvertToPDF; }
		}

		public string Description
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// A new one-element array is built on every read, so a caller that changes it does not
		/// affect later reads.
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				return new string[] { "JalmeZo.System.Messaging.Object with attached file" };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		public IActionInfo[] ActionInfos
		{
			get
			{
				// Rebuilt on every read: the shared base-property actions come first, then the
				// four actions below in this order, and the result is returned as a new array.
				List<IActionInfo> actionInfos = new List<IActionInfo>();

				actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

				// The label and tooltip arguments use the same resource string, and the action is
				// placed under the File menu item with no keyboard shortcut.
				ActionInfo actionConvertToPDF = new ActionInfo(ConvertToPDFPhantomForm.ActionConvertToPDFName,
				                                               Resources.ConvertToPDFExtensionName,
				                                               Resources.ConvertToPDFExtensionName,
				                                               Resources.image_Convert_to_pdf,
				                                               8,
				                                               System.Windows.Forms.ToolStripItemDisplayStyle.
					                                               ImageAndText, true,
				                                               StandardMenuNames.MenuItemFile, null, true,
				                                               System.Windows.Forms.Shortcut.None, -1);
				actionInfos.Add(actionConvertToPDF);

				ActionInfo actionFillTemplate = new ActionInfo(ConvertToPDFPhantomForm.ActionFillTemplateName,
															   Resources.FillTemplateExtensionName,
															   Resources.FillTemplateExtensionName,
															   Resources.image_FillTemplate,
															   9,
															   System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true,
															   StandardMenuNames.MenuItemFile, null, true,
															   System.Windows.Forms.Shortcut.None, -1);
				actionInfos.Add(actionFillTemplate);

				// Unlike the other three actions, this one shows only its image in tool strips,
				// and its last argument is 5 instead of -1.
				ActionInfo actionInsertAttachmentFromTemplate = new ActionInfo(ConvertToPDFPhantomForm.ActionInsertAttachmentFromTemplate,
				                                               Resources.ActionInsertAttachmentFromTemplateText,
				                                               Resources.ActionInsertAttachmentFromTemplateText,
				                                               Resources.Image_Document_Template_Attachment_16,
				                                               7,
				                                               System.Windows.Forms.ToolStripItemDisplayStyle.Image, true,
				                                               StandardMenuNames.MenuItemFile, null, true,
				                                               System.Windows.Forms.Shortcut.None, 5);
				actionInfos.Add(actionInsertAttachmentFromTemplate);

				ActionInfo actionCompareWord = new ActionInfo(ConvertToPDFPhantomForm.ActionCompareWord,
					   Resources.CompareText,
					   Resources.CompareText,
					   Resources.Image_Compare_Word,
					   10,
					   System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true,
					   StandardMenuNames.MenuItemFile, null, true,
					   System.Windows.Forms.Shortcut.None, -1);
				actionInfos.Add(actionCompareWord);

				return actionInfos.ToArray();
			}
		}
	}
}
