/*
 * Holds one template field binding: the attribute and category paths of a value, its formatting
 * flags, and the template field names filled with it. Names are stored as dictionary keys that map
 * to themselves, so each name appears at most once.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    public class FieldInfo
    {
        private Dictionary<String, string> _dict = new Dictionary<string, string>();

        public string[] TemplateFieldNames
        {
            get { return _dict.GetKeyArray(); }
            set { _dict.FillDictionary(value); }
        }

        public String CustomFormat { get; set; }

        public Boolean NumbersInWords { get; set; }

        public Boolean InsertCurrencySymbol { get; set; }

        public String[] AttributeUniqueNames { get; set; }
        public String[] CategoriesUniqueNames { get; set; }

        /// <summary>
        /// Dictionary.Add throws on a name that is already present, while removing an absent name
        /// does nothing.
        /// </summary>
        public void AddTemplateField(String name)
        {
            _dict.Add(name, name);
        }
        public void RemoveTemplateField(String name)
        {
            if (_dict.ContainsKey(name))
            {
                _dict.Remove(name);
            }
        }

        public FieldInfo()
        {
        }
    }
}
