// Stand-in for the outside Adobe Reader ActiveX wrapper (AxInterop.AcroPDFLib, made by AxImp from AcroPDF.dll):
// hosts the reader's PDF control (class id below) and drives it through IDispatch by member name, with the
// members part 177 (Dravodor.JalmeZo.Preview) calls.
using System.Reflection;
using System.Windows.Forms;

namespace AxAcroPDFLib
{
	public class AxAcroPDF : AxHost
	{
		public AxAcroPDF()
			: base("ca8a9780-280d-11cf-a24d-444553540000")
		{
		}

		public virtual string src
		{
			set { _Invoke("src", BindingFlags.SetProperty, ActiveXInvokeKind.PropertySet, value); }
		}

		public virtual void LoadFile(string fileName)
		{
			_Invoke("LoadFile", BindingFlags.InvokeMethod, ActiveXInvokeKind.MethodInvoke, fileName);
		}

		private void _Invoke(string name, BindingFlags flags, ActiveXInvokeKind kind, object argument)
		{
			object ocx = GetOcx();
			if (ocx == null)
				throw new InvalidActiveXStateException(name, kind);
			ocx.GetType().InvokeMember(name, flags, null, ocx, new object[] { argument });
		}
	}
}
