/*
 * Describes one column of a table field: its attribute, names, display order, sort, width,
 * visibility and value format. XmlSerializer writes only the plain members; the attribute holder,
 * image, style, colour and alignment are XmlIgnore, so after loading Attribute is null while Name
 * and DisplayName keep the copies taken from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ObjectModel;

using System.Xml.Serialization;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    /// <summary>
    /// The class inherits object equality, so as a dictionary key in TabularFieldInfo each instance
    /// is compared by reference, not by its values.
    /// </summary>
    public class TableFieldSettings : IFieldSettings
    {
        private DataGridViewCellStyle _DataGridViewStyle = new DataGridViewCellStyle();

        IAttributeDescriptionHolder _Attribute;

        [XmlIgnore]
        public IAttributeDescriptionHolder Attribute
        {
            get { return _Attribute; }

            set
            {
                // Copying the names here keeps them through serialization even though Attribute
                // itself is skipped. A null value throws on the dereference.
                _Attribute = value;
                DisplayName = _Attribute.DisplayName;
                Name = _Attribute.Name;
            }
        }

        [XmlIgnore]
        public Image DisplayImage { get; set; }

        public DisplayFlags DisplayFlags { get; set; }

        public String DisplayName { get; set; }

        public String Name { get; set; }

        public Int32 DisplayIndex { get; set; }

        public System.Windows.Forms.SortOrder SortOrder { get; set; }

        public Int32 SortIndex { get; set; }

        public Int32 Width { get; set; }

        public Int32 MinimumWidth { get; set; }

        [XmlIgnore]
        public DataGridViewCellStyle Style
        {
            get { return _DataGridViewStyle; }
        }

        public Boolean Visible { get; set; }

        /// <summary>
        /// Defaults to true, so a column read from XML without this element stays resizable.
        /// </summary>
        private bool _Resizable = true;

        public Boolean Resizable
        {
            get { return _Resizable; }
            set { _Resizable = value; }
        }

        [XmlIgnore]
        public Color? BackColor { get; set; }

        [XmlIgnore]
        public System.Windows.Forms.VisualStyles.ContentAlignment Alignment { get; set; }

        public String ValueFormat { get; set; }

        public String[] CategoryUniqueNames { get; set; }

        public String[] AttributeUniqueNames { get; set; }
    }
}
