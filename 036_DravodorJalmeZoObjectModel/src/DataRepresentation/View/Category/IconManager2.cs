/*
 * Keeps one shared WinForms ImageList of category icons and a matching table of Icon objects, and
 * hands out image indexes per server, category and icon type. Icon bytes come from the session's
 * CategoriesManager and are decoded by IconManager. They are resized to the list's image size and
 * tinted or overlaid by icon type, then appended to the list or written over an existing slot. A
 * nested dictionary caches each assigned index so repeated lookups skip loading. The lock guards
 * the caches and the image updates made by index lookups and SetSize, and SetSize rebuilds the
 * list and empties the index cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    public static class IconManager2
    {
        #region Fields
        /// <summary>
        /// Server GUID string -&gt; category OID -&gt; icon type -&gt; index into ImageList;
        /// entries are cleared when SetSize rebuilds the ImageList.
        /// </summary>
        static Dictionary<string, Dictionary<OID, Dictionary<IconManager.IconTypes, int>>>
            _SessionNameOnCategoryNameOnIconIndex =
                new Dictionary<string, Dictionary<OID, Dictionary<IconManager.IconTypes, int>>>();
        static System.Drawing.Color _BackColor = System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xFF);
        static readonly object _Lock = new object();
        #endregion

        #region Static Methods
        /// <summary>
        /// Overlay drawn in the bottom-left corner of reference-type icons; it is loaded again on
        /// every _Initialize.
        /// </summary>
        static System.Drawing.Bitmap _BitmapObjectReference;
        static System.Windows.Forms.ImageList _ImageList;
        public static System.Windows.Forms.ImageList ImageList
        {
            [DebuggerStepThrough]
            get { return _ImageList; }
        }

        /// <summary>
        /// Keyed by the same index as the ImageList image: keys 0 to 3 are the defaults from
        /// _Initialize, and later keys are written by _SetIcon.
        /// </summary>
        static Dictionary<int, System.Drawing.Icon> _Icons = new Dictionary<int, System.Drawing.Icon>();
        public static System.Drawing.Icon GetIcon(int index)
        {
            // _Lock is shared with _GetIconIndex and SetSize, so reads of _Icons
            // see completed updates.
            lock (_Lock)
            {

                System.Drawing.Icon icon;
                // An index that was never filled throws IndexOutOfRangeException instead of
                // returning null.
                if (!_Icons.TryGetValue(index, out icon))
                    throw new IndexOutOfRangeException();

                return icon;
            }
        }

        static IconManager2()
        {
            // The image size is 16 by 16 until SetSize is called.
            _Initialize(new System.Drawing.Size(16, 16));
        }

        /// <summary>
        /// Builds a fresh ImageList and adds the four default icons in a fixed order, so their list
        /// positions 0 to 3 equal their keys in _Icons. Resources are read from the assembly of
        /// IconManager, with names resolved relative to its namespace.
        /// </summary>
        static void _Initialize(System.Drawing.Size size)
        {
            _ImageList = new System.Windows.Forms.ImageList();
            _ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            _ImageList.ImageSize = size;
            // Magenta pixels are treated as transparent by the list.
            _ImageList.TransparentColor = System.Drawing.Color.Magenta;

            _BitmapObjectReference = new System.Drawing.Bitmap(typeof(IconManager), "Icons.ObjectReference.bmp");

            _Icons[0] = new System.Drawing.Icon(typeof(IconManager), "Icons.DefaultCategoryIcon.ico");
            ImageList.Images.Add(_Icons[0]);

            _Icons[1] = new System.Drawing.Icon(typeof(IconManager), "Icons.DefaultCategoryContainerIcon.ico");
            ImageList.Images.Add(_Icons[1]);

            _Icons[2] = new System.Drawing.Icon(typeof(IconManager), "Icons.DefaultCategoryObjectReference.ico");
            ImageList.Images.Add(_Icons[2]);

            _Icons[3] = new System.Drawing.Icon(typeof(IconManager), "Icons.tree_refresh.ico");
            ImageList.Images.Add(_Icons[3]);
        }

        public static void SetSize(System.Drawing.Size size)
        {
            lock (_Lock)
            {
                // Builds a new ImageList and drops all cached bitmaps; the per-server index map is
                // cleared as well, so indexes are assigned again against the new list.
                _SessionNameOnCategoryNameOnIconIndex.Clear();
                _Initialize(size);
            }
        }

        /// <summary>
        /// Hintergrundfarbe, die getempelt wird.
        /// </summary>
        /// <remarks> 
        /// <para>Der Wert kann nicht null sein. 
        /// Er wird initially <c>Color.FromArgb(0xFF, 0xFF, 0xFF)</c> gesetzt.
        /// </para>
        /// </remarks>
        public static System.Drawing.Color BackColor
        {
            [DebuggerStepThrough]
            get { return _BackColor; }
            // Read only inside LoadIcon, so a new value affects icons loaded afterwards, not those
            // already in the list.
            set { _BackColor = value; }
        }
        #endregion

        /// <summary>
        /// get the Index of the category in iconimagelist
        /// </summary>
        /// <remarks>this method could load the icon from database for the first time</remarks>
        public static int GetIconIndex(IJalmeZoSession serverContextHolder, OID categoryOID)
        {
            // Wraps one OID as a batch of one; an index that is already cached is returned without
            // reloading.
            return _GetIconIndex(serverContextHolder, new OID[] { categoryOID }, false)[0];
        }

        public static void ReloadIcon(IJalmeZoSession serverContextHolder, params OID[] categoryOIDs)
        {
            // Passing true reloads each cached icon into its existing slot, so controls holding
            // that index show the new image; only the CategoryObject type is touched.
            _GetIconIndex(serverContextHolder, categoryOIDs, true);
        }

        static int[] _GetIconIndex(IJalmeZoSession serverContextHolder, OID[] categoryOIDs, bool changeIfExist)
        {

            ICategoryDescriptionHolder[] descriptions = serverContextHolder.CategoriesManager.GetCategories(categoryOIDs);

            // Gives one result per returned description; a null description or a category without
            // icon bytes gets 0, the first default icon, and nothing is cached for it.
            int[] result = new int[descriptions.Length];
            for (int i = 0; i < descriptions.Length; i++)
                result[i] =
                    descriptions[i] != null && descriptions[i].Category.Icon != null
                        ? _GetIconIndex(serverContextHolder, descriptions[i].Id, descriptions[i].Category.Icon,
                            IconManager.IconTypes.CategoryObject, changeIfExist)
                        : 0;

            return result;

        }

        public static int GetIconIndex(IJalmeZoSession serverContextHolder, OID categoryOID, byte[] icon, IconManager.IconTypes type)
        {
            return _GetIconIndex(serverContextHolder, categoryOID, icon, type, false);
        }

        static int _GetIconIndex(IJalmeZoSession serverContextHolder, OID categoryOID, byte[] icon, IconManager.IconTypes type, bool changeIfExist)
        {

            int iconIndex;

            lock (_Lock)
            {

                Dictionary<OID, Dictionary<IconManager.IconTypes, int>> categoryNameOnIconIndex;
                // Servers are told apart by the string form of ServerGUID, and OIDs are compared
                // with the ApplicationServer comparer, not default equality.
                if (!_SessionNameOnCategoryNameOnIconIndex.TryGetValue(serverContextHolder.ServerGUID.ToString(), out categoryNameOnIconIndex))
                {
                    categoryNameOnIconIndex =
                        new Dictionary<OID, Dictionary<IconManager.IconTypes, int>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    _SessionNameOnCategoryNameOnIconIndex.Add(serverContextHolder.ServerGUID.ToString(), categoryNameOnIconIndex);
                }

                Dictionary<IconManager.IconTypes, int> iconIndexDictionary;
                if (!categoryNameOnIconIndex.TryGetValue(categoryOID, out iconIndexDictionary))
                {
                    iconIndexDictionary = new Dictionary<IconManager.IconTypes, int>();
                    categoryNameOnIconIndex.Add(categoryOID, iconIndexDictionary);
                }

                // Example: with only the four defaults in the list, the first call for a category
                // appends image 4 (Count 5 minus 1) and caches it. A later call returns 4 without
                // reading the bytes, unless changeIfExist makes LoadIcon rewrite slot 4.
                if (iconIndexDictionary.TryGetValue(type, out iconIndex))
                {
                    if (changeIfExist)
                        LoadIcon(icon, type, iconIndex);
                }
                else
                {
                    // Whatever LoadIcon returns is cached, including its fallback for null bytes
                    // or a failure, so that category keeps the fallback index until it is reloaded
                    // or SetSize clears the cache.
                    iconIndex = LoadIcon(icon, type, null);
                    iconIndexDictionary[type] = iconIndex;
                }
            }

            return iconIndex;

        }

        public static int GetIconIndex(IJalmeZoSession serverContextHolder, ICategoryDescriptionHolder category, IconManager.IconTypes type)
        {
            // A null category maps to index 0.
            if (category == null)
                return 0;

            return GetIconIndex(serverContextHolder, category.Id, category.Category.Icon, type);
        }

        /// <summary>
        /// Returns the decoded bitmap as it is, with no resizing or effects, and leaves the
        /// ImageList untouched.
        /// </summary>
        public static System.Drawing.Bitmap LoadIcon(ICategoryDescriptionHolder categoryDescriptionHolder)
        {
            return IconManager.LoadNativeIcon(categoryDescriptionHolder.Category.Icon);
        }

        /// <summary>
        /// A null iconIndex means append a new image, and a value means overwrite that slot. Any
        /// exception is swallowed, and the numeric value of type is then returned as the index.
        /// </summary>
        static int LoadIcon(byte[] icon, IconManager.IconTypes type, int? iconIndex)
        {
            try
            {
                if (icon == null)
                    return (int)type;

                // A replacement slot must already exist in _Icons; otherwise the throw lands in
                // the catch and the fallback index is returned.
                if (iconIndex != null && _Icons.Count <= iconIndex)
                    throw new IndexOutOfRangeException();

                System.Drawing.Bitmap bmp = IconManager.LoadNativeIcon(icon);
                // The bitmap is resized to the current ImageList image size before any drawing, so
                // the overlay position below uses the final height.
                bmp = FixSize(bmp) as System.Drawing.Bitmap;

                //die Indizes der Icons im TreeView werden durch die hier vorgenommenen
                //Veränderungen an den ImageList-Items nicht gestõrt, da an deren 
                //relativen Positionen festgehalten wird.
                var AddChange = new SynchronizeInvoker.VoidInvoker(delegate
                {
                    IconManager.FixTransparency(bmp, BackColor);

                    if (iconIndex == null)
                        ImageList.Images.Add(bmp);
                    else
                        ImageList.Images[iconIndex.Value] = bmp;
                });

                // Only the three listed types write into the ImageList. The container variant has
                // its alpha halved first, and the reference variant has the overlay drawn before
                // the write.
                switch (type)
                {
                    case IconManager.IconTypes.CategoryContainer:
                        //massive TransparenzrАЁЙнckung um sich von dem normalen Icon zu unterscheiden
                        IconManager.MultiplyAlphaChannel(bmp, 0.5f);
                        AddChange();
                        break;
                    case IconManager.IconTypes.CategoryObject:
                        AddChange();
                        break;
                    case IconManager.IconTypes.CategoryObjectReference:
                        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp))
                        {
                            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

                            // The overlay sits at x 0 and y equal to bitmap height minus overlay
                            // height; for a 16-pixel icon and an 8-pixel overlay that is row 8.
                            graphics.DrawImage(_BitmapObjectReference, 0, bmp.Height - _BitmapObjectReference.Height);
                        }
                        AddChange();
                        break;
                }

                // Runs after AddChange and before _SetIcon turns the bitmap into the Icon.
                bmp.MakeTransparent();

                if (iconIndex != null)
                {
                    _SetIcon(iconIndex.Value, bmp);
                    return iconIndex.Value;
                }
                else
                {
                    // After an append the new image is the last one, so its index is Count minus
                    // 1.
                    _SetIcon(ImageList.Images.Count - 1, bmp);
                    return ImageList.Images.Count - 1;
                }
            }
            catch
            {
            }
            return (int)type;
        }

        static System.Drawing.Image FixSize(System.Drawing.Image bitmap)
        {
            // Uses the image size of the current ImageList, which SetSize may have changed.
            return IconManager.FixSize(bitmap, _ImageList.ImageSize);
        }

        [DllImport("user32.dll")]
        static extern bool DestroyIcon(IntPtr hIcon);

        static void _SetIcon(int index, System.Drawing.Bitmap bmp)
        {
            // GetHicon allocates an unmanaged icon handle that Icon.FromHandle does not take
            // ownership of, hence the explicit DestroyIcon.
            IntPtr hIcon = bmp.GetHicon();
            try
            {
                // The clone owns its own handle; a replaced icon may still be held by a caller of
                // GetIcon, so it is left to the garbage collector.
                using (System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(hIcon))
                    _Icons[index] = (System.Drawing.Icon)icon.Clone();
            }
            finally
            {
                // DestroyIcon is imported from user32, so it is called only on Win32NT platforms.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    DestroyIcon(hIcon);
            }
        }
    }
}
