/*
 * Builds one shared image list of 16 by 16 icons for a view tree. The static constructor loads a
 * fixed set of status images first. GetImageIndex then appends category icons on demand, one per
 * server and category name, copied from IconManager's list. Callers bind controls to the ImageList
 * property and use the indexes GetImageIndex returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm
{
  internal static class ImageManager
  {
    #region Конструктор

    static ImageManager()
    {
      _ImageList = new ImageList();
      // Every image is resized to match the ImageList default ImageSize of 16 by 16, and its
      // transparency is fixed against IconManager.BackColor.
      Size iconSize = new Size(16, 16);

      // The order of these thirteen adds fixes indexes 0 to 12 that callers rely on; for example
      // AttachmentImageIndex, 12, is the paper clip added last. Inserting or removing a line
      // shifts every later index.
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageUnknown, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageNotDelivered, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageNotExamined, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageTimedOut, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageExecuting, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageExecuted, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageClosed, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageNotExaminedAndTimedOut, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageClosed, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageRemovePoint, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageDeleteGray, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageDeleteGray, iconSize), IconManager.BackColor));
      _ImageList.Images.Add(IconManager.FixTransparency(IconManager.FixSize(Resources.ImageAttachOutloock, iconSize), IconManager.BackColor));
    }

    #endregion

    #region Поля, свойства (static)

    /// <summary>
    /// Набор изображений для дерева представлений.
    /// </summary>
    private static ImageList _ImageList;

    /// <summary>
    /// Index of the attachment (paper clip) image, the last one added above.
    /// </summary>
    internal const int AttachmentImageIndex = 12;

    /// <summary>
    /// Возвращает набор изображений.
    /// </summary>
    internal static ImageList ImageList
    {
      get
      {
        return _ImageList;
      }
    }

    #endregion

    #region Методы (static)

    #region Получение кэшированного изображения

    /// <summary>
    /// Загружает изображение объекта из кэша.
    /// </summary>
    /// <param name="session">Сессия с сервером.</param>
    /// <param name="category">Категория, для которой загружается изображение.</param>
    /// <param name="iconTypes">Тип категории, для которой необходимо получить изображение из кэша.</param>
    /// <returns>Изображение объекта.</returns>
    internal static int GetImageIndex(IJalmeZoSession session, ICategoryDescriptionHolder category,
      IconManager.IconTypes iconTypes)
    {
      // A null category gets index 0, the first image added, built from Resources.ImageUnknown.
      if (category == null)
        return 0;

      // The key joins the server GUID text and the category name, so one category name on two
      // servers gets two entries. IndexOfKey returns -1 while no entry has that key.
      Int32 index = ImageList.Images.IndexOfKey(session.ServerGUID.ToString() + category.Name);
      if (index == -1)
      {
        // Runs once per key, so iconTypes only matters on the first call for a given server and
        // category. Later calls return the cached image whatever type they pass.
        ImageList.Images.Add(session.ServerGUID.ToString() + category.Name, IconManager.ImageList.Images[IconManager.GetIconIndex(session, category, iconTypes)]);
        index = ImageList.Images.IndexOfKey(session.ServerGUID.ToString() + category.Name);
      }
      return index;
    }

    #endregion
    #endregion
  }
}
