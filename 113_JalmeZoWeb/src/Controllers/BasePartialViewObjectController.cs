using System.Collections.Generic;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using DS;

namespace JalmeZo.Web.Controllers
{
    /// <summary>
    /// The base class for partial view (containers) controllers
    /// </summary>
    public abstract class BasePartialViewObjectController : IPartialViewObjectController
    {
        /// <summary>
        /// Gets the associated form info object
        /// </summary>
        protected readonly IFormInfo _ViewFormInfo;

        /// <summary>
        /// Gets the application controller
        /// </summary>
        protected readonly ApplicationController _ApplicationController;

        /// <summary>
        /// Gets the partial form model
        /// </summary>
        protected readonly PartialFormModel _PartialFormModel;

        /// <summary>
        /// Creates instance of <see cref="BasePartialViewObjectController"/>
        /// </summary>
        /// <param name="formInfo">the assocaited form info</param>
        /// <param name="applicationController">the application controller</param>
        /// <param name="partialFormModel">the partial form model</param>
        protected BasePartialViewObjectController(IFormInfo formInfo, ApplicationController applicationController,
            PartialFormModel partialFormModel)
        {
            // Base for form part controllers. Each instance stores its values in the shared model
            // under its own UniqueName, so two parts with the same unique name share one
            // dictionary.
            _ViewFormInfo = formInfo;
            _ApplicationController = applicationController;
            _PartialFormModel = partialFormModel;
            //ocheckování existence dictionary
            if (!_PartialFormModel.PartialProperties.ContainsKey(UniqueName))
            {
                _PartialFormModel.PartialProperties[UniqueName] = new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Fires before the view is loaded
        /// </summary>
        public virtual void BeforeLoad()
        {
        }

        /// <summary>
        /// Fires immediately after the view has been loaded
        /// </summary>
        public virtual void AfterLoad()
        {
        }

        /// <summary>
        /// Fires before the view is saved
        /// </summary>
        public virtual void BeforeSave()
        {
        }

        /// <summary>
        /// Fires immediately after the view has been saved
        /// </summary>
        public virtual void AfterSave()
        {
        }

        /// <summary>
        /// Gets the unique identifier for the view
        /// </summary>
        public virtual string UniqueName
        {
            get { return _ViewFormInfo.UniqueName; }
        }

        /// <summary>
        /// Stores the value to dictionary by <paramref name="valueName"/> for the property tag attribute value from ObjektHolder.
        /// </summary>
        /// <param name="valueName">Value name</param>
        /// <param name="tag">the property value to be retrieved from ObjectHolder</param>
        protected void _GetValueFromObjectHolder(string valueName, TPropertyTag tag)
        {
            // Reads the attribute through the holder's tag indexer; a tag missing from the holder
            // fails here.
            var getValue = PartialFormModel.GetJSONValue(_PartialFormModel.ObjectHolder, _PartialFormModel.ObjectHolder[tag].Attribute);
            _SaveValue(valueName, getValue);
        }

        /// <summary>
        /// Sets the value stored in dictionary by <paramref name="valueName"/> to the ObjectHolder to a property with the tag <paramref name="tag"/>
        /// </summary>
        /// <param name="valueName">Value name</param>
        /// <param name="tag">the tag to be set</param>
        protected void _SetValueToObjectHolder(string valueName, TPropertyTag tag)
        {
            var value = _PartialFormModel.GetPartialPropertyValue(UniqueName, valueName);
            // Keeps the default format when the property has no attribute, so SetProperty still
            // gets a value instead of a null dereference.
            var format = default(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat);
            if (_PartialFormModel.ObjectHolder[tag].Attribute != null)
	            format = _PartialFormModel.ObjectHolder[tag].Attribute.Format;
            PartialFormModel.SetProperty(_PartialFormModel.ObjectHolder, tag, format, value);
        }

        /// <summary>
        /// Stores the value to dictionary by <paramref name="valueName"/>.
        /// </summary>
        /// <param name="valueName">value name</param>
        /// <param name="value">the value</param>
        protected void _SaveValue(string valueName, object value)
        {
            _PartialFormModel.SetPartialPropertyValue(UniqueName, valueName, value);
        }
    }
}
