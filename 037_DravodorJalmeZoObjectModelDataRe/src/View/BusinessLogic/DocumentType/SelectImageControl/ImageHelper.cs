using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.SelectImageControl
{
    /// <summary>
    /// Choosing icons and storing them as PNG, the form the categories keep them in.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Lets the user pick an image, starting from the current one; null when the dialog is
        /// cancelled.
        /// </summary>
        public static Image SelectImage(Image currentImage)
        {
            using (SelectImageForm form = new SelectImageForm())
            {
                form.SettingsKey = typeof(SelectImageForm).FullName;
                form.LoadComponentSettings();
                form.Image = currentImage;
                Image selectedImage = form.ShowDialog() == DialogResult.OK ? form.SelectedImage : null;
                form.SaveComponentSettings();
                return selectedImage;
            }
        }

        /// <summary>
        /// The image encoded as PNG; null for no image.
        /// </summary>
        public static byte[] ImageGetBytes(Image image)
        {
            if (image == null)
                return null;
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Stores the image as the icon of the category and saves the category.
        /// </summary>
        public static void SaveIconToCategory(IJalmeZoSession session, DS.OID categoryOID, Image image)
        {
            using (IObjectHolder category = session.OpenObject(categoryOID, new DS.TPropertyTag[0]))
            {
                category[PropertyTags.Icon].BinaryValue = ImageGetBytes(image);
                category.SaveChanges();
            }
        }
    }
}
