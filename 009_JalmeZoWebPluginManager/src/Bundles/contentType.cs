namespace JalmeZo.Web.PluginManager.Bundles
{
	/// <summary>
	/// Тип контента для сжатия.
	/// </summary>
	public enum contentType
	{
		/// <summary>
		/// Values select the MIME type in YUITransform: css maps to text/css, javascript to
		/// text/javascript.
		/// </summary>
		javascript = 0,
		css = 1,
	}
}
