namespace JalmeZo.Web.ObjectForm.Views.ObjectProperties
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.ObjectForm;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectProperties/_ObjectProperties.cshtml")]
    public class _Page_Views_ObjectProperties__ObjectProperties_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
private const uint BinaryPropertyType = 7936;
private const uint OidPropertyType = 3840;

public string WriteObjectValue(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder, DS.TPropertyTag tag)
{
	if (!objectHolder[tag].Exists)
	{
		return string.Empty;
	}

	if (tag.Type == BinaryPropertyType)
	{
        return String.Empty;
	}

	if (tag.Type == OidPropertyType)
	{
		if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID))
		{
			return Html.Encode(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectHolder[tag].OID));
		}
		using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder linkedObject = objectHolder[tag].OpenObject(new Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder[0]))
		{
			return Html.ActionLink(linkedObject.DisplayName, "Show", "ObjectForm", new { id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(linkedObject.Id) }, new { target = "_blank" }).ToString();
		}
	}

	
	return Html.Encode(objectHolder[tag].Value.ToString());
}

public _Page_Views_ObjectProperties__ObjectProperties_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 50 "..\..\Views\ObjectProperties\_ObjectProperties.cshtml"
  
    Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession sess = ViewData["JalmeZoSession"] as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    if(sess == null){ return; }
    using ( Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = sess.OpenObject(JalmeZo.Web.Extenders.StringExtender.ToOID(Model.ObjectOID)))
    {
        var Attributes = objectHolder.Category.Attributes;
        int i=0;
        
            
            #line default
            #line hidden
WriteLiteral("\t<table width=\"100%\">\r\n");


            
            #line 56 "..\..\Views\ObjectProperties\_ObjectProperties.cshtml"
             foreach(Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder attr in Attributes) { 
                if (attr.Tag.Type != BinaryPropertyType) {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t<tr class=\'");


            
            #line 58 "..\..\Views\ObjectProperties\_ObjectProperties.cshtml"
                           Write((i%2==0)?"even":"odd");

            
            #line default
            #line hidden
WriteLiteral("\'>\r\n\t\t\t\t\t\t\t\t<td width=\"30%\">");


            
            #line 59 "..\..\Views\ObjectProperties\_ObjectProperties.cshtml"
                                          Write(attr.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t<td width=\"70%\">");


            
            #line 61 "..\..\Views\ObjectProperties\_ObjectProperties.cshtml"
                                              ViewContext.Writer.Write(this.WriteObjectValue(objectHolder,attr.Tag));

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t</tr>\r\n");


            
            #line 62 "..\..\Views\ObjectProperties\_ObjectProperties.cshtml"
                          i++;
                }
            }

            
            #line default
            #line hidden
WriteLiteral("\t</table>\r\n");


            
            #line 64 "..\..\Views\ObjectProperties\_ObjectProperties.cshtml"

    }


            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("\r\n\r\n<style>\r\n.even\r\n{\r\n\tbackground-color: #e3e3e3;\r\n}\r\n\r\n.odd\r\n{\r\n\tbackground-" +
"color: #d6d6d6;\r\n}\r\n</style>\r\n");


        }
    }
}
#pragma warning restore 1591
