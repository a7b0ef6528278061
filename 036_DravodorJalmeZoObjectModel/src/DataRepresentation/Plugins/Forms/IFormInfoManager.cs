namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	/// <summary>
	/// Provides access to informations about forms. Plugin instance
	/// for this interface is only one and can be obtained as registered
	/// extension for JalmeZo FormManager [Tag: JalmeZoFormManager, Name: FormManagerPlugin].
	/// </summary>
	public interface IFormInfoManager : IPluginManagerBase
	{
		/// <summary>
		/// Return form informations about all supported forms.
		/// </summary>
		/// <param name="formContext">If different from FormContext.Undefined, 
		/// return informations which best matches this value.</param>
        /// <param name="includeParentCategories">If true, returned array is sorted as: forms for exact specified categories, forms for categories parent, 
        /// forms for categories parents parent, forms for Objects. if false, returned array contains only forms explicitely linked to category, for example:
        /// [category from object type] will return only forms for [category from object type]. If formContext is FormContext.Default or FormContext.Undefined-
        /// this parameter isn't used.</param>
		IFormInfo[] GetFormInfos(FormContext formContext, bool includeParentCategories);
        /// <summary>
        /// Open form, which has context formContext. Return NULL if there's no form for 
        /// this context.
        /// </summary>
        IForm OpenForm(FormContext formContext, IForm parentForm);
    }
}
