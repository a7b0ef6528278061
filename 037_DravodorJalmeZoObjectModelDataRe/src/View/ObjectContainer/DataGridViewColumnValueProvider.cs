/*
 * Supplies the values shown in data grid cells whose rows are object-model objects, and handles
 * clicks on the flag icon column. QueryCellValue finds the cell's property, either directly by the
 * column attribute's tag or by following a chain of field names through container objects with
 * _ExtractValue. It then picks a form for the value: images for the attachment, flag, importance,
 * binary and category properties, bools, formatted strings for times, currency and doubles, and
 * display names for object references. Missing values come from _GetNullReturnValue. Editing is
 * always cancelled; a left mouse down on the flag column advances the flag, and a right one opens
 * a shared context menu whose Tag carries the target row, which ContextStrip_ItemClicked reads to
 * store or delete the flag.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
	using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
	using ICategoryDescriptionHolder = Dravodor.JalmeZo.ObjectModel.Data.ICategoryDescriptionHolder;
	using IFieldSettings = Dravodor.JalmeZo.ObjectModel.Data.Views.IFieldSettings;
	using IAttributeDescriptionHolder = Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder;
	using IObjectHolder = Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder;
	using ISubFieldSettings = Dravodor.JalmeZo.ObjectModel.Data.Views.ISubFieldSettings;
	using IObjectPropertyHolder = Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder;
	using IPropertyValueHolder = Dravodor.JalmeZo.ObjectModel.Data.IPropertyValueHolder;
	using IJalmeZoSession = Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
	using SystemWaitCursor = Dravodor.FUIS.SystemWaitCursor;
	using System.Drawing.Imaging;

	internal class DataGridViewColumnValueProvider:
		  IColumnValueProvider2
		, IColumnValueProvider
	{
		/// <summary>
		/// Type codes compared against Tag.Type and Property.Discriminator in the branches below.
		/// </summary>
		private const int PT_DOUBLE = 5;
		private const int PT_CURRENCY = 6;
		private const int PT_BOOLEAN = 11;
		private const int PT_STRING8 = 30;
		private const int PT_UNICODE = 31;
		private const int PT_SYSTIME = 64;
		private const int PT_BINARY = 258;
		private const int PT_OBJECT = 3840;
		private const int PT_MV_SYSTIME = 4160;
		private const int PT_MV_OBJECT = 7936;

		/// <summary>
		/// Backing field for Instance, created on the first read of Instance and reused after that.
		/// </summary>
		private static DataGridViewColumnValueProvider _DataGridViewCellValueParser = null;

		public static DataGridViewColumnValueProvider Instance
		{
			get
			{
				if (_DataGridViewCellValueParser == null)
				{
					_DataGridViewCellValueParser =
						new DataGridViewColumnValueProvider()
						;
				}
				return _DataGridViewCellValueParser;
			}
		}

		/// <summary>
		/// Filled on the first attachment cell that QueryCellValue renders, so the resource image
		/// is fetched only once.
		/// </summary>
		private static System.Drawing.Bitmap _ImageAttach;

		/// <summary>
		/// Reads sequenceFieldNames[index] from rowObject, and while that property is a
		/// single-valued container, opens it and recurses with the next name. Returns null when a
		/// step is missing, and otherwise returns the first property that is not a container or is
		/// multivalued, even if names remain. For example, with names {"A","B"} where A is a plain
		/// string, A is returned and B is never read. If the last name is itself a container, that
		/// container property is returned without being opened.
		/// </summary>
		IObjectPropertyHolder _ExtractValue(IObjectHolder rowObject, int index, string[] sequenceFieldNames)
		{
			IObjectPropertyHolder val = rowObject[sequenceFieldNames[index]];
			if (val == null || !val.Exists) return null;

			int nextIndex;
			IObjectPropertyHolder returnedVal;

			//try to open the object if the property is not multivalued
			if (PropertyTag.IsContainerTag(val.Tag) && !PropertyTag.IsMultivalue(val.Tag.Type))
			{
				// Advances index itself as well, so nextIndex and index are equal from here on.
				nextIndex = ++index;
				if (nextIndex == sequenceFieldNames.Length) return val;

				// Each opened sub-object is disposed as soon as the recursive call returns.
				using (IObjectHolder subObj = val.OpenObject(null))
					returnedVal = this._ExtractValue(subObj, nextIndex, sequenceFieldNames);
			}
			else
				return val;

			return returnedVal;
		}

		#region IDataGridViewParser Members

		/// <summary>
		/// The order of the checks matters: tag-specific renderings (attachment, boolean column,
		/// flag, importance) are decided before the generic type branches, so these properties
		/// never reach the string formatting below.
		/// </summary>
		public object QueryCellValue(
			IObjectHolder rowObject
			, IDataGridViewFieldSettings columnFieldSettings
			, DataGridViewCellValueEventArgs e
			)
		{
			// A null row or null settings throw, while a column without an attribute just yields
			// the empty value.
			if (rowObject == null)
				throw new ApplicationException("ObjectContainer.DataGridViewColumnValueProvider rowObject = null");			
			if (columnFieldSettings == null)
				throw new ApplicationException("ObjectContainer.DataGridViewColumnValueProvider columnFieldSettings = null");

			if (columnFieldSettings.Attribute == null)
				return this._GetNullReturnValue(columnFieldSettings);

			IObjectPropertyHolder val;
			try
			{
				// The path of field names is used only when the settings implement
				// ISubFieldSettings and carry a non-empty sequence; otherwise the row is read by
				// the attribute's tag.
				ISubFieldSettings subColumn = columnFieldSettings as ISubFieldSettings;
				if (subColumn != null && subColumn.SequenceFieldNames != null && subColumn.SequenceFieldNames.Length > 0)
				{
					val = this._ExtractValue(rowObject, 0, subColumn.SequenceFieldNames);
				}
				else
				{
					val = rowObject[columnFieldSettings.Attribute.Tag];
				}
			}
			catch (ObjectDisposedException)
			{//This is possible in nested properties, when for example it is attempted to open an already deleted object
				return this._GetNullReturnValue(columnFieldSettings);
			}

			if (val == null || !val.Exists)
				return this._GetNullReturnValue(columnFieldSettings);

			// An attachment renders as the attachment image, or as plain null when its bool is
			// false, rather than as a checkbox value.
			if(val.Tag.Id == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_HAS_ATTACH.Tag.Id)
			{
				if (_ImageAttach == null)
				{
					_ImageAttach = Resource.ImageAttach;
				}
				if (!val.BoolValue)
				{
					return null;
				}
				return _ImageAttach;
			}

			// This test uses the column attribute's type, not the found value's tag, so on a
			// sub-field column the column's declared type decides that a bool is returned.
			if (columnFieldSettings.Attribute.Tag.Type == PT_BOOLEAN)
			{
				return val.BoolValue;
			}
			if (val.Tag.Id == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag.Id)
			{
				//flags
				FlagIconSaver.IconFlag iconFlag = FlagIconSaver.IconFlag.None;
				// Casting an int to the enum cannot fail, so the try only guards reading IntValue;
				// a failed read leaves None and falls to the default branch. For example, 3 gives
				// the green image, while -1, 888 or 42 give the empty value.
				try { iconFlag = (FlagIconSaver.IconFlag)val.IntValue; }
				catch { }

				switch (iconFlag)
				{
					case FlagIconSaver.IconFlag.Completed:
						return Resource.ImageOK;
					case FlagIconSaver.IconFlag.Purple:
						return Resource.ImagePurpleLable;
					case FlagIconSaver.IconFlag.Orange:
						return Resource.ImageOrangeLable;
					case FlagIconSaver.IconFlag.Green:
						return Resource.ImageGreenLable;
					case FlagIconSaver.IconFlag.Yellow:
						return Resource.ImageYellowLable;
					case FlagIconSaver.IconFlag.Blue:
						return Resource.ImageBlueLable;
					case FlagIconSaver.IconFlag.Red:
						return Resource.ImageRedLable;
					case FlagIconSaver.IconFlag.Warning:
						return Resource.ImageWarningMarkLable;
					case FlagIconSaver.IconFlag.Question:
						return Resource.ImageQuestionMarkLable;
					default:
						return this._GetNullReturnValue(columnFieldSettings);
				}
			}
			if (val.Tag.Id == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_IMPORTANCE.Id)
			{
				// Only 0 and 2 have an image: 0 gives the down arrow and 2 the red image; any
				// other value, 1 included, gives the empty value.
				int state = val.IntValue;
				switch (state)
				{
					case (0):
						return Resource.ImageImportaceArrowDown;						
					case (2):
						return Resource.ImageImportaceRed;
					default:
						return this._GetNullReturnValue(columnFieldSettings);
				}
			}
			// Values that are not object references are formatted here by their own tag type.
			if ((val.Tag.Type != PT_OBJECT) && (val.Tag.Type != PT_MV_OBJECT))
			{
				// Binary data is decoded to an image only for image columns; in other columns it
				// falls to the plain ToString branch.
				if (val.Tag.Type == PT_BINARY && columnFieldSettings.DataGridViewColumnType == typeof(DataGridViewImageColumn))
				{
					// Inside this class the unqualified IconManager is the nested private class
					// below, not the Category IconManager used by its full name elsewhere.
					return IconManager.LoadImage(val);
				}
				else if (val.Tag.Type == PT_BOOLEAN) 
				{ 
					return val.BoolValue; 
				}
				else if (val.Tag.Type == PT_SYSTIME || val.Tag.Type == PT_MV_SYSTIME)
				{
					// When the value has no attribute, -1 cast to AttributeFormat is passed to the
					// formatter in place of a real format.
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat actualFormat = val.Attribute == null ? (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat)(-1) : val.Attribute.Format;
					return Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString(val.Property, columnFieldSettings.ValueFormat, null, actualFormat);
				}
				else if (val.Tag.Type == PT_CURRENCY)
				{
					// Two fixed decimals, so 12.5 is shown as "12.50" with the current culture's
					// decimal separator.
					return val.CurrencyValue.ToString("F2");
				}
				else if (val.Tag.Type == PT_DOUBLE)
				{
					// The decimal places come from the attribute description, fetched for each
					// cell. For example, NumberOfDecimalPlaces 3 gives the format "F3", and 2.5 is
					// shown as "2.500"; with no description or no setting, the plain string form
					// is used.
					Dravodor.JalmeZo.ObjectModel.Data.AttributeDescription2[] attsDesriptons = rowObject.Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { val.Attribute });

					if ((attsDesriptons != null) && (attsDesriptons.Length > 0) && (attsDesriptons[0].NumberOfDecimalPlaces != null))
					{
						string format = string.Format("F{0}", attsDesriptons[0].NumberOfDecimalPlaces.Value.ToString());
						return val.DoubleValue.ToString(format);
					}
					return val.ToString().Replace('\n', ' ').Replace('\r', ' ');
				}
				else
				{
					// Line breaks become spaces so that the cell shows one line; "\r\n" turns into
					// two spaces.
					return val.ToString().Replace('\n', ' ').Replace('\r', ' ');
				}
			}
			if (val.Tag.Type == PT_OBJECT)
			{
				// The object id column shows the OID in its string form.
				if (PropertyTag.Equals(val.Tag, PropertyTags.ObjectOID))
				{
					return DS.OIDExtensions.ToStringRepresentation(val.OID);
				}
				else if (columnFieldSettings.DataGridViewColumnType == typeof(DataGridViewImageColumn) && PropertyTag.Equals(val.Tag, PropertyTags.ObjectCategoryOID))
				{
					// override category icon if configured
					ICategoryDescriptionHolder cat = rowObject.Category;
					// When the setting is on and the row object is itself a category, the row's
					// own category description replaces the category of the row.
					if (Dravodor.JalmeZo.ObjectModel.Settings.ViewSettings.Default.ShowCategoryIconsOnCategories)
						// main category icons should be used instead; see if this object is a category
						if (rowObject.Session.CategoriesManager.IsObjectBelongToCategory(rowObject.Id, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID))
							cat = rowObject.Session.CategoriesManager.GetCategories(new DS.OID[] { rowObject.Id })[0];
					// The icon index comes from the Category IconManager image list, and the same
					// index is used to take the image from that list.
					int index = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.GetIconIndex(rowObject.Session, cat, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.IconTypes.CategoryObject);
					System.Drawing.Bitmap source = new System.Drawing.Bitmap(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList.Images[index]);
					// The colour key makes IconManager.BackColor pixels transparent while the icon
					// is copied into a new bitmap. The grid receives the copy; source is
					// disposed once it has been drawn.
					ImageAttributes attr = new ImageAttributes();
					attr.SetColorKey(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.BackColor, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.BackColor);
					System.Drawing.Bitmap b = new System.Drawing.Bitmap(source.Width, source.Height);
					using (Graphics g = Graphics.FromImage(b))
					{
						g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, System.Drawing.GraphicsUnit.Pixel, attr);
					}
					// source and attr can be released here because b now holds its own drawn copy
					// of the pixels.
					attr.Dispose();
					source.Dispose();

					return b;
				}
				else
				{
					// The referenced object is shown by the display attribute of the field
					// settings' category, or by DisplayName when there is none. Only string values
					// of either encoding are returned; anything else falls through to the empty
					// value at the end.
					ICategoryDescriptionHolder _fieldSettingsCategory =
						ObjectContainerControl.GetFieldSettingsCategoryForDisplayAttribute(columnFieldSettings);

					DS.TPropertyTag _propertyTagNameToDisplay = PropertyTags.DisplayName;
					if (_fieldSettingsCategory != null && _fieldSettingsCategory.DisplayAttribute != null)
						_propertyTagNameToDisplay = _fieldSettingsCategory.DisplayAttribute.Tag;

					// Exactly one tag is requested, so the first entry is the only result.
					IPropertyValueHolder prop = val.ObjectGetProperties(new DS.TPropertyTag[] { _propertyTagNameToDisplay })[0];
					if (prop.Exists)
						if (prop.Property.Discriminator == PT_STRING8)
							return prop.Property.GetstrVal();
						else if (prop.Property.Discriminator == PT_UNICODE)
							return prop.Property.GetwstrVal();
				}
			}
			else if (val.Tag.Type == PT_MV_OBJECT)
			{
				// A multivalued reference chooses its display tag the same way as the
				// single-valued branch above.
				ICategoryDescriptionHolder _fieldSettingsCategory =
						ObjectContainerControl.GetFieldSettingsCategoryForDisplayAttribute(columnFieldSettings);

				DS.TPropertyTag _propertyTagNameToDisplay = PropertyTags.DisplayName;
				if (_fieldSettingsCategory != null && _fieldSettingsCategory.DisplayAttribute != null)
					_propertyTagNameToDisplay = _fieldSettingsCategory.DisplayAttribute.Tag;

				// One call fetches the display property of every referenced OID, which gives one
				// result array per object.
				IPropertyValueHolder[][] arr =
					rowObject.Session.GetObjectsProperties(val.OIDs, new DS.TPropertyTag[] { _propertyTagNameToDisplay });

				// Each existing value is followed by "; ", including the last one. For example,
				// names "A" and "B" give "A; B; ". An existing value that is not a string adds
				// just "; ", and a missing one adds nothing.
				System.Text.StringBuilder res = new System.Text.StringBuilder();
				for (int i = 0; i < arr.Length; ++i)
				{
					for (int j = 0; j < arr[i].Length; ++j)
					{
						if (arr[i][j].Exists)
						{
							if (arr[i][j].Property.Discriminator == PT_STRING8)
							{
								res.Append(arr[i][j].Property.GetstrVal());
							}
							else if (arr[i][j].Property.Discriminator == PT_UNICODE)
							{
								res.Append(arr[i][j].Property.GetwstrVal());
							}
							res.Append("; ");
						}
					}
				}
				return res.ToString();
			}

			// Reached by object references whose display property is missing or not a string.
			return this._GetNullReturnValue(columnFieldSettings);
		}

		/// <summary>
		/// Decodes an image property into a bitmap sized to the category icon list, with its
		/// background made transparent.
		/// </summary>
		private class IconManager
		{
			/// <summary>
			/// White background colour passed to FixTransparency.
			/// </summary>
			static Color _BackColor = Color.FromArgb(255, 255, 255);

			public static System.Drawing.Image LoadImage(IObjectPropertyHolder imageProperty)
			{				
				if (!imageProperty.Exists) return null;

				System.IO.Stream hDocStream;
				System.Drawing.Image img = null;
				DS.ObjectProperty sourcePropVal = imageProperty.Property;

				// A binary property with its value inline is read from BinaryValue; otherwise its
				// content is opened as a read stream.
				if (sourcePropVal.Value.Discriminator == PT_BINARY)
				{
					hDocStream = new System.IO.MemoryStream(imageProperty.BinaryValue);
				}
				else
				{
					hDocStream = imageProperty.OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true);
				}

				using (hDocStream)
				{					
					try
					{
						// The data is tried first as a bitmap, then as an icon after rewinding the
						// stream to its start.
						try
						{
							img = new System.Drawing.Bitmap(hDocStream);
						}
						catch
						{
							hDocStream.Position = 0;
							using (System.Drawing.Icon icon = new System.Drawing.Icon(hDocStream))
								img = icon.ToBitmap();
						}

						// Any failure from here on is swallowed by the outer catch, and the method
						// returns whatever img holds at that point: null if both decodes failed,
						// or the decoded but unresized image if FixSize threw.
						System.Drawing.Bitmap bitmap = img as System.Drawing.Bitmap;
						bitmap.MakeTransparent();
						img = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.FixSize(img, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList.ImageSize);
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.FixTransparency(img, _BackColor);
						// FixSize returns an Image, so the result is checked again before
						// MakeTransparent is called a second time.
						bitmap = img as System.Drawing.Bitmap;
						if (bitmap != null)
						{
							bitmap.MakeTransparent();
						}
					}
					catch
					{
					}
					return img;
				}
			}
		}

		/// <summary>
		/// Checkbox columns get false so that an empty cell shows as unchecked; every other column
		/// gets null.
		/// </summary>
		private object _GetNullReturnValue(IDataGridViewFieldSettings columnFieldSettings)
		{
			if (columnFieldSettings.DataGridViewColumn is DataGridViewCheckBoxColumn)
			{
				return false;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The remaining event members do nothing; this provider only supplies values and reacts to
		/// mouse down.
		/// </summary>
		public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects) { }

		public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e) { }

		public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e) { }

		public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e) { }

		public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e) { }

		public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e) { }

		/// <summary>
		/// Every edit is cancelled, so the cells served by this provider are read-only.
		/// </summary>
		public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e) 
		{ 
			e.Cancel = true;
		}

		public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e) { }

		public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e) { }

		public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e) { }

		public void MouseMove(DataGridView dataGridView, MouseEventArgs e) { }

		#endregion

		#region IColumnValueProvider2 Members
		/// <summary>
		/// One menu, built on first use, is shared by all rows; its Tag is replaced on each right
		/// click.
		/// </summary>
		private ContextMenuStrip _ContextStrip;
		private ContextMenuStrip ContextStrip
		{
			get
			{
				if (this._ContextStrip == null)
				{
					this._ContextStrip = new ContextMenuStrip();
					// Each item's Tag holds the IconFlag read back in ContextStrip_ItemClicked;
					// the delete item carries DeleteFlag, and the separator has no Tag.
					this._ContextStrip.Items.Add(Resource.LableOkText, Resource.ImageOK).Tag = FlagIconSaver.IconFlag.Completed;
					this._ContextStrip.Items.Add(Resource.PurpleLableText, Resource.ImagePurpleLable).Tag = FlagIconSaver.IconFlag.Purple;
					this._ContextStrip.Items.Add(Resource.OrangeLableText, Resource.ImageOrangeLable).Tag = FlagIconSaver.IconFlag.Orange;
					this._ContextStrip.Items.Add(Resource.GreenLableTetx, Resource.ImageGreenLable).Tag = FlagIconSaver.IconFlag.Green;
					this._ContextStrip.Items.Add(Resource.YellowLableText, Resource.ImageYellowLable).Tag = FlagIconSaver.IconFlag.Yellow;
					this._ContextStrip.Items.Add(Resource.BlueLableText, Resource.ImageBlueLable).Tag = FlagIconSaver.IconFlag.Blue;
					this._ContextStrip.Items.Add(Resource.RedLableText, Resource.ImageRedLable).Tag = FlagIconSaver.IconFlag.Red;
					this._ContextStrip.Items.Add(Resource.WarningMarkRedLableText, Resource.ImageWarningMarkLable).Tag = FlagIconSaver.IconFlag.Warning;
					this._ContextStrip.Items.Add(Resource.QuestionMarkBlueLableText, Resource.ImageQuestionMarkLable).Tag = FlagIconSaver.IconFlag.Question;

					this._ContextStrip.Items.Add(Dravodor.FUIS.Action.CreateSeparator().CreateToolStripSeparator());

					this._ContextStrip.Items.Add(Resource.LableDeleteText).Tag = FlagIconSaver.IconFlag.DeleteFlag;

					//handler - single instance is OK as in ContextStrip should be only one source DataGridViewColumn for creating						
					this.ContextStrip.ItemClicked += new ToolStripItemClickedEventHandler(this.ContextStrip_ItemClicked);
				}
				return this._ContextStrip;
			}
		}

		/// <summary>
		/// Left click advances the flag of the row and repaints the grid; right click opens the
		/// flag menu for that row.
		/// </summary>
		void IColumnValueProvider2.CellMouseDown(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, MouseEventArgs e)
		{
			if (columnFieldSettings == null)
				return;

			// Only the flag icon column reacts to mouse down. Columns without an attribute are
			// ignored.
			if (columnFieldSettings.Attribute == null || !PropertyTag.Equals(columnFieldSettings.Attribute.Tag,
				Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag))
					return;

			SystemWaitCursor wc;
			if (e.Button == MouseButtons.Left)
			{
				wc = new SystemWaitCursor();
				try
				{
					// Errors from the flag update or the repaint are shown in the exception form
					// rather than rethrown to the grid.
					FlagIconSaver.ProcessObjectClick(rowObject.Session, rowObject);

					columnFieldSettings.DataGridViewColumn.DataGridView.Invalidate();
					columnFieldSettings.DataGridViewColumn.DataGridView.Update();
				}
				catch (Exception ex)
				{
					Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(
						ex, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
				}
				finally
				{
					if (wc != null) ((IDisposable)wc).Dispose();
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				wc = new SystemWaitCursor();
				try
				{
					// The hit test uses the mouse coordinates against the whole grid.
					if (columnFieldSettings.DataGridViewColumn.DataGridView.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.Cell)
						return; // context menu shoudl be opened on cell only, not on empty space

					// Checks only that the flag property holder exists, not that the flag has a
					// value.
					if (rowObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag] == null)
						return; // context menu should not be shown where the icon is not loadad

					// The FlagIconSaver in Tag tells the click handler which session, row and grid
					// the menu was opened for.
					this.ContextStrip.Tag = new FlagIconSaver(rowObject.Session, rowObject, columnFieldSettings.DataGridViewColumn.DataGridView);
					this.ContextStrip.Show(columnFieldSettings.DataGridViewColumn.DataGridView, e.X, e.Y);
				}
				finally
				{
					if (wc != null) ((IDisposable)wc).Dispose();
				}
			}
		}

		private void ContextStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == null)
				return;

			FlagIconSaver fs = this.ContextStrip.Tag as FlagIconSaver;
			if (fs == null)
				return;

			FlagIconSaver.IconFlag iconFlag;
			// Clicking the separator leaves Tag null; unboxing null throws, so the handler returns
			// without doing anything.
			try { iconFlag = (FlagIconSaver.IconFlag)e.ClickedItem.Tag; }
			catch { return; }

			// DeleteFlag maps to null, which deletes the property; any other item stores its enum
			// value as an int.
			int? flagValue = null;
			if (iconFlag != FlagIconSaver.IconFlag.DeleteFlag)
			{
				flagValue = (int)iconFlag;
			}
			FlagIconSaver.SetObjectFlag(fs.Session, fs.AffectedObject, flagValue);

			fs.DataGridView.Invalidate();
			fs.DataGridView.Update();
		}

		/// <summary>
		/// Holds the target of an open context menu and the static operations that read and write
		/// the flag property.
		/// </summary>
		private class FlagIconSaver
		{
			public DataGridView DataGridView;
			public IJalmeZoSession Session;
			public IObjectHolder AffectedObject;

			public FlagIconSaver(IJalmeZoSession session, IObjectHolder affectedObject, DataGridView dataGridView)
			{
				this.DataGridView = dataGridView;
				this.Session = session;
				this.AffectedObject = affectedObject;
			}

			/// <summary>
			/// Completed through Question are stored flag values, and clicks cycle through them in
			/// this order; DeleteFlag only requests deletion, and None marks an unreadable value.
			/// </summary>
			public enum IconFlag
			{
				Completed = 0,
				Purple = 1,
				Orange = 2,
				Green = 3,
				Yellow = 4,
				Blue = 5,
				Red = 6,
				Warning = 7,
				Question = 8,
				DeleteFlag = 888,
				None = -1,
			}

			/// <summary>
			/// Computes the next flag: a missing value becomes Question (8), a value below 8 goes
			/// up by one, and 8 or more wraps to Completed (0). For example, Green 3 becomes Yellow
			/// 4, and 8 becomes 0; a stored -1 also becomes 0.
			/// </summary>
			public static void ProcessObjectClick(IJalmeZoSession session, IObjectHolder affectedObject)
			{
				try
				{
					//read flags value
					Data.IObjectPropertyHolder flVal = affectedObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag];
					if (flVal == null)
						return;

					int? flagValue = null;

					if (!flVal.Exists)
						flagValue = (int)IconFlag.Question;
					else if (flVal.IntValue < (int)IconFlag.Question)
						flagValue = flVal.IntValue + 1;
					else if (flVal.IntValue >= (int)IconFlag.Question)
						flagValue = (int)IconFlag.Completed;

					FlagIconSaver.SetObjectFlag(session, affectedObject, flagValue);
				}
				catch (ObjectDisposedException)
				{//This is possible in nested properties, when for example it is attempted to open an already deleted object
				}
			}

			/// <summary>
			/// A new object is changed in memory and saved with SaveChanges. An existing object is
			/// written, or its flag deleted, through ObjectDataManager, and then its cached flag
			/// property is reset. A null newFlagValue means delete.
			/// </summary>
			public static void SetObjectFlag(IJalmeZoSession session, IObjectHolder affectedObject, int? newFlagValue)
			{
				using (new SystemWaitCursor())
				{
					try
					{
						if (affectedObject.IsNew)
						{
							Data.IObjectPropertyHolder flVal = affectedObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag];
							if (flVal == null)
								return;

							if (newFlagValue != null)
								flVal.IntValue = (int)newFlagValue;
							else
								flVal.DeleteValue();

							affectedObject.SaveChanges();
						}
						else
						{
							if (newFlagValue != null)
								session.ObjectDataManager.SetProperties(affectedObject.Id, Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create((int)newFlagValue, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag));
							else
								session.ObjectDataManager.DeleteProperties(
									new DS.OID[] { affectedObject.Id },
									new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag } }
									);

							session.CacheManager.ResetProperties(
								affectedObject.Id,
								Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag
								);
						}
					}
					catch (ObjectDisposedException)
					{//This is possible in nested properties, when for example it is attempted to open an already deleted object
					}
					catch (Exception ex)
					{
						// A lock error names the locking user in the message text and the locked
						// object in the caption; any other error goes to the exception form under
						// the FlagsOperation title.
						if (ex is Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock.JalmeZoObjectLockedException)
						{
							Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock.JalmeZoObjectLockedException exPersistLock = ex as Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock.JalmeZoObjectLockedException;
							System.Windows.Forms.MessageBox.Show(
									string.Format(
										Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.DocumentIsLocked,
										session.ObjectDataManager.GetObjectDisplayName(exPersistLock.UserOID)),
										session.ObjectDataManager.GetObjectDisplayName(exPersistLock.ObjectOID),
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
						}
						else
							Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(
								Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions.ExceptionHelper.GetExceptionMessage(ex, null),
								ex.ToString(),
								Resource.FlagsOperation
								);
					}
				}
			}
		}
		#endregion
	}
}
