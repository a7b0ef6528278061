/*
 * Describes a commands extension by its unique name, display name, description, icon, category
 * names and attribute names, and creates the extension on demand from a stored type. Create builds
 * a new instance from the type's full name on each call. The action list is held in one field that
 * is null until it is set through CustomCommandsExtensionActionInfos; ActionInfos reads it back.
 */
using System;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    public class CommandsExtensionInfo : ICommandsExtensionInfo
    {
        #region Fields

        private readonly Type _FormInstanceType;
        private readonly Image _Icon;
        private readonly string _UniqueName;
        private readonly string _Name;
        private readonly string _Description;
        private readonly string[] _CategoryNames;
        private readonly string[] _AttributeNames;
        private IActionInfo[] _ActionInfos;

        #endregion end Fields

        #region Constructors

        /// <summary>
        /// Only formInstanceType and uniqueName are checked for null; the other arguments,
        /// including the arrays, are stored as given.
        /// </summary>
        public CommandsExtensionInfo(Type formInstanceType, string uniqueName, string name, string description, Image icon, string[] categoryNames, params string[] attributeNames)
        {
            if (uniqueName == null)
            {
                throw new ArgumentNullException("uniqueName");
            }
            if (formInstanceType == null)
            {
                throw new ArgumentNullException("formInstanceType");
            }
            _FormInstanceType = formInstanceType;
            _UniqueName = uniqueName;
            _Name = name;
            _Description = description;
            _Icon = icon;
            _CategoryNames = categoryNames;
            _AttributeNames = attributeNames;
        }

        #endregion end Constructors

        #region Properties

        protected string[] AttributeNames
        {
            get { return _AttributeNames; }
        }

        protected Type FormInstanceType 
        {
            get { return _FormInstanceType; }
        }

        public Image Icon
        {
            get { return _Icon; }
        }

        public string UniqueName
        {
            get { return _UniqueName; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Description
        {
            get { return _Description; }
        }

        public string[] CategoryNames
        {
            get { return _CategoryNames; }
        }

        public ICommandsExtension Create()
        {
            // Assembly.CreateInstance needs a public parameterless constructor and returns null if
            // the type is not found. The cast throws InvalidCastException if the type does not
            // implement ICommandsExtension.
            return (ICommandsExtension)_FormInstanceType.Assembly.CreateInstance(_FormInstanceType.FullName);
        }

        /// <summary>
        /// The category name is ignored: every category gets the same attribute-name array that was
        /// passed to the constructor.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return _AttributeNames;
        }

        public IActionInfo[] ActionInfos
        {
            get { return _ActionInfos; }
        }

        /// <summary>
        /// XmlIgnore keeps this settable alias out of XML serialization; it reads and writes the
        /// same field that ActionInfos returns.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IActionInfo[] CustomCommandsExtensionActionInfos 
        {
            get { return _ActionInfos; }
            set { _ActionInfos = value; }
        }

        #endregion end Properties
    }
}
