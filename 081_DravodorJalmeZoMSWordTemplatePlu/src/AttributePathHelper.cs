/*
 * Describes one attribute together with its full path string, and carries that data without being
 * tied to a live object. The copy constructor takes its values from any other
 * IAttributeDescriptionHolder, and every interface member after that is a plain stored property.
 * Opening an object is refused. The path is left out of XML serialization, so a deserialized
 * instance has the descriptive members but no path until one is assigned.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView;
using System.ComponentModel;
using Dravodor.TemplateLibrary;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    public class AttributePathHelper : IAttributeDescriptionHolder, ISessionHolder
    {
        IJalmeZoSession _session;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, and this one leaves every member
        /// at its default.
        /// </summary>
        public AttributePathHelper()
        {

        }

        /// <summary>
        /// Copies the path and nine members from the source holder. Name and ParentCategory are not
        /// taken from it and stay null until they are set separately.
        /// </summary>
        public AttributePathHelper(IAttributeDescriptionHolder attribute, String attributeFullPath)
        {
            this.AttributeFullPath = attributeFullPath;

                AttributeCategory = attribute.AttributeCategory;

                AttributeDescription = attribute.AttributeDescription;

                ContainedCategory = attribute.ContainedCategory;

                DisplayName = attribute.DisplayName;

                OriginalParentCategory = attribute.OriginalParentCategory;

                Session = attribute.Session;

                ViewCategory = attribute.ViewCategory;

                Tag = attribute.Tag;
                Format = attribute.Format;

           
        }
        #region IAttributeDescriptionHolder Members

        public ICategoryDescriptionHolder AttributeCategory
        {
            get;
            set;
        }

        public AttributeDescription AttributeDescription
        {
            get;
            set;
        }

        public ICategoryDescriptionHolder ContainedCategory
        {
            get;
            set;
        }

        public string DisplayName
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public ICategoryDescriptionHolder ParentCategory
        {
            get;
            set;
        }

        public ICategoryDescriptionHolder OriginalParentCategory
        {
            get;
            set;
        }

        public DS.TPropertyTag Tag
        {
            get;
            set;
        }

        public ICategoryDescriptionHolder ViewCategory
        {
            get;
            set;
        }

        #endregion

        #region IAttributeDescriptionHolder Members


        public  Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat Format
        {
            get;
            set;
        }

        #endregion

        #region IObjectHolder Members

        /// <summary>
        /// Throws NotSupportedException on every call, so callers cannot reach an object through
        /// this holder.
        /// </summary>
        public IObjectHolder OpenObject()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ISessionHolder Members

        public IJalmeZoSession Session
        {
            get { return _session; }
            set { _session = value; }
        }

        #endregion
        /// <summary>
        /// Because of XmlIgnore, the path is not written by XmlSerializer and is not restored when
        /// the data is read back; it has to be assigned again afterwards.
        /// </summary>
        [XmlIgnore]
        public String AttributeFullPath
        {
            get;
            set;
        }
    }
}
