/*
 * Serves category icons as image responses, each action parsing an OID string and querying the
 * session's categories manager. The by-object action looks up the object's category OID and passes
 * its string form to the category action, which returns the stored icon bytes. The 16-pixel action
 * chooses an icon from the category and an optional type name, resizes it to 16 by 16 and encodes
 * it as PNG through the byte-array helper.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.Mvc;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using JalmeZo.Web.Controllers;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace JalmeZo.Web.ImageManager.Controllers
{
    [Authorize]
    public class ImageManagerController : ApplicationController
    {
        public FileContentResult GetObjectCatigoryIconByObjectID(string objectOID)
        {
            var id    = OID.FromString(objectOID);
            // A batch of one OID is passed, so index 0 of the result is the category of this
            // single object.
            var catId = this.SessionJalmeZo.CategoriesManager.GetObjectsCategoryOIDs(new[] { id });
            return this.GetObjectCatigoryIcon(catId[0].ToStringRepresentation());
        }

        public FileContentResult GetObjectCatigoryIcon(string categoryOID)
        {
            var id = OID.FromString(categoryOID);

            var picture = this.SessionJalmeZo.CategoriesManager.GetCategoriesDescription(new[] { id });
            // The content type is always image/jpeg; the stored icon bytes are passed through
            // unchanged.
            return new FileContentResult(picture[0].Icon, "image/jpeg");
        }

        public FileContentResult GetObjectCatigoryIcon16(string categoryOID,  string type)
        {
            var id = OID.FromString(categoryOID);

            var category                       = this.SessionJalmeZo.CategoriesManager.GetCategories(new[] { id });
            // Zero, the enum's default, stays when type is null, empty or matches neither name;
            // CompareTo is case-sensitive, so "CategoryContainer" selects CategoryContainer but
            // "categorycontainer" keeps zero.
            IconManager.IconTypes IconTypesType = 0;
            if (!string.IsNullOrEmpty(type))
            {
                if (type.CompareTo(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.IconTypes.CategoryContainer.ToString()) == 0)
                {
                    IconTypesType = IconManager.IconTypes.CategoryContainer;
                }
                if (type.CompareTo(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.IconTypes.CategoryObjectReference.ToString()) == 0)
                {
                    IconTypesType = IconManager.IconTypes.CategoryObjectReference;
                }
            }

            using (Bitmap iconBitmap = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.GetIcon(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.GetIconIndex(this.SessionJalmeZo, category[0], IconTypesType)).ToBitmap())
            using (Image categoryIcon = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.FixSize(
                iconBitmap,
                new Size(16, 16)))
            {
                // The PNG bytes are copied out before the using blocks dispose the bitmap and the
                // resized image.
                return new FileContentResult(this._ImageToByteArray(categoryIcon), "image/png");
            }
        }

        public byte[] _ImageToByteArray(Image imageIn)
        {
            using (var ms = new MemoryStream())
            {
                imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // ToArray copies the buffer, so the returned bytes stay valid after the stream is
                // disposed.
                return ms.ToArray();
            }
        }

        public Image _ByteArrayToImage(byte[] byteArrayIn)
        {
            // The stream stays open for the image's lifetime, as Image.FromStream requires.
            var ms = new MemoryStream(byteArrayIn);
            return Image.FromStream(ms);
        }
    }
}
