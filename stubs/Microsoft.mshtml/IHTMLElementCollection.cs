// Stand-in for mshtml.IHTMLElementCollection of the MSHTML interop assembly, written from its callers (part 075).
namespace mshtml
{
    public interface IHTMLElementCollection : System.Collections.IEnumerable
    {
        int length { get; }
    }
}
