/*
 * Renders the edit control for a single field by choosing a partial view from the settings' Type
 * and passing the settings to it as the view model. Type is either set explicitly or taken from
 * the tag, which may come from the AttributeDescription. For null settings, or a type with no
 * case, nothing is rendered at all.
 */
using DS;
using JalmeZo.Web.SimpleControls.Model;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace JalmeZo.Web.SimpleControls.Helpers
{
  public static class SimpleControlHelper
  {

    public static void SimpleControl(this HtmlHelper htmlHelper, SimpleControlSettings simpleControlSettings)
    {
      // Null settings render nothing instead of throwing.
      if (simpleControlSettings == null) return;

      switch (simpleControlSettings.Type)
      {
        case DsPropertyType.PT_SHORT:
        case DsPropertyType.PT_LONG:
        case DsPropertyType.PT_DOUBLE:
        case DsPropertyType.PT_INT8:
        case DsPropertyType.PT_LABELED_DOUBLE:
            htmlHelper.RenderPartial("~/Views/_NumberEditControl.cshtml", simpleControlSettings);
            return;

        case DsPropertyType.PT_CURRENCY: htmlHelper.RenderPartial("~/Views/_CurrencyEditControl.cshtml", simpleControlSettings);
          return;

        case DsPropertyType.PT_UNICODE:
        case DsPropertyType.PT_STRING2:
        // Multi-value time properties use the plain string editor. SimpleControlSettingsBuilder
        // reduces such values to their first string beforehand.
        case DsPropertyType.PT_MV_SYSTIME: htmlHelper.RenderPartial("~/Views/_StringEditControl.cshtml", simpleControlSettings);
          return;

        case DsPropertyType.PT_SYSTIME:
            htmlHelper.RenderPartial("~/Views/_DateTimeEditControl.cshtml", simpleControlSettings);
            return;

        // Sub-document fields need a non-null AttributeDescription because its Format is read
        // here. The DICTIONARY_CONTAINER format gets the sub-document value editor, and any other
        // format gets the object-reference editor.
        case DsPropertyType.PT_SUB_DOCUMENT:
              if(simpleControlSettings.AttributeDescription.Format == DsClassFormat.DICTIONARY_CONTAINER)
              {
                  htmlHelper.RenderPartial("~/Views/_SubDocumentValueEditorControl.cshtml", simpleControlSettings);
              }
              else
              {
                  htmlHelper.RenderPartial("~/Views/_ObjectReferenceEditControl.cshtml", simpleControlSettings);
              }
              return;

        case DsPropertyType.PT_MV_OID: htmlHelper.RenderPartial("~/Views/_MultiObjectReferenceEditControl.cshtml", simpleControlSettings);
          return;

        case DsPropertyType.PT_BOOL: htmlHelper.RenderPartial("~/Views/_BoolEditControl.cshtml", simpleControlSettings);
          return;

        // Type 258 renders the string editor only for the MULTI_STRING format. With any other
        // format, nothing is output.
        case 258:
          if (simpleControlSettings.AttributeDescription.Format == DsClassFormat.MULTI_STRING)
            htmlHelper.RenderPartial("~/Views/_StringEditControl.cshtml", simpleControlSettings);
          return;
        default:
          return;
      }
    }
  }
}
