/*
 * Shows a preview of the file at FilePath inside a user control by trying several renderers in
 * turn. It first tries a shell preview handler or thumbnail provider found in the registry, or a
 * built-in handler type for common image extensions. If that fails it tries the embedded DSOFramer
 * document control, then the Acrobat ActiveX control for .pdf files, and finally shows an error
 * label. ShowPreview starts by releasing whatever the previous preview held, and
 * _ReleaseAllObjects, which Dispose also calls, tears down the COM instance, the stream and the
 * hosted controls. Resizes pass the new bounds to a preview handler, while thumbnails are rendered
 * again after a short timer delay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dravodor.JalmeZo.Preview.COM.DSOFramerInvoke;
using Dravodor.JalmeZo.Preview.Shell.Interfaces;
using Dravodor.TemplateLibrary;
using Microsoft.Win32;

namespace Dravodor.JalmeZo.Preview
{
	public partial class FilePreviewHandlerHostControl : UserControl
	{
		#region Fields

		/// <summary>
		/// Stays open for as long as a stream-initialized handler is loaded and is disposed in
		/// _ReleaseAllObjects. FileShare.ReadWrite leaves other processes free to write the file.
		/// </summary>
		private Stream _FileStream;
		private PictureBox _PictureBox;
		/// <summary>
		/// The raw object created from the handler's type. The interfaces below are obtained from
		/// it through DynamicInterfaceAdapter, and it is released with Marshal.ReleaseComObject.
		/// </summary>
		private object _ComInstance;
		private IPreviewHandler _PreviewHandler;
		/// <summary>
		/// Set only when the instance lacks IPreviewHandler. While it is non-null, resizes go
		/// through the timer and redraw the thumbnail.
		/// </summary>
		private IThumbnailProvider _ThumbnailProvider;
		/// <summary>
		/// Both ActiveX hosts are created on first use and reused across previews; on release they
		/// are only hidden, never removed.
		/// </summary>
		private DSOFramerControl _DSOFramerControl;
		private AxAcroPDFLib.AxAcroPDF _AxAcroPDFControl;

		#endregion

		#region Constructor

		public FilePreviewHandlerHostControl()
		{
			InitializeComponent();

			SizeChanged += new EventHandler(FilePreviewHandlerHostControl_SizeChanged);
		}

		#endregion

		#region Properties

		public PictureBox PictureBoxInfo
		{
			get { return _PictureBoxInfo; }
		}

		public Label LabelInfo
		{
			get { return _LabelInfo; }
		}

		public string FilePath { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Hides the error label and icon, then releases the loaded preview. The lazily created
		/// DSOFramer and Acrobat controls remain as hidden children.
		/// </summary>
		public void UnloadPreview()
		{
			_ShowPreviewHandlerNotFoundMessage(false);
			_ReleaseAllObjects();
		}

		/// <summary>
		/// If no handler is registered, it tries DSOFramer, then Acrobat for .pdf files, then shows
		/// the failure message. If a handler is found but cannot be created, adapted or
		/// initialized, the same two fallbacks run afterwards.
		/// </summary>
		public void ShowPreview()
		{
			UnloadPreview();

			// A disable_preview.txt marker in the DRAVODOR-On-Line folder under roaming
			// application data turns previews off entirely.
			if (_DisablePreview)
			{
				_ShowPreviewHandlerNotFoundMessage(true);
				return;
			}

			// The loading text stays up until a return path below calls
			// _ShowPreviewHandlerNotFoundMessage, which either hides it or replaces it with the
			// failure text.
			_ShowPreviewHandlerLoadingMessage();

			bool useAltBrowserPdf = false;

			PreviewHandlerInfo previewHandlerInfo = PreviewHandlerRegistryAccessor.FindPreviewHandler(FilePath);

			if (previewHandlerInfo == null)
			{
				try
				{
					// Creating the DSOFramer control can throw outside the method's own try, so
					// exceptions are swallowed here and the code moves on to the next fallback.
					useAltBrowserPdf = _TryLoadInDSOFramer();
				}
				catch { }

				if (useAltBrowserPdf)
				{
					_ShowPreviewHandlerNotFoundMessage(false);
					return;
				}

				// The test is case-insensitive through ToLower, so REPORT.PDF also qualifies.
				if (!string.IsNullOrEmpty(Path.GetExtension(FilePath)) && Path.GetExtension(FilePath).ToLower().Equals(".pdf"))
				{
					try
					{
						useAltBrowserPdf = _TryLoadInAxAcroPDF();
					}
					catch { }

					if (useAltBrowserPdf)
					{
						_ShowPreviewHandlerNotFoundMessage(false);
						return;
					}
				}

				// Clears whatever the failed attempts left behind before showing the failure
				// message.
				_ReleaseAllObjects();
				_ShowPreviewHandlerNotFoundMessage(true);
				return;
			}

			Type comType = null;

			try
			{
				// For registry handlers CLSID is a GUID string. For built-in handlers it holds a
				// .NET type's full name, so new Guid throws and the block below falls back to
				// Type.GetType.
				comType = Type.GetTypeFromCLSID(new Guid(previewHandlerInfo.CLSID));
			}
			catch { }

			bool showPreviewHandlerNotFoundMessage = false;

			try
			{
				if (comType == null)
				{
					comType = Type.GetType(previewHandlerInfo.CLSID);
				}

				// If both lookups returned null, Activator throws ArgumentNullException, and the
				// catch below turns that into the failure path.
				_ComInstance = Activator.CreateInstance(comType);

				// A preview handler takes priority; the thumbnail provider is only tried when the
				// object does not expose IPreviewHandler.
				_PreviewHandler = DynamicInterfaceAdapter.Adapt<IPreviewHandler>(_ComInstance);

				if (_PreviewHandler == null)
				{
					_ThumbnailProvider = DynamicInterfaceAdapter.Adapt<IThumbnailProvider>(_ComInstance);
				}

				if ((_ThumbnailProvider == null) && (_PreviewHandler == null))
				{
					showPreviewHandlerNotFoundMessage = true;
				}

				if (!showPreviewHandlerNotFoundMessage)
				{
					// Initialization by file path is preferred. Stream initialization is the
					// fallback and needs _FileStream to stay open until release.
					IInitializeWithFile initializeWithFileItem = DynamicInterfaceAdapter.Adapt<IInitializeWithFile>(_ComInstance);

					if (initializeWithFileItem != null)
					{
						// The second argument is the STGM access mode, and 0 is STGM_READ, meaning
						// read-only.
						initializeWithFileItem.Initialize(this.FilePath, 0);
					}
					else
					{
						IInitializeWithStream initializeWithStreamItem = DynamicInterfaceAdapter.Adapt<IInitializeWithStream>(_ComInstance);

						if (initializeWithStreamItem != null)
						{
							_FileStream = File.Open(this.FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
							initializeWithStreamItem.Initialize(new Dravodor.FUIS.Shell.Interfaces.IStreamWrapper(_FileStream), 0);
						}
						else
						{
							showPreviewHandlerNotFoundMessage = true;
						}
					}

					if (!showPreviewHandlerNotFoundMessage)
					{
						_SetupPreviewHandler();

						_ShowPreviewHandlerNotFoundMessage(false);
						return;
					}
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString() + Environment.NewLine);

				showPreviewHandlerNotFoundMessage = true;
			}

			if (showPreviewHandlerNotFoundMessage)
			{
				try
				{
					useAltBrowserPdf = _TryLoadInDSOFramer();
				}
				catch { }

				if (useAltBrowserPdf)
				{
					_ShowPreviewHandlerNotFoundMessage(false);
					return;
				}
			}


			// Reached only after the handler path failed and DSOFramer did not open the file. A
			// .pdf gets one more try in Acrobat.
			string fileExtension = Path.GetExtension(FilePath);

			if (!string.IsNullOrEmpty(fileExtension) && fileExtension.ToLower().Equals(".pdf"))
			{
				bool pdfShown = false;

				try
				{
					pdfShown = _TryLoadInAxAcroPDF();
				}
				catch { }

				if (pdfShown)
				{
					_ShowPreviewHandlerNotFoundMessage(false);
					return;
				}
			}


			_ReleaseAllObjects();
			_ShowPreviewHandlerNotFoundMessage(true);
		}

		/// <summary>
		/// True when the public switch is set or a disable_preview_axacropdf.txt marker exists in
		/// the DRAVODOR-On-Line application data folder. Any error while checking counts as not
		/// disabled.
		/// </summary>
		private bool _DisableUsageAxAcroPDF
		{
			get
			{
				try
				{
					if (this.DisableUsageAlternativePDFPreviewActiveX)
					{
						return true;
					}

					if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DRAVODOR-On-Line", "disable_preview_axacropdf.txt")))
					{
						return true;
					}
				}
				catch (Exception) { }

				return false;
			}
		}

		public bool DisableUsageAlternativePDFPreviewActiveX { get; set; }


		/// <summary>
		/// Any error while probing for the marker file counts as previews being enabled.
		/// </summary>
		private bool _DisablePreview
		{
			get
			{
				try
				{
					if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DRAVODOR-On-Line", "disable_preview.txt")))
					{
						return true;
					}
				}
				catch (Exception) { }

				return false;
			}
		}

		/// <summary>
		/// Returns true once the Acrobat control accepted the path. The control is created outside
		/// the try, so creation errors propagate to ShowPreview's catch.
		/// </summary>
		private bool _TryLoadInAxAcroPDF()
		{
			bool pdfShown = true;

			if (_DisableUsageAxAcroPDF)
			{
				return false;
			}

			if (_AxAcroPDFControl == null)
			{
				_AxAcroPDFControl = new AxAcroPDFLib.AxAcroPDF();
				this.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(_AxAcroPDFControl)).BeginInit();
				this.Controls.Add(_AxAcroPDFControl);
				_AxAcroPDFControl.Dock = System.Windows.Forms.DockStyle.Fill;
				((System.ComponentModel.ISupportInitialize)(_AxAcroPDFControl)).EndInit();
				this.ResumeLayout(true);
			}

			try
			{
				_AxAcroPDFControl.Visible = true;
				_AxAcroPDFControl.src = this.FilePath;
				_AxAcroPDFControl.BringToFront();

				// Widening by one pixel and then restoring forces two resize passes with the same
				// final layout; for example, a width of 400 becomes 401 and then 400 again.
				Size oldSize = _AxAcroPDFControl.Size;
				Size newSize = oldSize;
				newSize.Width = newSize.Width + 1; // костыль - ни на что без него не реагирует
				_AxAcroPDFControl.Size = newSize;
				_AxAcroPDFControl.Size = oldSize; // костыль - ни на что без него не реагирует
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString() + Environment.NewLine);

				pdfShown = false;
			}

			return pdfShown;
		}

		/// <summary>
		/// Opens FilePath in the embedded DSOFramer control and returns true unless Open throws.
		/// The control is built on the first call only.
		/// </summary>
		private bool _TryLoadInDSOFramer()
		{
			bool pdfShown = true;

			// The FramerControl settings below strip the title bar, menus, toolbars and
			// accelerators, remove the border, match the background to the system control colour
			// and switch events off, all before EndInit.
			if (_DSOFramerControl == null)
			{
				 _DSOFramerControl = new DSOFramerControl();
				 this.SuspendLayout();
				_DSOFramerControl.BeginInit();
				 this.Controls.Add(_DSOFramerControl);

				 _DSOFramerControl.Dock = System.Windows.Forms.DockStyle.Fill;

				 _DSOFramerControl.FramerControl.Titlebar = false;
				 _DSOFramerControl.FramerControl.Menubar = false;
				 _DSOFramerControl.FramerControl.Toolbars = false;
				 _DSOFramerControl.FramerControl.MenuAccelerators = false;
				 // ToOle returns a COLORREF-style int; unchecked reinterprets it as the uint the
				 // interop property expects, without an overflow check.
				 _DSOFramerControl.FramerControl.BackColor = unchecked((uint)ColorTranslator.ToOle(SystemColors.Control));
				 _DSOFramerControl.FramerControl.ActivationPolicy = Interop.DSOFramer.dsoActivationPolicy.dsoKeepUIActiveOnAppDeactive;
				 _DSOFramerControl.FramerControl.BorderStyle = Interop.DSOFramer.dsoBorderStyle.dsoBorderNone;
				 _DSOFramerControl.FramerControl.FrameHookPolicy = Interop.DSOFramer.dsoFrameHookPolicy.dsoSetOnFirstOpen;
				 _DSOFramerControl.FramerControl.EventsEnabled = false;
				 _DSOFramerControl.FramerControl.ModalState = true;

				_DSOFramerControl.EndInit();
				this.ResumeLayout(true);

			}

			try
			{
				_DSOFramerControl.Visible = true;
				_DSOFramerControl.FramerControl.Open(this.FilePath, true, Type.Missing, Type.Missing, Type.Missing);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString() + Environment.NewLine);

				pdfShown = false;
			}

			return pdfShown;
		}


		/// <summary>
		/// Gives the handler this control's window and its full client rectangle, then starts the
		/// preview. Without a handler it renders a thumbnail instead.
		/// </summary>
		private void _SetupPreviewHandler()
		{
			if (_PreviewHandler != null)
			{
				RECT rect = new RECT
				{
					top = 0,
					bottom = this.Height,
					left = 0,
					right = this.Width
				};
				// SetWindow comes before DoPreview so the handler already has its parent window
				// and bounds when it draws.
				_PreviewHandler.SetWindow(this.Handle, ref rect);
				_PreviewHandler.DoPreview();
			}
			else
			{
				_ShowThumbnail();
			}
		}

		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		/// <summary>
		/// Asks the provider for a thumbnail whose longest side is at most the control's width,
		/// copies the returned HBITMAP into a managed Image and frees the GDI handle. The previous
		/// Image is disposed only after the new one is in place.
		/// </summary>
		private void _ShowThumbnail()
		{
			// cx is the requested size in pixels, so a zero or negative width is skipped.
			if ((_ThumbnailProvider == null) || (Width <= 0))
			{
				return;
			}

			uint returnValue;
			IntPtr bitmapHandle;
			_ThumbnailProvider.GetThumbnail((uint)Width, out bitmapHandle, out returnValue);

			if (_PictureBox == null)
			{
				_PictureBox = new PictureBox();
				_PictureBox.Dock = DockStyle.Fill;
				Controls.Add(_PictureBox);
			}
			Image oldImage = _PictureBox.Image;
			try
			{
				// Image.FromHbitmap copies the pixels, which is why the handle can be deleted in
				// finally while the new image is still shown.
				_PictureBox.Image = Image.FromHbitmap(bitmapHandle);
			}
			finally
			{
				DeleteObject(bitmapHandle);
			}
			if (oldImage != null)
			{
				oldImage.Dispose();
			}
			_PictureBox.Visible = true;
		}

		/// <summary>
		/// Closes the DSOFramer document and points Acrobat at a placeholder path to drop its file.
		/// Then it closes the stream, clears the picture, unloads the handler and releases the COM
		/// object. Each COM call swallows its own errors so the remaining steps still run.
		/// </summary>
		private void _ReleaseAllObjects()
		{
			if ((_DSOFramerControl != null) && (_DSOFramerControl.FramerControl != null) )
			{
				try
				{
					_DSOFramerControl.FramerControl.Close();
				}
				catch { }
				_DSOFramerControl.Visible = false;
			}

			if (_AxAcroPDFControl != null)
			{
				try
				{
					_AxAcroPDFControl.LoadFile("Empty");
				}
				catch { }
				_AxAcroPDFControl.Visible = false;
				_AxAcroPDFControl.SendToBack();
			}

			if (_FileStream != null)
			{
				_FileStream.Dispose();
				_FileStream = null;
			}

			if (_PictureBox != null)
			{
				_PictureBox.Image = null;
				_PictureBox.Visible = false;
			}

			try
			{
				if (_PreviewHandler != null)
				{
					_PreviewHandler.Unload();
				}
			}
			catch { }
			_PreviewHandler = null;

			_ThumbnailProvider = null;
			
			try
			{
				if (_ComInstance != null)
				{
					// ReleaseComObject throws ArgumentException for a plain managed object, such
					// as a built-in handler type, and the catch absorbs it.
					Marshal.ReleaseComObject(_ComInstance);
				}
			}
			catch { }
			_ComInstance = null;
		}

		/// <summary>
		/// true shows the failure text with the error icon. false hides both, which also removes
		/// the loading text.
		/// </summary>
		private void _ShowPreviewHandlerNotFoundMessage(bool show)
		{
			if(show)
				_LabelInfo.Text = Resource.FilePreviewFailed;

			_LabelInfo.Visible = show;
			_PictureBoxInfo.Visible = show;
		}

		private void _ShowPreviewHandlerLoadingMessage()
		{
			_LabelInfo.Text = Resource.FilePreviewHandlerLoading;
			_LabelInfo.Visible = true;
		}

		/// <summary>
		/// The timer is stopped first so it fires once per pause in resizing.
		/// </summary>
		void _TimerResize_Tick(object sender, EventArgs e)
		{
			_TimerResize.Stop();
			_DoResize();
		}

		/// <summary>
		/// With a thumbnail provider, each resize restarts the 60 ms timer, so the thumbnail is
		/// rendered only once resizing pauses. Otherwise the new bounds are applied at once.
		/// </summary>
		private void FilePreviewHandlerHostControl_SizeChanged(object sender, EventArgs e)
		{
			if (_ThumbnailProvider != null)
			{
				_TimerResize.Stop();
				_TimerResize.Start();
				return;
			}

			_DoResize();
		}

		/// <summary>
		/// Any exception releases the preview and hides the message, which leaves the control
		/// blank.
		/// </summary>
		private void _DoResize()
		{
			try
			{
				if (_PreviewHandler != null)
				{
					RECT rect = new RECT
					{
						top = 0,
						bottom = this.Height,
						left = 0,
						right = this.Width
					};
					_PreviewHandler.SetRect(ref rect);
				}
				else
				{
					_ShowThumbnail();
				}
			}
			catch
			{
				_ReleaseAllObjects();
				_ShowPreviewHandlerNotFoundMessage(false);
			}

		}

		#endregion
	}

	/// <summary>
	/// Result of a handler lookup. CLSID holds either a registry GUID string or a built-in
	/// handler's full type name, and ToString falls back to it when Name is empty.
	/// </summary>
	internal class PreviewHandlerInfo
	{
		public string Name;
		public string CLSID;

		public override string ToString()
		{
			if (string.IsNullOrEmpty(Name))
			{
				return CLSID;
			}
			return Name;
		}
	}

	internal class PreviewHandlerRegistryAccessor
	{
		#region  Fields

		// Путь в в реестре для PreviewHandlers
		private const string _BaseRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\PreviewHandlers";

		// Ключи для поиска ассоциаций по типу файла
		private const string _BaseCLSIDKey = @"{0}\shellex\{{{1}}}";
		/// <summary>
		/// Formatted with an extension and an interface GUID. The doubled braces become literal
		/// braces, so .png gives .png\shellex\{&lt;iid&gt;} and
		/// SystemFileAssociations\.png\shellex\{&lt;iid&gt;}.
		/// </summary>
		private const string _BaseCLSIDKey2 = @"SystemFileAssociations\{0}\shellex\{{{1}}}";

		// Список GUID-ов
		private static Guid[] _KnownPreviewProviderInterfaceGUIDs = new Guid[]
		{
			typeof (IPreviewHandler).GUID,
			typeof (IThumbnailProvider).GUID
		};

		// Кэш с фильтрами
		private static Dictionary<string, PreviewHandlerInfo> _DictionaryExtensionToPreviewHandlerInfo = new Dictionary<string, PreviewHandlerInfo>();

		#endregion

		#region  Methods

		/// <summary>
		/// Registry handlers win; the built-in extension table is consulted only when the registry
		/// yields nothing.
		/// </summary>
		internal static PreviewHandlerInfo FindPreviewHandler(string fileName)
		{
			PreviewHandlerInfo result = _RegistryFindPreviewHandler(fileName);

			if (result == null)
			{
				result = _FindInDravodorPreviewHandler(fileName);
			}

			return result;
		}

		/// <summary>
		/// The extension is lower-cased before lookup, so .JPG matches the .jpg entry.
		/// </summary>
		private static PreviewHandlerInfo _FindInDravodorPreviewHandler(string fileName)
		{
			_FillDictionaryExtensionToPreviewHandlerInfo();

			string extension = Path.GetExtension(fileName).ToLower();

			if (string.IsNullOrEmpty(extension))
			{
				return null;
			}

			PreviewHandlerInfo result;
			_DictionaryExtensionToPreviewHandlerInfo.TryGetValue(extension, out result);

			return result;
		}

		/// <summary>
		/// Builds the table once, since a non-empty dictionary means it is already filled. Every
		/// image extension listed shares one info object that names the built-in bitmap handler
		/// type.
		/// </summary>
		private static void _FillDictionaryExtensionToPreviewHandlerInfo()
		{
			if (_DictionaryExtensionToPreviewHandlerInfo.Count > 0)
			{
				return;
			}

			PreviewHandlerInfo dravodorHandlerInfo = new PreviewHandlerInfo
			{
				CLSID = typeof (JalmeZo.Preview.PreviewHandlers.BitmapPreview.BitmapPreviewHandler).FullName
			};

			// Растровые форматы
			_DictionaryExtensionToPreviewHandlerInfo[".bmp"] = dravodorHandlerInfo;
			_DictionaryExtensionToPreviewHandlerInfo[".png"] = dravodorHandlerInfo;

			// Форматы jpeg
			_DictionaryExtensionToPreviewHandlerInfo[".jpg"] = dravodorHandlerInfo;
			_DictionaryExtensionToPreviewHandlerInfo[".jpe"] = dravodorHandlerInfo;
			_DictionaryExtensionToPreviewHandlerInfo[".jpeg"] = dravodorHandlerInfo;

			// Форматы tiff
			_DictionaryExtensionToPreviewHandlerInfo[".tif"] = dravodorHandlerInfo;
			_DictionaryExtensionToPreviewHandlerInfo[".tiff"] = dravodorHandlerInfo;

			// Форматы icon
			_DictionaryExtensionToPreviewHandlerInfo[".ico"] = dravodorHandlerInfo;

			// Форматы gif
			_DictionaryExtensionToPreviewHandlerInfo[".gif"] = dravodorHandlerInfo;

			// Форматы wmf
			_DictionaryExtensionToPreviewHandlerInfo[".wmf"] = dravodorHandlerInfo;
		}

		private static PreviewHandlerInfo _GetMicrosoftHandler(string fileName)
		{
			string extension = Path.GetExtension(fileName);
			if (string.IsNullOrEmpty(extension))
			{
				return null;
			}

			if (extension.ToLower() != ".pdf")
			{
				return null;
			}

			// Для PDF используем не родной хендлер Acrobat Reader

			return new PreviewHandlerInfo
			{
				CLSID = "{3A84F9C2-6164-485C-A7D9-4B27F8AC009E}",
				Name = "Microsoft PDF Previewer"
			};
		}

		/// <summary>
		/// For each known interface, IPreviewHandler first and then IThumbnailProvider, tries four
		/// lookups and stops at the first hit: the extension, then its PerceivedType, then both
		/// again with the redirect through the extension's key. For example, a .png with only a
		/// thumbnail entry yields the thumbnail provider's CLSID.
		/// </summary>
		internal static PreviewHandlerInfo _RegistryFindPreviewHandler(string fileName)
		{
			string extension = Path.GetExtension(fileName);
			if (string.IsNullOrEmpty(extension))
			{
				return null;
			}


			string clsid = string.Empty;
			int i = 0;

			while (i < _KnownPreviewProviderInterfaceGUIDs.Length)
			{
				string guid = _KnownPreviewProviderInterfaceGUIDs[i].ToString();

				clsid = _FindPreviewHandlerCLSID(extension, guid, false);
				if (!string.IsNullOrEmpty(clsid))
				{
					break;
				}

				// The perceived type is read again on each pass; an empty or null result skips the
				// type-based lookups.
				string type = _GetPerceivedType(extension);
				if (!string.IsNullOrEmpty(type))
				{
					clsid = _FindPreviewHandlerCLSID(type, guid, false);
				}

				if (!string.IsNullOrEmpty(clsid))
				{
					break;
				}

				clsid = _FindPreviewHandlerCLSID(extension, guid, true);
				if (!string.IsNullOrEmpty(clsid))
				{
					break;
				}

				if (!string.IsNullOrEmpty(type))
				{
					clsid = _FindPreviewHandlerCLSID(type, guid, true);
				}

				if (!string.IsNullOrEmpty(clsid))
				{
					break;
				}

				i++;
			}

			if (string.IsNullOrEmpty(clsid))
			{
				return null;
			}

			PreviewHandlerInfo result = new PreviewHandlerInfo();
			result.CLSID = clsid;

			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_BaseRegistryKey))
			{
				if (key != null)
				{
					// Name stays null when HKLM's PreviewHandlers key has no string value named by
					// this CLSID.
					result.Name = key.GetValue(clsid) as string;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns null when the PerceivedType value is missing and an empty string when the
		/// extension key itself does not exist.
		/// </summary>
		private static string _GetPerceivedType(string fileExtension)
		{
			using (RegistryKey ext = Registry.ClassesRoot.OpenSubKey(fileExtension))
			{
				if (ext != null)
				{
					return ext.GetValue("PerceivedType") as string;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Checks the shellex key under HKCR, then under SystemFileAssociations. With the flag set
		/// and both missing, it reads a value from the extension's key and recurses with it as the
		/// next key name.
		/// </summary>
		private static string _FindPreviewHandlerCLSID(string fileExtension, string providerInterfaceGUID, bool findByExtensionDefaultValue)
		{
			string clsid = null;

			clsid = _GetPreviewHandlerCLSID(_BaseCLSIDKey, fileExtension, providerInterfaceGUID);

			if (string.IsNullOrEmpty(clsid))
			{
				clsid = _GetPreviewHandlerCLSID(_BaseCLSIDKey2, fileExtension, providerInterfaceGUID);
			}

			if ( string.IsNullOrEmpty(clsid) & findByExtensionDefaultValue)
			{
				using (RegistryKey ext = Registry.ClassesRoot.OpenSubKey(fileExtension))
				{
					if (ext != null)
					{
						fileExtension = ext.GetValue(clsid) as string;

						if (fileExtension != null)
						{
							return _FindPreviewHandlerCLSID(fileExtension, providerInterfaceGUID, findByExtensionDefaultValue);
						}
					}
				}
			}

			return clsid;
		}

		/// <summary>
		/// Returns the key's default value, an empty string if the key does not exist, or null if
		/// the default value is missing or is not a string.
		/// </summary>
		private static string _GetPreviewHandlerCLSID(string baseCLSIDKey, string fileExtension, string providerInterfaceGUID)
		{
			string registryKey = string.Format(baseCLSIDKey, fileExtension, providerInterfaceGUID);

			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(registryKey))
			{
				if (key != null)
				{
					return key.GetValue(null) as string;
				}
			}

			return string.Empty;
		}


		#endregion
    }

}
