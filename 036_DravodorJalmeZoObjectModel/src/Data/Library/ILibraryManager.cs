/*
 * Fetches barcode settings by attribute tag or by unique category name.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Library {

    public interface ILibraryManager {
        IBarcodeInfo GetAttributeBarcodeInfo(DS.TPropertyTag tag);
        IBarcodeInfo GetCategoryBarcodeInfo(string uniqName);
    }
}
