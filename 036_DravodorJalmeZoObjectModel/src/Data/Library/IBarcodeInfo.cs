/*
 * Read-only barcode settings for an attribute or category: names, classes, description, node mask,
 * bookmark and an optional single-use flag.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Library {

    public interface IBarcodeInfo {
        string UniqName { get; }
        string DisplayName { get; }
        string AddClass { get; }
        string PrintClass { get; }
        string BarCodeDsc { get; }
        string NodeMask { get; }
        string Bookmark { get; }
        DS.OptionalBool OnlyOne { get; }        
    }
}
