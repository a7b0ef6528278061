/*
 * A WinForms user control that shows a preview of the file at FilePath inside itself. ShowPreview
 * looks up a registered handler for the path, creates its COM object, adapts it to a preview
 * handler or else a thumbnail provider, and initializes it with the path or an open read stream.
 * It then either hosts the preview in this control's window or draws a thumbnail into a
 * PictureBox. If no handler exists or any step fails, it falls back to opening the file in a
 * DSOFramer control, and if that also fails it shows the failure label and icon.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Dravodor.TemplateLibrary;

using Dravodor.FUIS.Shell.Interfaces;
using Dravodor.FUIS.COM.DSOFramerInvoke;

namespace Dravodor.FUIS.FilePreview
{
	public class FilePreviewHandlerHostControl : UserControl
	{
		/// <summary>
		/// Raw COM object behind the adapted interfaces; _ReleaseAllObjects releases it with
		/// Marshal.ReleaseComObject.
		/// </summary>
		private object _ComInstance = null;
		/// <summary>
		/// Set only for stream-initialized handlers, which read through IStreamWrapper, so it stays
		/// open until _ReleaseAllObjects disposes it.
		/// </summary>
		private Stream _FileStream;

		private PictureBox _PictureBox;
		private IPreviewHandler _PreviewHandler;
		private IThumbnailProvider _ThumbnailProvider;
		private DSOFramerControl _DSOFramerControl;
		private Timer _TimerResize;
		private Label _LabelInfo;
		private PictureBox _PictureBoxInfo;

		private IContainer components = null;
		
		public FilePreviewHandlerHostControl()
		{
			InitializeComponent();
			SizeChanged += new EventHandler(FilePreviewHandlerHostControl_SizeChanged);
		}
		
		public PictureBox PictureBoxInfo {
			get {
				return _PictureBoxInfo;
			}
		}
		
		public Label LabelInfo {
			get {
				return _LabelInfo;
			}
		}

		private string _FilePath;
		public string FilePath {
			get {
				return _FilePath;
			}
			set {
				_FilePath = value;
			}
		}

		/// <summary>
		/// Hides the failure message and label, then tears down whatever preview is loaded.
		/// </summary>
		public void UnloadPreview()
		{
			_ShowPreviewHandlerNotFoundMessage(false);
			_ReleaseAllObjects();
		}
		
		public void ShowPreview()
		{
			UnloadPreview();
			// The loading text stays visible until a later _ShowPreviewHandlerNotFoundMessage call
			// hides it or replaces it with the failure text.
			_ShowPreviewHandlerLoadingMessage();

			PreviewHandlerInfo phi = PreviewHandlerRegistryAccessor.FindPreviewHandler(FilePath);
			if (phi == null) {
				try {
					_TryLoadInDSOFramer();
					_ShowPreviewHandlerNotFoundMessage(false);
				} catch {
					_ReleaseAllObjects();
					_ShowPreviewHandlerNotFoundMessage(true);
				}
				return;
			}
			
			Type t = null;
			// A CLSID string that does not parse as a Guid throws here; the exception is swallowed
			// so t stays null and the value is tried as a type name instead.
			try	{ t = Type.GetTypeFromCLSID(new Guid(phi.CLSID)); } catch {}

			bool error = false;
			try		{
				if (t == null)
					t = Type.GetType(phi.CLSID);

				_ComInstance = Activator.CreateInstance(t);

				
				// A preview handler is preferred; the thumbnail provider is only tried when that
				// adaptation returns null.
				_PreviewHandler = DynamicInterfaceAdapter.Adapt<IPreviewHandler>(_ComInstance);
				if (_PreviewHandler == null)
					_ThumbnailProvider = DynamicInterfaceAdapter.Adapt<IThumbnailProvider>(_ComInstance);
				
				if (_ThumbnailProvider == null && _PreviewHandler == null)
					error = true;
				
				if (!error) {
					// Initialization by path is tried first, then by stream; an object supporting
					// neither is treated as an error.
					IInitializeWithFile iinitFile = DynamicInterfaceAdapter.Adapt<IInitializeWithFile>(_ComInstance);

					if (iinitFile == null) {
						IInitializeWithStream iinitStream = DynamicInterfaceAdapter.Adapt<IInitializeWithStream>(_ComInstance);
						
						if (iinitStream == null)
							error = true;
						else {
							_FileStream = File.Open(FilePath, FileMode.Open, FileAccess.Read);
							iinitStream.Initialize(new IStreamWrapper(_FileStream), 0);
						}
					}
					else iinitFile.Initialize(FilePath, 0);
	
					if (!error) {
						_SetupPreviewHandler();
						_ShowPreviewHandlerNotFoundMessage(false);
					}
				}
			}
			catch {
				// Any exception here, including CreateInstance on a null type, sends control to
				// the DSOFramer fallback below.
				error = true;
			}

			if (error) {
				try {
					_TryLoadInDSOFramer();
					_ShowPreviewHandlerNotFoundMessage(false);
				} catch {
					_ReleaseAllObjects();
					_ShowPreviewHandlerNotFoundMessage(true);
				}
			}
		}
		
		/// <summary>
		/// Creates the DSOFramer control once and reuses it afterwards; if opening fails,
		/// everything is released and the exception is rethrown so ShowPreview can show the failure
		/// message.
		/// </summary>
		private void _TryLoadInDSOFramer()
		{
			if (_DSOFramerControl == null) {
				_DSOFramerControl = new DSOFramerControl();
				
				SuspendLayout();
					((ISupportInitialize)(_DSOFramerControl)).BeginInit();
					
					Controls.Add(_DSOFramerControl);
					
					_DSOFramerControl.Dock = DockStyle.Fill;
					_DSOFramerControl.FramerControl.Titlebar = false;
					_DSOFramerControl.FramerControl.Menubar = false;
					_DSOFramerControl.FramerControl.Toolbars = false;
					_DSOFramerControl.FramerControl.MenuAccelerators = false;
					_DSOFramerControl.FramerControl.BackColor = (uint)ColorTranslator.ToOle(SystemColors.Control);
					_DSOFramerControl.FramerControl.ActivationPolicy = Interop.DSOFramer.dsoActivationPolicy.dsoKeepUIActiveOnAppDeactive;
					_DSOFramerControl.FramerControl.BorderStyle = Interop.DSOFramer.dsoBorderStyle.dsoBorderNone;
					_DSOFramerControl.FramerControl.FrameHookPolicy = Interop.DSOFramer.dsoFrameHookPolicy.dsoResetNow;
					_DSOFramerControl.FramerControl.EventsEnabled = false;
					_DSOFramerControl.FramerControl.ModalState = true;
					
					((ISupportInitialize)(_DSOFramerControl)).EndInit();
				ResumeLayout(true);
			}

			try {
				_DSOFramerControl.Visible = true;
				_DSOFramerControl.FramerControl.Open(FilePath, true, Missing.Value, Missing.Value, Missing.Value);
			}
			catch {
				_ReleaseAllObjects();
				throw;
			}
		}
		
		/// <summary>
		/// The handler is parented to this control and given the full client area before DoPreview
		/// renders into it.
		/// </summary>
		private void _SetupPreviewHandler()
		{
			if (_PreviewHandler != null) {
				RECT r;
				r.top = 0;
				r.bottom = this.Height;
				r.left = 0;
				r.right = this.Width;

				_PreviewHandler.SetWindow(this.Handle, ref r);
				_PreviewHandler.DoPreview();
			}
			else _ShowThumbnail();
		}
		
		/// <summary>
		/// Frees the HBITMAP returned by the thumbnail provider.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		private void _ShowThumbnail()
		{
			if ((_ThumbnailProvider == null) || (Width <= 0))
				return;
				
			// The control width is passed as the requested thumbnail size, so a 408-pixel-wide
			// control asks for 408.
			_ThumbnailProvider.GetThumbnail((uint)Width, out IntPtr bitmapPtr, out uint format);
			
			if (_PictureBox == null) {
				_PictureBox = new PictureBox();
				_PictureBox.Dock = DockStyle.Fill;

				
				Controls.Add(_PictureBox);
			}
			
			// The previous image is disposed only after the new one is assigned, and the native
			// bitmap handle is deleted even if conversion throws.
			Image oldImage = _PictureBox.Image;
			try {
				_PictureBox.Image = Image.FromHbitmap(bitmapPtr);
			} finally {
				DeleteObject(bitmapPtr);
			}
			if (oldImage != null)
				oldImage.Dispose();
			_PictureBox.Visible = true;
		}

		/// <summary>
		/// Can be called repeatedly: each resource is checked before use and its field cleared
		/// afterwards, and COM failures during close, unload or release are ignored.
		/// </summary>
		private void _ReleaseAllObjects()
		{
			if (_DSOFramerControl != null && _DSOFramerControl.FramerControl != null) {
				try {
					_DSOFramerControl.FramerControl.Close();
				} catch {}
				_DSOFramerControl.Visible = false;
			}

			if (_FileStream != null) {
				_FileStream.Dispose();
				_FileStream = null;
			}
			
			if (_PictureBox != null) {
				_PictureBox.Image = null;
				_PictureBox.Visible = false;
			}
			
			try {
				if (_PreviewHandler != null)
					_PreviewHandler.Unload();
			} catch {}

			_PreviewHandler = null;
			_ThumbnailProvider = null;

			try {
				if (_ComInstance != null)
					Marshal.ReleaseComObject(_ComInstance);
			} catch {}
			_ComInstance = null;
		}

		/// <summary>
		/// Passing false hides both the label and the icon; passing true also sets the failure
		/// text.
		/// </summary>
		private void _ShowPreviewHandlerNotFoundMessage(bool show)
		{
			if (show) _LabelInfo.Text = Resource.FilePreviewFailed;
			_LabelInfo.Visible = show;
			_PictureBoxInfo.Visible = show;
		}

		private void _ShowPreviewHandlerLoadingMessage()
		{
			_LabelInfo.Text = Resource.FilePreviewHandlerLoading;
			_LabelInfo.Visible = true;
		}

		private void _TimerResize_Tick(object sender, EventArgs e)
		{
			_TimerResize.Stop();
			_DoResize();
		}
		
		/// <summary>
		/// For thumbnails each size change restarts the 60 ms timer, so the thumbnail is
		/// regenerated once after resizing pauses; preview handlers are resized immediately.
		/// </summary>
		private void FilePreviewHandlerHostControl_SizeChanged(object sender, EventArgs e)
		{
			if (_ThumbnailProvider != null) {
				_TimerResize.Stop();
				_TimerResize.Start();
			}
			else _DoResize();
		}
		
		private void _DoResize()
		{
			try {
				if (_PreviewHandler != null) {
					RECT r;
					r.top = 0;
					r.bottom = Height;
					r.left = 0;
					r.right = Width;
					
					_PreviewHandler.SetRect(ref r);
				}
				else _ShowThumbnail();
			}
			catch {
				// A failed resize tears the preview down and leaves the control empty rather than
				// showing the failure message.
				_ReleaseAllObjects();
				_ShowPreviewHandlerNotFoundMessage(false);
			}
		}

		/// <summary>
		/// Releases the hosted preview objects along with the designer components when disposing
		/// explicitly.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			if (disposing)
				_ReleaseAllObjects();
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilePreviewHandlerHostControl));
			this._TimerResize = new System.Windows.Forms.Timer(this.components);
			this._LabelInfo = new System.Windows.Forms.Label();
			this._PictureBoxInfo = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// _TimerResize
			// 
			this._TimerResize.Interval = 60;
			this._TimerResize.Tick += new System.EventHandler(this._TimerResize_Tick);
			// 
			// _LabelInfo
			// 
			this._LabelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this._LabelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._LabelInfo.Location = new System.Drawing.Point(75, 11);
			this._LabelInfo.Name = "_LabelInfo";
			this._LabelInfo.Size = new System.Drawing.Size(330, 263);
			this._LabelInfo.TabIndex = 0;
			this._LabelInfo.Text = "Предварительный просмотр файла невозможен. Установите средство предварительного " +
				"просмотра для файлов этого типа";
			// 
			// _PictureBoxInfo
			// 
			this._PictureBoxInfo.Image = global::Dravodor.FUIS.Properties.Resources.WizardErrorLogo;
			this._PictureBoxInfo.Location = new System.Drawing.Point(8, 11);
			this._PictureBoxInfo.Name = "_PictureBoxInfo";
			this._PictureBoxInfo.Size = new System.Drawing.Size(58, 65);
			this._PictureBoxInfo.TabIndex = 1;
			this._PictureBoxInfo.TabStop = false;
			// 
			// FilePreviewHandlerHostControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._PictureBoxInfo);
			this.Controls.Add(this._LabelInfo);
			this.Name = "FilePreviewHandlerHostControl";
			this.Size = new System.Drawing.Size(408, 274);
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
