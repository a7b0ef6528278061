/*
 * Kinds of column content in the easy container: text or image.
 */
namespace JalmeZo.Web.ObjectContainer.Models.EasyContainer
{
    public enum EasyColumnSettingsType
    {
        Text,
        Image
    }
}
