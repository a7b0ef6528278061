/*
 * Builds an address from six cascading pick lists (C, ADMD, PRMD, ORG, OU and PN) and shows the
 * composed result in a read-only text box. Nothing is loaded until Initialize supplies a session;
 * then box 1 lists the global address book's folders. Choosing an entry in one of boxes 1 to 4
 * refills the box after it with that entry's folders and regenerates the address text. Assigning
 * Address goes the other way: it splits a matching address into the six parts. An optional extra
 * entry, AditionalBoxName, disables and clears every box after the first box that shows it, and
 * Shutdown detaches the handlers the constructor attached.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.VelveLin.Address.Converters;
using Dravodor.JalmeZo.VelveLin.Regexs;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using String = System.String;

namespace Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAddress
{
	internal partial class GalviNorAddressControlOld : UserControl, IGalviNorAddressControl
	{
		/// <summary>
		/// Null until Initialize runs; while it is null, _FillControl returns at once and no box
		/// gets contents.
		/// </summary>
		private IJalmeZoSession _JalmeZoSession;
		/// <summary>
		/// Last OID accepted from boxes 4, 3, 2 and 1; each handler passes its own field to the
		/// shared helper and stores what it returns.
		/// </summary>
		private DS.OID _LastValue4;
		private DS.OID _LastValue3;
		private DS.OID _LastValue2;
		private DS.OID _LastValue1;
		private string _AditionalBoxName;
		/// <summary>
		/// Address text saved when ReadOnly is switched on and written back when it is switched
		/// off.
		/// </summary>
		private string _LastAddress;
		/// <summary>
		/// Name from the previous AditionalBoxName assignment; boxes still showing it are renamed
		/// to the new name.
		/// </summary>
		public string _LastAditionalBoxName;
		/// <summary>
		/// True only while _DisableControl runs; the handlers of boxes 1 to 5 return early while it
		/// is set, so clearing a box starts no refill of the next box and no state update.
		/// </summary>
		private bool isDisableControl;

		public GalviNorAddressControlOld()
		{
			InitializeComponent();
			// Each handler attached here stays attached until Shutdown removes it.
			_AdviceOnControlEvents();
		}

		#region IGalviNorAddressControl Members

		public bool ReadOnly
		{
			get
			{
				// Read-only state is read from box 1 alone.
				return !_ObjectReferenceValueEditorControl1.Enabled;
			}
			set
			{
				// All boxes are re-enabled here. Writing back the saved address restores
				// the values that were cleared when the control was made read-only.
				if(value == false)
				{
					_ObjectReferenceValueEditorControl1.Enabled = true;
					// _EnabledAllControls covers boxes 2 to 6 only, so box 1 is enabled on the
					// line before.
					_EnabledAllControls(true);
					Address = _LastAddress;
				}
				else
				{
					// Saved before the boxes are disabled, because _DisableControl clears each box
					// and its value would be lost.
					_LastAddress = Address;
					_DisableControl(_ObjectReferenceValueEditorControl1);
					_DisableControl(_ObjectReferenceValueEditorControl2);
					_DisableControl(_ObjectReferenceValueEditorControl3);
					_DisableControl(_ObjectReferenceValueEditorControl4);
					_DisableControl(_ObjectReferenceValueEditorControl5);
					_DisableControl(_ObjectReferenceValueEditorControl6);
				}
			}
		}

		/// <summary>
		/// Stellt die Jalmezo-Session zur Verfügung, damit das Control auf den GAB zugreifen kann.
		/// </summary>
		/// <param name="jalmeZoSession"></param>
		public void Initialize(IJalmeZoSession jalmeZoSession)
		{
			_JalmeZoSession = jalmeZoSession;
			// Only box 1 is filled here; each later box gets contents once the box above it has a
			// selection.
			_FillControl(GlobalAddressBook.Objects.GlobalAddressBookOID, _ObjectReferenceValueEditorControl1, true);
		}

		/// <summary>
		/// Kann gesetzt werden, falls ein zusätzlicher Eintrag in der DropDownListe erscheinen soll.
		/// Dann sind die weiteren Controls nur dann aktiv, wenn in der ersten Combobox der entsprechende Eintrag gewählt wird.
		/// Wird das Text in der Combobox verändert, wird das Text gesetzt.
		/// </summary>
		public string AditionalBoxName
		{
			get
			{
				return _AditionalBoxName;
			}
			set
			{
				_AditionalBoxName = value;

				// With a null or empty name the extra entry is removed again, because null is
				// assigned to every box's AdditionalItems.
				ObjectDescriptor[] tags = null;

				if(!String.IsNullOrEmpty(_AditionalBoxName))
				{
					// The extra entry carries UnspecifiedObjectOID rather than a real object.
					tags = new[] { new ObjectDescriptor(Objects.UnspecifiedObjectOID, _AditionalBoxName) };
				}

				_ObjectReferenceValueEditorControl2.AdditionalItems = tags;
				_ObjectReferenceValueEditorControl3.AdditionalItems = tags;
				_ObjectReferenceValueEditorControl4.AdditionalItems = tags;
				_ObjectReferenceValueEditorControl5.AdditionalItems = tags;
				_ObjectReferenceValueEditorControl6.AdditionalItems = tags;

				// A box still showing the old name keeps its selection under the new name.
				// Example: the name changes from "A" to "B" and box 3 shows "A", so box 3 now
				// shows "B".
				if(_ObjectReferenceValueEditorControl2.FormattedValue == _LastAditionalBoxName)
				{
					_ObjectReferenceValueEditorControl2.FormattedValue = value;
				}
				if(_ObjectReferenceValueEditorControl3.FormattedValue == _LastAditionalBoxName)
				{
					_ObjectReferenceValueEditorControl3.FormattedValue = value;
				}
				if(_ObjectReferenceValueEditorControl4.FormattedValue == _LastAditionalBoxName)
				{
					_ObjectReferenceValueEditorControl4.FormattedValue = value;
				}
				if(_ObjectReferenceValueEditorControl5.FormattedValue == _LastAditionalBoxName)
				{
					_ObjectReferenceValueEditorControl5.FormattedValue = value;
				}
				if(_ObjectReferenceValueEditorControl6.FormattedValue == _LastAditionalBoxName)
				{
					_ObjectReferenceValueEditorControl6.FormattedValue = value;
				}

				// Runs before _LastAditionalBoxName is updated, and works with the new name.
				_UpdateControlState();

				_LastAditionalBoxName = value;
			}
		}

		public string Address
		{
			get
			{
				// Returns the text generated from the six boxes, which can differ from the string
				// last assigned.
				return _TextBox_Address.Text;
			}
			set
			{
				// An address that does not match the X.400 pattern is ignored without any message,
				// and all boxes keep their values.
				if(!RegexFactory.X400RegexFactory.Instance.IsMatch( value))
				{
					return;
				}
				GalviNorAddressBuilder builder = new GalviNorAddressBuilder(value);
				// Parts are assigned top-down: a value change in a box runs _FillControl on the
				// next box, which clears it, so a part assigned before its parent could be wiped.
				C = builder.C;
				ADMD = builder.ADMD;
				PRMD = builder.PRMD;
				ORG = builder.ORG;
				OU = builder.OU;
				PN = builder.PN;
			}
		}

		/// <summary>
		/// Each part property reads and writes the FormattedValue of one box, from C in box 1 to PN
		/// in box 6.
		/// </summary>
		public string C
		{
			get
			{
				return _ObjectReferenceValueEditorControl1.FormattedValue;
			}
			set
			{
				_ObjectReferenceValueEditorControl1.FormattedValue = value;
			}
		}

		public string ADMD
		{
			get
			{
				return _ObjectReferenceValueEditorControl2.FormattedValue;
			}
			set
			{
				_ObjectReferenceValueEditorControl2.FormattedValue = value;
			}
		}

		public string PRMD
		{
			get
			{
				return _ObjectReferenceValueEditorControl3.FormattedValue;
			}
			set
			{
				_ObjectReferenceValueEditorControl3.FormattedValue = value;
			}
		}

		public string ORG
		{
			get
			{
				return _ObjectReferenceValueEditorControl4.FormattedValue;
			}
			set
			{
				_ObjectReferenceValueEditorControl4.FormattedValue = value;
			}
		}

		public string OU
		{
			get
			{
				return _ObjectReferenceValueEditorControl5.FormattedValue;
			}
			set
			{
				_ObjectReferenceValueEditorControl5.FormattedValue = value;
			}
		}

		public string PN
		{
			get
			{
				return _ObjectReferenceValueEditorControl6.FormattedValue;
			}
			set
			{
				_ObjectReferenceValueEditorControl6.FormattedValue = value;
			}
		}

		public void Shutdown()
		{
			// Removes the six handlers attached in the constructor, after which box changes no
			// longer cascade or update the address text.
			_UnAdviceOnControlEvents();
		}

		#endregion

		private void _AdviceOnControlEvents()
		{
			_ObjectReferenceValueEditorControl1.OnValueChanged += objectReferenceValueEditorControl1_OnValueChanged;
			_ObjectReferenceValueEditorControl2.OnValueChanged += objectReferenceValueEditorControl2_OnValueChanged;
			_ObjectReferenceValueEditorControl3.OnValueChanged += objectReferenceValueEditorControl3_OnValueChanged;
			_ObjectReferenceValueEditorControl4.OnValueChanged += objectReferenceValueEditorControl4_OnValueChanged;
			_ObjectReferenceValueEditorControl5.OnValueChanged += objectReferenceValueEditorControl5_OnValueChanged;
			_ObjectReferenceValueEditorControl6.OnValueChanged += objectReferenceValueEditorControl6_OnValueChanged;
		}

		private void _UnAdviceOnControlEvents()
		{
			_ObjectReferenceValueEditorControl1.OnValueChanged -= objectReferenceValueEditorControl1_OnValueChanged;
			_ObjectReferenceValueEditorControl2.OnValueChanged -= objectReferenceValueEditorControl2_OnValueChanged;
			_ObjectReferenceValueEditorControl3.OnValueChanged -= objectReferenceValueEditorControl3_OnValueChanged;
			_ObjectReferenceValueEditorControl4.OnValueChanged -= objectReferenceValueEditorControl4_OnValueChanged;
			_ObjectReferenceValueEditorControl5.OnValueChanged -= objectReferenceValueEditorControl5_OnValueChanged;
			_ObjectReferenceValueEditorControl6.OnValueChanged -= objectReferenceValueEditorControl6_OnValueChanged;
		}

		private void _Button_Copy_Click(object sender, EventArgs e)
		{
			// Copies the whole address to the clipboard, then restores whatever part of the text
			// the user had selected.
			using(new SystemWaitCursor())
			{
				int selectionStart = _TextBox_Address.SelectionStart;
				int selectionLength = _TextBox_Address.SelectionLength;
				_TextBox_Address.SelectAll();
				_TextBox_Address.Copy();
				_TextBox_Address.Select(selectionStart, selectionLength);
			}
		}

		private void objectReferenceValueEditorControl6_OnValueChanged(object sender, EventArgs e)
		{
			// Box 6 has no box after it, so a change there only regenerates the address; this
			// handler does not check isDisableControl.
			_ReloadTextBoxAddress();
		}

		private void objectReferenceValueEditorControl5_OnValueChanged(object sender, EventArgs e)
		{
			// Unlike boxes 1 to 4, a change in box 5 fills no further box and only re-checks which
			// boxes are enabled.
			if(isDisableControl)
			{
				return;
			}
			_UpdateControlState();
		}

		/// <summary>
		/// Does nothing without an extra entry name. Otherwise it enables boxes 2 to 6, then finds
		/// the first of boxes 1 to 5 that shows the name and disables and clears every box after
		/// it. Example: box 3 shows the name, so boxes 4, 5 and 6 are disabled and cleared.
		/// </summary>
		private void _UpdateControlState()
		{
			if(String.IsNullOrEmpty(AditionalBoxName))
			{
				return;
			}

			// Everything is enabled first so that boxes disabled by an earlier selection come back
			// when the extra entry is no longer chosen.
			_ObjectReferenceValueEditorControl2.Enabled = true;
			_ObjectReferenceValueEditorControl3.Enabled = true;
			_ObjectReferenceValueEditorControl4.Enabled = true;
			_ObjectReferenceValueEditorControl5.Enabled = true;
			_ObjectReferenceValueEditorControl6.Enabled = true;

			if(_ObjectReferenceValueEditorControl1.FormattedValue == AditionalBoxName)
			{
				_DisableControl(_ObjectReferenceValueEditorControl2);
				_DisableControl(_ObjectReferenceValueEditorControl3);
				_DisableControl(_ObjectReferenceValueEditorControl4);
				_DisableControl(_ObjectReferenceValueEditorControl5);
				_DisableControl(_ObjectReferenceValueEditorControl6);
				return;
			}
			if(_ObjectReferenceValueEditorControl2.FormattedValue == AditionalBoxName)
			{
				_DisableControl(_ObjectReferenceValueEditorControl3);
				_DisableControl(_ObjectReferenceValueEditorControl4);
				_DisableControl(_ObjectReferenceValueEditorControl5);
				_DisableControl(_ObjectReferenceValueEditorControl6);
				return;
			}
			if(_ObjectReferenceValueEditorControl3.FormattedValue == AditionalBoxName)
			{
				_DisableControl(_ObjectReferenceValueEditorControl4);
				_DisableControl(_ObjectReferenceValueEditorControl5);
				_DisableControl(_ObjectReferenceValueEditorControl6);
				return;
			}
			if(_ObjectReferenceValueEditorControl4.FormattedValue == AditionalBoxName)
			{
				_DisableControl(_ObjectReferenceValueEditorControl5);
				_DisableControl(_ObjectReferenceValueEditorControl6);
				return;
			}
			if(_ObjectReferenceValueEditorControl5.FormattedValue == AditionalBoxName)
			{
				_DisableControl(_ObjectReferenceValueEditorControl6);
				return;
			}
		}

		private void _DisableControl(ObjectReferenceValueEditorControl objectReferenceValueEditorControl)
		{
			// The flag stops the value-changed handlers that clearing may fire from refilling the
			// following boxes.
			isDisableControl = true;
			objectReferenceValueEditorControl.Enabled = false;
			// Dropping the attribute as well as the value leaves the box with nothing to offer
			// until _FillControl configures it again.
			objectReferenceValueEditorControl.Attribute = null;
			objectReferenceValueEditorControl.Clear();
			isDisableControl = false;
		}

		private void objectReferenceValueEditorControl4_OnValueChanged(object sender, EventArgs e)
		{
			if(isDisableControl)
			{
				return;
			}
			// The handlers of boxes 1 to 4 follow one pattern: they pass their own box, the next
			// box and their own last OID to the shared helper, keep the OID it returns, then
			// re-check enabled state.
			_LastValue4 = _ObjectReferenceValueEditorControl_OnValueChanged(_ObjectReferenceValueEditorControl4, _ObjectReferenceValueEditorControl5, _LastValue4, true);
			_UpdateControlState();
		}

		private void objectReferenceValueEditorControl3_OnValueChanged(object sender, EventArgs e)
		{
			if(isDisableControl)
			{
				return;
			}
			_LastValue3 = _ObjectReferenceValueEditorControl_OnValueChanged(_ObjectReferenceValueEditorControl3, _ObjectReferenceValueEditorControl4, _LastValue3, true);
			_UpdateControlState();
		}

		private void objectReferenceValueEditorControl2_OnValueChanged(object sender, EventArgs e)
		{
			if(isDisableControl)
			{
				return;
			}
			_LastValue2 = _ObjectReferenceValueEditorControl_OnValueChanged(_ObjectReferenceValueEditorControl2, _ObjectReferenceValueEditorControl3, _LastValue2, true);
			_UpdateControlState();
		}

		private void objectReferenceValueEditorControl1_OnValueChanged(object sender, EventArgs e)
		{
			if(isDisableControl)
			{
				return;
			}
			_LastValue1 = _ObjectReferenceValueEditorControl_OnValueChanged(_ObjectReferenceValueEditorControl1, _ObjectReferenceValueEditorControl2, _LastValue1, true);
			_UpdateControlState();
		}

		/// <summary>
		/// Reads the OID of the changed box's value, refills the next box with that object's
		/// folders and regenerates the address text. It returns the new OID when one was read.
		/// Otherwise it returns a default OID when the read OID is empty or unspecified, and the
		/// previous OID in any other case.
		/// </summary>
		private DS.OID _ObjectReferenceValueEditorControl_OnValueChanged(ObjectReferenceValueEditorControl objectReferenceValueEditorControl1, ObjectReferenceValueEditorControl objectReferenceValueEditorControl2, DS.OID lastValue, bool selectFolder)
		{
			DS.OID valueOID;
			bool success = _TryGetOIDFromValue(objectReferenceValueEditorControl1.Value, out valueOID);

			if(IsAditionalBoxNameSet && OID.Equals(valueOID, lastValue))
			{
				_ReloadTextBoxAddress();
				return lastValue;
			}
			_FillControl(valueOID, objectReferenceValueEditorControl2, selectFolder);
			_ReloadTextBoxAddress();

			if(IsAditionalBoxNameSet)
			{
				if(OID.IsEmptyOrUnspecified(valueOID))
				{
					objectReferenceValueEditorControl2.Enabled = false;
				}
				else
				{
					objectReferenceValueEditorControl2.Enabled = success;
				}
			}

			if(success)
			{
				return valueOID;
			}

			if(OID.IsEmptyOrUnspecified(valueOID))
			{
				return default(DS.OID);
			}
			return lastValue;
		}

		/// <summary>
		/// Points a box at the folders of dictionaryOID. An empty or unspecified OID leaves the box
		/// with no attribute and no items. The box's value is cleared in both cases, so a refill
		/// always drops the old selection.
		/// </summary>
		private void _FillControl(DS.OID dictionaryOID, ObjectReferenceValueEditorControl objectReferenceValueEditorControl, bool selectFolder)
		{
			if(_JalmeZoSession == null)
			{
				return;
			}

			if(OID.IsEmptyOrUnspecified(dictionaryOID))
			{
				objectReferenceValueEditorControl.Attribute = null;
				objectReferenceValueEditorControl.ClearItems();
				return;
			}

			// The attribute definition always comes from the global address book object, whichever
			// folder is being listed; the holder is only needed while the box is being configured.
			using(IObjectHolder objectHolder = _JalmeZoSession.OpenObject(GlobalAddressBook.Objects.GlobalAddressBookOID))
			{
				DS.TPropertyTag fileClassificationsTag = AddressBookFolder.Attributes.Folders.Tag;
				objectReferenceValueEditorControl.Attribute = objectHolder.Category[fileClassificationsTag];
				objectReferenceValueEditorControl.DictionaryOID = dictionaryOID;
				if(selectFolder)
				{
					objectReferenceValueEditorControl.DictionaryContainerContents = fileClassificationsTag;
				}
				// Lists only the direct contents of the chosen folder, not the folders nested
				// inside them.
				objectReferenceValueEditorControl.RecursiveDictionaryQuery = false;
				objectReferenceValueEditorControl.Clear();
			}
		}

		/// <summary>
		/// Accepts an ObjectDescriptor, whose OID is used, or a raw OID. Null yields a default OID,
		/// and any other type leaves UnspecifiedObjectOID; both of these return false.
		/// </summary>
		private bool _TryGetOIDFromValue(object value, out DS.OID valueOID)
		{
			valueOID = Objects.UnspecifiedObjectOID;

			if(value == null)
			{
				valueOID = default(DS.OID);
				return false;
			}

			if(value is ObjectDescriptor)
			{
				ObjectDescriptor awdOID = value as ObjectDescriptor;
				valueOID = awdOID.OID;
				return true;
			}
			if(value is DS.OID)
			{
				valueOID = (DS.OID)value;
				return true;
			}
			return false;
		}

		private void _EnabledAllControls(bool enabled)
		{
			_ObjectReferenceValueEditorControl2.Enabled = enabled;
			_ObjectReferenceValueEditorControl3.Enabled = enabled;
			_ObjectReferenceValueEditorControl4.Enabled = enabled;
			_ObjectReferenceValueEditorControl5.Enabled = enabled;
			_ObjectReferenceValueEditorControl6.Enabled = enabled;
		}

		private void _ReloadTextBoxAddress()
		{
			// The displayed formatted values of all six boxes are combined, including empty values
			// from boxes that are disabled or cleared.
			_TextBox_Address.Text = GalviNorAddressBuilder.GeneratorAddress(_ObjectReferenceValueEditorControl1.FormattedValue,
				_ObjectReferenceValueEditorControl2.FormattedValue, _ObjectReferenceValueEditorControl3.FormattedValue,
				_ObjectReferenceValueEditorControl4.FormattedValue, _ObjectReferenceValueEditorControl5.FormattedValue,
				_ObjectReferenceValueEditorControl6.FormattedValue);
		}

		/// <summary>
		/// Returns false in every case, whatever AditionalBoxName holds, so the helper's checks on
		/// it never take their branch.
		/// </summary>
		protected bool IsAditionalBoxNameSet
		{
			get
			{
				return false;
			}
		}
	}
}
