using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dravodor.AdministratorWizard.UI.NavigationList
{
    /// <summary>
    /// Contains all data of a list item.
    /// </summary>
    public class NavigationListItemInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationListItemInfo"/> class.
        /// </summary>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="uniqueName">Name of the unique.</param>
        /// <param name="image">The image.</param>
        /// <param name="tag">The tag.</param>
        public NavigationListItemInfo(string displayName, string uniqueName, Image image, object tag)
        {
            // Nothing is validated here; any of these values may be null.
            DisplayName = displayName;
            UniqueName = uniqueName;
            Image = image;
            Tag = tag;
        }   
        
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName {get; private set;}

        /// <summary>
        /// Gets or sets the name of the unique.
        /// </summary>
        /// <value>The name of the unique.</value>
        public string UniqueName {get; private set;}

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        public Image Image { get; private set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public object Tag { get; private set; }

        /// <summary>
        /// Creates the list view item from this instance.
        /// </summary>
        /// <param name="imageList">The image list.</param>
        public ListViewItem CreateListViewItem(ImageList imageList)
        {
            // The image list is keyed by UniqueName and shared across items. The first image added
            // under a key is kept, so a later item with the same UniqueName but a different image
            // shows the first one.
            if (!imageList.Images.ContainsKey(UniqueName))
            {
                imageList.Images.Add(UniqueName, Image);
            }

            // The index is read after the optional add, so it holds whether the key was new or
            // already present.
            int imageIndex = imageList.Images.IndexOfKey(UniqueName);
            
            // Tag points back to this info so selection handlers can recover it, and Name lets the
            // list view's items be looked up by UniqueName.
            ListViewItem resultListViewItem = new ListViewItem()
            {
                ImageIndex = imageIndex,
                Text = DisplayName,
                Tag = this,
                Name = UniqueName
            };
            return resultListViewItem;
        }
    }
}
