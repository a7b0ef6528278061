/*
 * Describes how one attribute is shown as a grid column: caption, image, order, sort, width
 * limits, cell style, visibility, back colour, alignment and value format. IFieldSettings2 adds an
 * AttributeDescription2, a write-only changer sets it, and ISubFieldSettings adds sequence field
 * names and a kind.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
  public enum DisplayFlags
  {
    None = 0,
    Text = 1,
    /// <summary>
    /// Text and Icon use separate bits, so the combined value 3 means both are shown.
    /// </summary>
    Icon = 2,
  }

  public enum ColumnSizeMode
  {
    None,
    Fill
  }


  public interface IFieldSettings
  {
    IAttributeDescriptionHolder Attribute { get; }

    Image DisplayImage { get; set; }

    DisplayFlags DisplayFlags { get; set; }

    string DisplayName { get; set; }

    int DisplayIndex { get; set; }

    SortOrder SortOrder { get; set; }

    int SortIndex { get; set; }

    int Width { get; set; }

    int MinimumWidth { get; set; }

    DataGridViewCellStyle Style { get; }

    bool Visible { get; set; }

    bool Resizable { get; set; }

    Color? BackColor { get; set; }

    System.Windows.Forms.VisualStyles.ContentAlignment Alignment { get; set; }

    string ValueFormat { get; set; }
  }

  public interface IFieldSettings2 : IFieldSettings
  {
    AttributeDescription2 AttributeDescription2 { get; }
  }

  public interface IFieldSettingsChanger
  {
    /// <summary>
    /// This property is set-only, so a holder of this interface can replace the description but
    /// cannot read it back.
    /// </summary>
    AttributeDescription2 AttributeDescription2 { set; }
  }

  public interface ISubFieldSettings : IFieldSettings
  {
    string[] SequenceFieldNames { get; }

    string Kind { get; }

    int KindType { get; }
  }
}
