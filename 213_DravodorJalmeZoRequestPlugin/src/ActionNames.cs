/*
 * Holds the string keys for two request form actions, each prefixed "RequestForm.".
 */
namespace Dravodor.JalmeZo.Request.Plugin
{
	/// <summary>
	/// ActionNames
	/// </summary>
	public static class ActionNames
	{
		public static readonly string ActionAtWork = "RequestForm.ActionAtWork";
		public static readonly string ActionAddTemplate = "RequestForm.ActionAddTemplate";
	}
}
