// Stand-in for mshtml.IHTMLDocument2 of the MSHTML interop assembly, written from its callers (part 075).
namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
        IHTMLElementCollection all { get; }
        IHTMLElementCollection images { get; }
    }
}
