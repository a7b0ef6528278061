/*
 * Pairs a data-layer property value with a flag telling whether that value exists.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data {
    using System.Windows.Forms;
    using System.Resources;


    public interface IPropertyValueHolder {
      bool Exists { get; }
        DS.PropertyValue Property { get; }
    }
}
