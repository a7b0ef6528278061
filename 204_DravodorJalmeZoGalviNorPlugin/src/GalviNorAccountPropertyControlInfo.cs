/*
 * Registers an in-place form with above-normal priority for the "Account with GalviNor address"
 * category. It replaces the standard e-mail addresses form of objects with addresses. Each
 * CreateInstance call builds a new GalviNorAccountPropertyControl. The type also supplies an
 * online help URL value, a resource-based name and description, and the base property control
 * actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Dravodor.JalmeZo.GalviNor.Plugin
{
	public class GalviNorAccountPropertyControlInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOverride, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
	{
		/// <summary>
		/// The bitmap is created once, when the type is initialized, and every instance returns it
		/// as Icon.
		/// </summary>
		internal static Image Image = Dravodor.JalmeZo.GalviNor.Plugin.Resource.galvinor.ToBitmap();

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
		{
			get
			{
				return JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace;
			}
		}

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
		{
			get
			{
				return JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.AboveNormal;
			}
		}

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
		{
			return new Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAccountPropertyControl();
		}
		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
		{
			// Cloning is unsupported, so callers must use CreateInstance to get new forms.
			throw new NotSupportedException();
		}
		public Image Icon
		{
			get
			{
				return Image;
			}
		}
		public string UniqueName
		{
			get
			{
				return "{03FE1BD1-0369-47f3-AF5C-9FAC749AE69C}";
			}
		}

		public string Name
		{
			get
			{
				return Resource.Name;
			}
		}
		public string Description
		{
			get
			{
				return Resource.Description;
			}
		}
		public string[] CategoryNames
		{
			get
			{
				return new string[] { "JalmeZo.Messaging.Transports.GalviNor.Account with GalviNor address" };
			}
		}
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns null for every category name passed in.
			return null;
		}

		public string[] OverridenFromsUniqueNames
		{
			// The overridden form is named by its full path in the in-place form hierarchy.
			get { return new string[] { @"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.System.Messaging.Object with addresses\E-mail addresses" }; }
		}
		public string URL
		{
            get { return "000000040C2303585EB6497D9B223ABC9F1854F7"; }
		}

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
		{
            get
            {
                // A new array is built on each get, so callers can change the result without
                // affecting the shared action list.
                var toRet = new List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                toRet.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                return toRet.ToArray();
			}
		}

	}
}
