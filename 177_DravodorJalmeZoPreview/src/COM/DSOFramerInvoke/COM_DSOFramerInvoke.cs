/*
 * Loads the DSOFramer ActiveX control straight from DSOFramer.ocx through its exported
 * DllGetClassObject, so the COM class does not need to be activated through registration.
 * CreateInstance gets the class factory and asks it for an IUnknown. DSOFramerControl overrides
 * AxHost.CreateInstanceCore to host that object, and FramerControl exposes it through the interop
 * interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Preview.COM.DSOFramerInvoke
{

	public static class DLL
	{
		// CLSID DSOFramer Class
		public static Guid CLSID = new Guid("{00460182-9e5e-11d5-b7c8-b8269041dd57}");

		#region COM

		/// <summary>
		/// PreserveSig = false turns a failing HRESULT into a thrown exception, so callers get
		/// exceptions instead of return codes.
		/// </summary>
		[DllImport("DSOFramer.ocx", PreserveSig = false)]
		public static extern void DllGetClassObject([In] ref Guid rclsid, [In] ref Guid riid,
			[Out, MarshalAs(UnmanagedType.Interface)] out object ppv);

		/// <summary>
		/// Create new COM-object by ClassId
		/// </summary>
		public static object CreateInstance()
		{
			// These are copied into locals because both are passed by ref, so the shared CLSID
			// field is never handed to native code.
			Guid clsid = CLSID;
			Guid iid = typeof(IClassFactory).GUID;
			object ppv;

			// Get class object
			DllGetClassObject(ref clsid, ref iid, out ppv);

			// Result
			if (ppv == null) return null;

			// Create instance
			IClassFactory factory = ppv as IClassFactory;
			iid = new Guid("00000000-0000-0000-C000-000000000046"); // IID_IUnknown

			// A null outer object means no aggregation, and the returned IUnknown becomes the
			// object the AxHost wraps.
			return factory.CreateInstance(null, ref iid);
		}

		#endregion
	}


	//--------------------------------------------------------------------------------------
	// DSOFramerControl
	//--------------------------------------------------------------------------------------
	public class DSOFramerControl : AxHost
	{
		#region  Constructor
		public DSOFramerControl() : base(DLL.CLSID.ToString())
		{
			SizeChanged += new EventHandler(DSOFramerControl_SizeChanged);
		}

		#endregion


		void DSOFramerControl_SizeChanged(object sender, EventArgs e)
		{
			Update();
			Refresh();
		}

		#region  Methods

		protected override object CreateInstanceCore(Guid clsid)
		{
			return DLL.CreateInstance();
		}

		#endregion

		public Interop.DSOFramer._FramerControl FramerControl
		{
			// The as cast yields null when the hosted object does not implement the interop
			// interface.
			get { return GetOcx() as Interop.DSOFramer._FramerControl; }
		}
	}
}
