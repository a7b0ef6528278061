// Stand-in for the event argument and delegate types of the HTML editor control library, written from their callers (part 075).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HtmlEditor
{
    public class BeforeNavigateEventArgs : CancelEventArgs
    {
        public BeforeNavigateEventArgs(string newTarget)
        {
            NewTarget = newTarget;
        }

        public string NewTarget { get; private set; }
    }

    public delegate void BeforeNavigateEventHandler(object sender, BeforeNavigateEventArgs e);

    public class BeforePasteArgs : System.EventArgs
    {
    }

    public delegate void BeforePasteHandler(object sender, BeforePasteArgs e);

    /// <summary>The mouse or keyboard event of the document: the pressed button (1 = left) and the element under it.</summary>
    public class HtmlEvent
    {
        public int Button { get; set; }
        public mshtml.IHTMLElement SrcElement { get; set; }
    }

    public class HtmlEventArgs : System.EventArgs
    {
        public HtmlEventArgs(HtmlEvent htmlEvent)
        {
            Event = htmlEvent;
        }

        public HtmlEvent Event { get; private set; }
    }

    public delegate void HtmlEventHandler(object sender, HtmlEventArgs e);

    public class HtmlDragDropEventArgs : System.EventArgs
    {
        public HtmlDragDropEventArgs(IDataObject dataObject, int keyState, Point point, int pdwEffect)
        {
            DataObject = dataObject;
            KeyState = keyState;
            Point = point;
            PdwEffect = pdwEffect;
        }

        public IDataObject DataObject { get; private set; }
        public int KeyState { get; private set; }
        public Point Point { get; private set; }
        public int PdwEffect { get; private set; }
    }

    /// <summary>Returns 0 when the handler took the drop, 1 to let the editor handle it itself.</summary>
    public delegate int HtmlDragDropEventHandler(object sender, HtmlDragDropEventArgs e);

    public class ReadyStateChangedEventArgs : System.EventArgs
    {
        public ReadyStateChangedEventArgs(string readyState)
        {
            ReadyState = readyState;
        }

        public string ReadyState { get; private set; }
    }

    public delegate void ReadyStateChangedHandler(object sender, ReadyStateChangedEventArgs e);
}
