/*
 * Wraps one attachment or attached object and supplies the name, the name with its size, and the
 * 16x16 icon index used to show it in a list. The constructor reads all the needed properties
 * once: the attach method, a chain of fallback name properties and, for reference and embedded
 * methods, the target object's OID. FileName walks that chain on each call, and SizeFormattedName
 * builds on it. ImageIndex loads icons lazily into a static ImageList shared by every instance and
 * tracks their positions in a static dictionary, so each icon is created only the first time its
 * key is seen and later instances reuse its index.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

using Dravodor.FUIS.Shell;
using Dravodor.FUIS.Util;

using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using DS;
using System.IO;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    internal class AttachmentNameInfo
    {
        #region Fields

        /// <summary>
        /// Maps an icon key (an embedded attachment's file name, a file extension, a category name
        /// or "empty") to its position in the shared image list. Each entry is written right after
        /// its image is appended, so the stored index is the list's Count minus one at that moment,
        /// and it stays valid while images are only added.
        /// </summary>
        private static readonly Dictionary<string, int> _AttachmentImageListImageIndeces = new Dictionary<string, int>();
        /// <summary>
        /// Created on first use by AttachmentImageList, which ImageIndex uses for every Add, so the
        /// list and the index dictionary stay in step.
        /// </summary>
        private static ImageList _AttachmentImageList;

        #endregion end Fields

        #region Constructors

        public AttachmentNameInfo(IObjectHolder data)
        {
            Attachment = data;

            // The holder must also implement ISessionHolder, or the cast throws
            // InvalidCastException; the session is kept for the icon lookups in ImageIndex.
            Session = ((ISessionHolder)data).Session;
            AttachmentSize = data[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_SIZE_LONG];
            AttachmentName = data[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME];

            // Objects of the attachment category, or of a category derived from it, get icons by
            // attach method and extension; any other object gets its category icon in ImageIndex.
            IsAttachment = data.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.CategoryOID);
            IObjectPropertyHolder attachmentMethodProperty = data[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD];
            Category = data.Category;
            // A missing attach method is treated as ByValue, which sends ImageIndex down the
            // file-extension branch.
            if (attachmentMethodProperty.Exists)
            {
                AttachmentMethod = (AttachMethod)attachmentMethodProperty.IntValue;
            }
            else
            {
                AttachmentMethod = AttachMethod.ByValue;
            }
            // The name properties form a fallback chain: the short file name is read only when the
            // long name is missing, and the display name only when the short one was not read or
            // is missing. Because AttachmentFileName stays null when the long name exists, the
            // display name is read in that case too; FileName still prefers the long name.
            if ((AttachmentName == null) || !AttachmentName.Exists)
            {
                AttachmentFileName = data[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME];
            }
            if ((AttachmentFileName == null) || !AttachmentFileName.Exists)
            {
                AttachmentDisplayName = data[PropertyTags.DisplayName];
            }

            // Last resort for FileName when none of the three name properties exists; the fallback
            // keeps it non-empty.
            DefaultName = data.DisplayName;
            if (string.IsNullOrEmpty(DefaultName))
            {
                DefaultName = "NoName";
            }

            // Only reference and embedded-message attachments look for an object OID; for ByValue
            // and the other methods EmbeddedObjectOID stays null, and ImageIndex uses the file
            // extension instead.
            switch (AttachmentMethod)
            {
                case AttachMethod.ByReference:
                case AttachMethod.ByResolvedReference:
                case AttachMethod.ByReferenceOnly:
                case AttachMethod.EmbeddedMessage:
                    IObjectPropertyHolder embeddedObjectOID = data[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_OBJ];
                    if ((embeddedObjectOID != null) && embeddedObjectOID.Exists)
                    {
                        EmbeddedObjectOID = embeddedObjectOID.OID;
                    }
                    break;
            }
        }

        #endregion end Constructors

        #region Properties

        private IJalmeZoSession Session { get; set; }
        public IObjectHolder Attachment { get; set; }
        public static ImageList AttachmentImageList
        {
            get
            {
                if (_AttachmentImageList == null)
                {
                    _AttachmentImageList = new ImageList();
                }
                return _AttachmentImageList;
            }
        }
        private ICategoryDescriptionHolder Category { get; set; }
        private OID? EmbeddedObjectOID { get; set; }
        private AttachMethod AttachmentMethod { get; set; }

        private IObjectPropertyHolder AttachmentName { get; set; }
        private IObjectPropertyHolder AttachmentFileName { get; set; }
        private IObjectPropertyHolder AttachmentDisplayName { get; set; }
        private IObjectPropertyHolder AttachmentSize { get; set; }
        private string DefaultName { get; set; }

        /// <summary>
        /// Returns the first existing value among the long file name, the short file name and the
        /// display name, in that order, and otherwise DefaultName.
        /// </summary>
        public string FileName
        {
            get
            {
                if ((AttachmentName != null) && AttachmentName.Exists)
                {
                    return AttachmentName.StringValue;
                }
                if ((AttachmentFileName != null) && AttachmentFileName.Exists)
                {
                    return AttachmentFileName.StringValue;
                }
                if ((AttachmentDisplayName != null) && AttachmentDisplayName.Exists)
                {
                    return AttachmentDisplayName.StringValue;
                }
                return DefaultName;
            }
        }

        public string SizeFormattedName
        {
            get
            {
                // The size is appended only when the property exists and is nonzero, and the text
                // in parentheses comes from the property holder's ToString. A zero or missing size
                // yields the plain FileName.
                if ((AttachmentSize != null) && AttachmentSize.Exists && (AttachmentSize.LongValue != 0))
                {
                    return string.Format("{0} ({1})", FileName, AttachmentSize.ToString());
                }
                return FileName;
            }
        }
        private bool IsAttachment { get; set; }
        /// <summary>
        /// Returns the icon's index in AttachmentImageList and adds the icon to the shared list the
        /// first time its key is seen. The key is the file name for reference and embedded
        /// attachments that have an OID, the file extension for other attachments, and the category
        /// name for non-attachments. An empty key falls back to "empty", and -1 is returned if the
        /// final key has no entry.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                string imageKey = string.Empty;
                if (IsAttachment)
                {
                    switch (AttachmentMethod)
                    {
                        case AttachMethod.ByReference:
                        case AttachMethod.ByResolvedReference:
                        case AttachMethod.ByReferenceOnly:
                        case AttachMethod.EmbeddedMessage:
                            // Icons here are cached by FileName, so two embedded attachments with
                            // the same name share the icon of whichever was seen first. Without an
                            // OID the key stays empty, and the "empty" icon below is used.
                            if (EmbeddedObjectOID.HasValue)
                            {
                                imageKey = FileName;

                                if (!_AttachmentImageListImageIndeces.ContainsKey(imageKey))
                                {
                                    // Looks up the embedded object's category from its OID and
                                    // takes that category's object icon from IconManager.
                                    ICategoryDescriptionHolder objectCategory = Session.CategoriesManager.GetObjectsCategories(new OID[] { EmbeddedObjectOID.Value })[0];
                                    int index = IconManager.GetIconIndex(Session, objectCategory, IconManager.IconTypes.CategoryObject);

                                    // The using block disposes the intermediate bitmap after the
                                    // resized 16x16 image has been added to the list.
                                    using (Bitmap bmp = IconManager.GetIcon(index).ToBitmap())
                                    {
                                        AttachmentImageList.Images.Add(IconManager.FixSize(bmp, new Size(16, 16)));
                                    }

                                    _AttachmentImageListImageIndeces[imageKey] = AttachmentImageList.Images.Count - 1;
                                }
                            }
                            break;
                        default:
                            {
                                // Path.GetExtension keeps the dot: a normalized name "report.pdf"
                                // yields ".pdf". A name without an extension yields an empty
                                // string, which skips the cache and later becomes the "empty" key.
                                // The dictionary uses the default case-sensitive comparer, so
                                // extensions that differ only in case get separate icons.
                                string ext = Path.GetExtension(FilePathNormalizer.NormalizePath(FileName));
                                if (!string.IsNullOrEmpty(ext))
                                {
                                    if (!_AttachmentImageListImageIndeces.ContainsKey(ext))
                                    {
                                        using (Bitmap bmp = IconExtractor.GetIcon(ext, true).ToBitmap())
                                        {
                                            AttachmentImageList.Images.Add(IconManager.FixSize(bmp, new Size(16, 16)));
                                        }

                                        // If the list held 3 images, the new icon lands at index
                                        // 3, which is Count - 1 after the Add.
                                        _AttachmentImageListImageIndeces[ext] = AttachmentImageList.Images.Count - 1;
                                    }
                                }

                                imageKey = ext;
                            }
                            break;
                    }
                }
                else
                {
                    // Non-attachments are keyed by category name, so all objects of one category
                    // share one icon; the name must not be null, because dictionary lookups throw
                    // ArgumentNullException on a null key.
                    imageKey = Category.Name;

                    if (!_AttachmentImageListImageIndeces.ContainsKey(imageKey))
                    {
                        using (Bitmap bmp = IconManager.GetIcon(IconManager.GetIconIndex(Session, Category, IconManager.IconTypes.CategoryObject)).ToBitmap())
                        {
                            AttachmentImageList.Images.Add(IconManager.FixSize(bmp, new Size(16, 16)));
                        }

                        _AttachmentImageListImageIndeces[imageKey] = AttachmentImageList.Images.Count - 1;
                    }
                }

                // Reached when no key was chosen: an embedded attachment without an OID, a name
                // without an extension, or an empty category name. The literal "empty" is passed
                // to IconExtractor in place of an extension.
                if (string.IsNullOrEmpty(imageKey))
                {
                    imageKey = "empty";

                    if (!_AttachmentImageListImageIndeces.ContainsKey(imageKey))
                    {
                        using (Bitmap bmp = IconExtractor.GetIcon(imageKey, true).ToBitmap())
                        {
                            AttachmentImageList.Images.Add(IconManager.FixSize(bmp, new Size(16, 16)));
                        }

                        _AttachmentImageListImageIndeces[imageKey] = AttachmentImageList.Images.Count - 1;
                    }
                }


                if (_AttachmentImageListImageIndeces.ContainsKey(imageKey))
                {
                    return _AttachmentImageListImageIndeces[imageKey];
                }

                return -1;
            }
        }
        #endregion end Properties
    }
}
