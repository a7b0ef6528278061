/*
 * Wraps an attachment object holder and exposes its attachment properties as typed members.
 * Strings read through _GetOneStringProp come back empty when the attribute is absent or unset,
 * while _SetOneStringProp throws if the attribute is absent. SetFileName derives the path, display
 * name, long and short names and extension from one path. WriteStreamToAttachment replaces the
 * binary content and updates the stored size. The holder is disposed with the wrapper only when
 * the constructor was told to do so.
 */
using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.TemplateLibrary;
using AttachmentSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using T_PROPERTY_TAG = DS.TPropertyTag;
using T_STRING = System.String;
using String = System.String;
using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;


namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment
{
	public class BaseAttachment:IBaseAttachment
	{
		protected bool                          _NeedToDisposeObjectHolder;
		protected IObjectHolder                 _ObjectHolder;

		public BaseAttachment(IObjectHolder objectHolder, bool needToDisposeObjectHolder)
		{
			if (objectHolder == null)
				throw new ArgumentNullException("objectHolder");
			this._NeedToDisposeObjectHolder = needToDisposeObjectHolder;
			this._ObjectHolder = objectHolder;
		}
		#region IBaseAttachment Members

		public DateTime LastModificationTime
		{
			get
			{
				// Returns DateTime.MinValue when the modification time is missing or unset.
				DateTime modificationTime = DateTime.MinValue;
				IObjectPropertyHolder verData = _ObjectHolder[PropertyTags.ObjectModificationTime];
				if (verData != null && verData.Exists)
					modificationTime = verData.DateValue;
				return modificationTime;
			}
		}

		public string FilePath
		{
			get
			{
				return _GetOneStringProp(AttachmentSchema.PR_ATTACH_LONG_PATHNAME);
			}
			set
			{
				_SetOneStringProp(AttachmentSchema.PR_ATTACH_LONG_PATHNAME, value);
			}
		}

		public string LongFileName
		{
			get
			{
				return _GetOneStringProp(AttachmentSchema.PR_ATTACH_LONG_FILENAME);
			}
			set
			{
				_SetOneStringProp(AttachmentSchema.PR_ATTACH_LONG_FILENAME, value);
			}
		}

		public string ShortFileName
		{
			get
			{
				return _GetOneStringProp(AttachmentSchema.PR_ATTACH_FILENAME);
			}
			set
			{
				_SetOneStringProp(AttachmentSchema.PR_ATTACH_FILENAME, value);
			}
		}

		public string FileExtension
		{
			get
			{
				// Falls back to the short name's extension, then the long name's;
				// Path.GetExtension keeps the dot, so an empty extension property with short name
				// "REPORT.PDF" gives ".PDF".
				string extension = _GetOneStringProp(AttachmentSchema.PR_ATTACH_EXTENSION);
				if (!string.IsNullOrEmpty(extension))
					return extension;

				if (string.IsNullOrEmpty(ShortFileName))
				{
					if (string.IsNullOrEmpty(LongFileName))
						return string.Empty;
					else
						return Path.GetExtension(LongFileName);
				}
				else
                    return Path.GetExtension(ShortFileName);
			}
			protected set
			{
				_SetOneStringProp(AttachmentSchema.PR_ATTACH_EXTENSION, value);
			}
		}

		public IObjectHolder ObjectHolder
		{
			get
			{
				return _ObjectHolder;
			}
		}

		public bool IsNew
		{
			get
			{
				return _ObjectHolder.IsNew;
			}
		}

		public virtual bool ReadOnly
		{
			get;
			set;
		}

		public virtual bool Dirty
		{
			get
			{
				return _ObjectHolder.Dirty;
			}
		}

		public virtual void Save()
		{
			_ObjectHolder.SaveChanges();
		}

		public Stream GetStream()
		{
			return GetStream(BinaryStreamAccessMode.Read);
		}

		public virtual void SetFileName(string filePath)
		{
			// FilePath is written before the display-name check, so a missing display-name
			// attribute throws after the path has already changed.
			FilePath = filePath;
			// Example: "C:\docs\a.txt" sets the display, long and short names to "a.txt" and the
			// extension to ".txt"; a path with no extension leaves the stored extension unchanged.
			string shortName = Path.GetFileName(filePath);
			var displayNameProp = ObjectHolder[PropertyTags.DisplayName];
			if (displayNameProp == null)
				throw new InvalidOperationException(String.Format(Resources.AttributeNotFound, "Display name"));
			displayNameProp.StringValue = shortName;
			LongFileName = shortName;
			ShortFileName = shortName;
			string fileExtension = Path.GetExtension(filePath);
			if (!string.IsNullOrEmpty(fileExtension))
				FileExtension = fileExtension;
		}

		public Stream GetStream(BinaryStreamAccessMode binaryStreamAccessMode)
		{
			var binProp = this.ObjectHolder[AttachmentSchema.PR_ATTACH_DATA_BIN];
			if (binProp == null)
				return null;
			// Returns null rather than throwing when the object has no binary data attribute.
			return binProp.OpenStream(binaryStreamAccessMode, false);
		}

		public Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod AttachMethod
		{
			get
			{
				var prop = this.ObjectHolder[AttachmentSchema.PR_ATTACH_METHOD];
				// A missing or unset method reads as ByValue, while the setter silently does
				// nothing when the attribute is absent.
				if ((prop == null) || !prop.Exists)
					return AttachMethod.ByValue;
				return (Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod)prop.IntValue;
			}
			set
			{
				var prop = this.ObjectHolder[AttachmentSchema.PR_ATTACH_METHOD];
				if (prop != null)
					prop.IntValue = (int)value;
			}
		}

		public bool IsAttachmentCategory
		{
			get
			{
				// Returns false instead of throwing when there is no holder.
				if (this.ObjectHolder == null)
					return false;
				return this.ObjectHolder.Category.IsOrInheritedFrom(AttachmentSchema.CategoryOID);
			}
		}



		#endregion

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			// A holder the wrapper does not own is left alone and stays referenced, so Disposed
			// stays false for such a wrapper.
			if (disposing && _NeedToDisposeObjectHolder)
				Disposable.TryDisposeAndClear(ref _ObjectHolder);
		}
		public bool Disposed
		{
			get { return _ObjectHolder == null; }
		}

		internal string _GetOneStringProp(T_PROPERTY_TAG tag)
		{
			IObjectPropertyHolder verData = _ObjectHolder[tag];
			// Absent and unset attributes both read as empty, so callers cannot tell them from a
			// stored empty string.
			if (verData == null)
				return String.Empty;
			if (!verData.Exists)
				return String.Empty;
			return verData.StringValue;
		}

		internal void _SetOneStringProp(T_PROPERTY_TAG tag, T_STRING value)
		{
			IObjectPropertyHolder verData = _ObjectHolder[tag];
			// Unlike the getter, a missing attribute is an error, reported with the tag's string
			// form.
			if (verData == null)
				throw new InvalidOperationException(String.Format(Resources.AttributeNotFound, PropertyTag.ToString(tag)));
			verData.StringValue = value;
		}

		#region IBaseAttachment Members

		public void WriteStreamToAttachment(System.IO.Stream stream)
		{
			IObjectPropertyHolder attachmentData = this.ObjectHolder[AttachmentSchema.PR_ATTACH_DATA_BIN];
			if (attachmentData == null)
				throw new InvalidDataException(String.Format(Resources.AttributeNotFound, PropertyTag.ToString(AttachmentSchema.PR_ATTACH_DATA_BIN)));
			// An empty seekable stream is stored as a zero-length array without opening a write
			// stream.
			if (stream.CanSeek && stream.Length == 0)
             	attachmentData.BinaryValue = new byte[0];
			else
				using (StreamExWrapper attachmentContent = new StreamExWrapper(attachmentData.OpenStream(BinaryStreamAccessMode.ReadAndWrite, false)))
				{
					// Writes from the start over any existing content; SetLength below then cuts
					// off old bytes past the new length.
					attachmentContent.Position = 0;
					StreamCopy.Perform(stream, attachmentContent, 131072);
					// Only seekable streams have a known length, so for other streams neither the
					// content length nor ObjectSize is adjusted.
					if (stream.CanSeek)
					{
						long streamLength = stream.Length;
						attachmentContent.SetLength(streamLength);
						IObjectPropertyHolder objectSize = this.ObjectHolder[PropertyTags.ObjectSize];
						if (objectSize != null)
							objectSize.LongValue = streamLength + 530;
					}
				}
		}

		#endregion

		#region Object Members

		public override string ToString()
		{
			return ObjectHolder.ToString();
		}

		#endregion
	}
}
