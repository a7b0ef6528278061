using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace JalmeZo.Web.Extenders
{
    public static class JsonExtensions
    {
        /// <summary>
        /// Serializes the given object to a JSON string using JavaScriptSerializer
        /// </summary>
        /// <param name="obj">The object to serialize</param>
        /// <returns>A serialized JSON string</returns>
        public static string ToJson(this object obj)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return serializer.Serialize(obj);
        }

        public static MvcHtmlString ToJson(this HtmlHelper html, object obj)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return MvcHtmlString.Create(serializer.Serialize(obj));
        }

        // optional depth version (must be int!)
        public static MvcHtmlString ToJson(this HtmlHelper html, object obj, int recursionDepth)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.RecursionLimit = recursionDepth;
            return MvcHtmlString.Create(serializer.Serialize(obj));
        }
    }
}
