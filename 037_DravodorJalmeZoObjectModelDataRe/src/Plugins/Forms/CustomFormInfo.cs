/*
 * Holds the description of a plugin form: its context flags, priority, implementing type, icon,
 * names, categories and attribute names, plus a settable help URL, overridden form names and
 * action infos. The two longer constructors chain to the validating one and then set their extra
 * values. CreateInstance builds a new form object from the stored type by reflection. Subclasses
 * read _FormPriority and override UniqueName, Priority and Clone to derive values from extra
 * state.
 */
using System;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	public class CustomFormInfo : IFormInfoOverride, IFormInfoOnlineHelp
	{
		#region Protected attributes
		/// <summary>
		/// Protected and not readonly so that subclasses can inspect the raw value, for example to
		/// detect FormPriority.Automatic, while Priority reports a derived one.
		/// </summary>
		protected FormPriority _FormPriority;
		#endregion

		#region Protected properties
		protected string[] AttributeNames
		{
			get
			{
				return _AttributeNames;
			}
		}

		protected Type FormInstanceType
		{
			get
			{
				return _FormInstanceType;
			}
		}
		#endregion

		public CustomFormInfo(
			FormContext formContext
			, FormPriority formPriority
			, Type formInstanceType
			, string helpURL
			, Image image
			, string uniqueName
			, string name
			, string description
			, string[] categoryNames
			, string[] attributeNames
			, params string[] overridenFormUniqueNames
			) : this(formContext, formPriority, formInstanceType, image, uniqueName, name, description, categoryNames, attributeNames)
		{
			OverridenFromsUniqueNames = overridenFormUniqueNames;
			URL = helpURL;
		}

		public CustomFormInfo(
			FormContext formContext
			, FormPriority formPriority
			, Type formInstanceType
			, Image image
			, string uniqueName
			, string name
			, string description
			, string[] categoryNames
			, string[] attributeNames
			, params string[] overridenFormUniqueNames
			) : this(formContext, formPriority, formInstanceType, image, uniqueName, name, description, categoryNames, attributeNames)
		{
			OverridenFromsUniqueNames = overridenFormUniqueNames;
		}

		public CustomFormInfo(
			FormContext formContext
			, FormPriority formPriority
			, Type formInstanceType
			, Image image
			, string uniqueName
			, string name
			, string description
			, string[] categoryNames
			, params string[] attributeNames
			)
		{
			// Validation happens only in this constructor, and the other two chain to it, so every
			// instance has a non-null unique name and instance type.
			if (uniqueName == null) { throw new ArgumentNullException("uniqueName"); }
			if (formInstanceType == null) { throw new ArgumentNullException("formInstanceType"); }
			// The context is tested as a flag set. Either in-place flag demands IInplaceForm and
			// Wizard separately demands IWindowForm, so a context with both kinds needs a type
			// implementing both. GetInterface matches by the interface's simple name.
			if ((formContext & FormContext.InplaceContainer) != 0 || (formContext & FormContext.Inplace) != 0)
			{
				if (formInstanceType.GetInterface(typeof(IInplaceForm).Name) == null)
				{
					throw new ArgumentException("It must be sub class of IInplaceForm", "formInstanceType");
				}
			}
			if ((formContext & FormContext.Wizard) != 0)
			{
				if (formInstanceType.GetInterface(typeof(IWindowForm).Name) == null)
				{
					throw new ArgumentException("It must be sub class of IWindowForm", "formInstanceType");
				}
			}
			_FormContext = formContext;
			_FormPriority = formPriority;
			_FormInstanceType = formInstanceType;
			_Image = image;
			_UniqueName = uniqueName;
			_Name = name;
			_Description = description;
			_CategoryNames = categoryNames;
			_AttributeNames = attributeNames;
		}

		#region Private attributes
		private readonly FormContext _FormContext;
		private readonly Type _FormInstanceType;
		private readonly Image _Image;
		private readonly string _Name;
		private readonly string _UniqueName;
		private readonly string _Description;
		private readonly string[] _CategoryNames;
		private readonly string[] _AttributeNames;
        private string _URL;
        private IActionInfo[] _ActionInfos;
		#endregion

		public virtual FormContext Context
		{
			get
			{
				return _FormContext;
			}
		}

		public virtual FormPriority Priority
		{
			get
			{
				return _FormPriority;
			}
		}

		public virtual IForm CreateInstance()
		{
			// Assembly.CreateInstance calls the stored type's public parameterless constructor, so
			// a type without one throws here. A type that does not implement IForm fails the cast.
			return (IForm)_FormInstanceType.Assembly.CreateInstance(_FormInstanceType.FullName);
		}

		public Image Icon
		{
			get
			{
				return _Image;
			}
		}

		public virtual string UniqueName
		{
			get
			{
				return _UniqueName;
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
		}

		public string Description
		{
			get
			{
				return _Description;
			}
		}

		public string[] CategoryNames
		{
			get
			{
				return _CategoryNames;
			}
		}

		/// <summary>
		/// The category name is ignored; every category gets the same attribute array.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return _AttributeNames;
		}

		public virtual IFormInfo Clone()
		{
			// Only the values taken by the validating constructor are passed on; URL, overridden
			// names and action infos are left unset on the copy.
			return new CustomFormInfo(_FormContext, _FormPriority, _FormInstanceType, _Image, _UniqueName, _Name, _Description, _CategoryNames, _AttributeNames);
		}

		public override string ToString()
		{
			return $"Name: {Name};UniqueName: {UniqueName}";
		}

		public virtual string[] OverridenFromsUniqueNames { get; set; }

		public string URL
		{
			get
			{
				return _URL;
			}
			set
			{
				_URL = value;
			}
		}

        public IActionInfo[] ActionInfos
        {
            get { return _ActionInfos; }
        }

        /// <summary>
        /// Shares _ActionInfos with the read-only ActionInfos. XmlIgnore keeps XmlSerializer from
        /// handling it, so this setter is where code assigns the actions.
        /// </summary>
        [XmlIgnore]
        public IActionInfo[] CustomFormInfoActionInfos
        {
            get { return _ActionInfos; }
            set { _ActionInfos = value; }
        }
    }
}
