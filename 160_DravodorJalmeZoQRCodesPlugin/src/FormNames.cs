/*
 * Keeps the fully qualified name of the phantom in-place form as one shared string constant.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    public static class FormNames
    {
        public const string PHANTOM_FORM_NAME = "Dravodor.JalmeZo.QRCodes.Plugin.PhantomInplaceForm";
    }
}
