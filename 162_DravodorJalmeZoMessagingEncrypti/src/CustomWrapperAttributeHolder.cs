/*
 * Lightweight attribute description that carries only a fixed name, a property tag and,
 * optionally, a contained category. It lets these values be handed to code that expects
 * IAttributeDescriptionHolder. Name, DisplayName and ToString all return the string given at
 * construction, and ViewCategory is always null.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using DS;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    class CustomWrapperAttributeHolder : IAttributeDescriptionHolder, ISessionHolder
    {
        /// <summary>
        /// Both constructors assign this field, so it holds whatever name the caller passed, null
        /// included.
        /// </summary>
        private readonly string _Name = string.Empty;
        private readonly TPropertyTag _Tag;
        private readonly ICategoryDescriptionHolder _CategoryDescriptionHolder;

        /// <summary>
        /// The two-argument form leaves the category field unassigned, so ContainedCategory returns
        /// null for holders built this way.
        /// </summary>
        public CustomWrapperAttributeHolder(string name, TPropertyTag tag)
        {
            _Name = name;
            _Tag = tag;
        }

        public CustomWrapperAttributeHolder(string name, TPropertyTag tag, ICategoryDescriptionHolder categoryDescriptionHolder)
        {
            _Name = name;
            _Tag = tag;
            _CategoryDescriptionHolder = categoryDescriptionHolder;
        }

        #region IAttributeDescriptionHolder Members

        public ICategoryDescriptionHolder AttributeCategory
        {
            get { throw new System.NotImplementedException("The method or operation is not implemented."); }
        }

        public ApplicationServer.ObjectDataManagment.Categories.AttributeDescription AttributeDescription
        {
            get { throw new System.NotImplementedException("The method or operation is not implemented."); }
        }

        public ICategoryDescriptionHolder ContainedCategory
        {
            get { return _CategoryDescriptionHolder; }
        }

        /// <summary>
        /// DisplayName and Name read the same field, so the caption shown is always the raw name.
        /// </summary>
        public string DisplayName
        {
            get { return _Name; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public ICategoryDescriptionHolder ParentCategory
        {
            get { throw new System.NotImplementedException("The method or operation is not implemented."); }
        }

        public ICategoryDescriptionHolder OriginalParentCategory
        {
            get { throw new System.NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Returns the tag given at construction, which identifies the property this wrapper stands
        /// for.
        /// </summary>
        public DS.TPropertyTag Tag
        {
            get { return _Tag; }
        }

        public ICategoryDescriptionHolder ViewCategory
        {
            get 
            {
                return null;
            }
        }

        #endregion

        #region IHolder Members

        public ApplicationServer.ObjectDataManagment.Categories.AttributeFormat Format
        {
            get { throw new System.NotImplementedException("The method or operation is not implemented."); }
        }

        public IJalmeZoSession Session
        {
            get { throw new System.NotImplementedException("The method or operation is not implemented."); }
        }

        public IObjectHolder OpenObject()
        {
            throw new System.NotImplementedException();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Returns the name, so list and combo controls that render items through ToString show it
        /// as the caption.
        /// </summary>
        public override string ToString()
        {
            return _Name;
        }
    }
}
