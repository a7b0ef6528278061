// Stand-in for mshtml.IHTMLElement of the MSHTML interop assembly, written from its callers (part 075).
namespace mshtml
{
    public interface IHTMLElement
    {
        string id { get; }
        string innerText { get; set; }
        string innerHTML { get; set; }
        /// <summary>The IHTMLDocument2 the element belongs to.</summary>
        object document { get; }
        object getAttribute(string strAttributeName, int lFlags);
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags);
    }
}
