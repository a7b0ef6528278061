// Stand-in for the outside ABBYY FineReader Engine type library interop (Interop.FREngine, namespace FREngine),
// written from the calls of part 058 (Dravodor.OCRHost). The engine itself is a native vendor library (FREngine.dll)
// that is not installed here: the host obtains its IEngine only from that DLL, so no object of these types is ever made.
// The processing settings of a document.
namespace FREngine
{
	public interface DocumentProcessingParams
	{
		PageProcessingParams PageProcessingParams { get; }
	}
}
