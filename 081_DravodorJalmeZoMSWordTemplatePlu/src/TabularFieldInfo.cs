/*
 * Groups the column settings of one table field with the attribute and category paths of its rows,
 * the target table name and the empty-table flag. Columns are held as dictionary keys, so adding
 * the same settings object twice makes Add throw.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    public class TabularFieldInfo
    {
        private Dictionary<TableFieldSettings, TableFieldSettings> _dict = new Dictionary<TableFieldSettings, TableFieldSettings>();

        public TableFieldSettings[] Fields
        {
            get { return _dict.GetKeyArray(); }
            set { _dict.FillDictionary(value); }
        }

        public String[] AttributeUniqueNames { get; set; }

        public String[] CategoriesUniqueNames { get; set; }

        public String TableName { get; set; }

        public bool RemoveEmptyTable { get; set; }

        public void AddTemplateField(TableFieldSettings field)
        {
            _dict.Add(field, field);
        }
    }
}
