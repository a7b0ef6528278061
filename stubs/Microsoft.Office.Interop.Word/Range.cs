// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly;
// Word itself is a COM server that is not installed here, so creating the application fails as it does on a machine
// without Office: COMException with REGDB_E_CLASSNOTREG, which the callers report to the user.
namespace Microsoft.Office.Interop.Word
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("0002095E-0000-0000-C000-000000000046")]
    public interface Range
    {
        string Text { get; set; }

        Cells Cells { get; }

        Font Font { get; }

        ParagraphFormat ParagraphFormat { get; set; }

        InlineShapes InlineShapes { get; }

        WdStoryType StoryType { get; }

        void Select();

        void Collapse([Optional] ref object Direction);

        void InsertBreak([Optional] ref object Type);

        void InsertParagraphAfter();
    }
}
