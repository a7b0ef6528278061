/*
 * Type settings for fields with nothing to edit: no control, never dirty, always saveable, and
 * Initialize and FillObjectHolder change nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
	public class ReadOnlySettings : ITypeSettings
	{
		#region Public Methods

		public ReadOnlySettings()
		{
		}

		public bool Dirty
		{
			get { return false; }
		}

		public event EventHandler ValueChanged
		{
			// Handlers are discarded, so ValueChanged never fires.
			add{}
			remove{}
		}

		public Size ContolSize
		{
			// A minimal size, as no control is shown.
			get { return new Size(1,1); }
		}

		public void Initialize(IObjectHolder objectHolder)
		{
		}

		public void FillObjectHolder(IObjectHolder objectHolder)
		{
		}

		public int Format { get; set; }

		public Control Control
		{
			get { return null; }
		}

		public short TagType
		{
			get
			{
				// Three formats map to fixed tag types; any other format yields -1.
				if (Format == 1113)
					return 258;
				if (Format == 1200)
					return 4126;
				if (Format == 1050)
					return 20;
				else
					return -1;
			}
		}

		public bool CanSave
		{
			get { return true; }
		}

		public FieldType Type { get; set; }

		#endregion
	}
}
