using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.Preview.Shell.Interfaces;

namespace Dravodor.JalmeZo.Preview.PreviewHandlers.BitmapPreview
{
	/// <summary>
	/// Built-in previewer of raster images and metafiles for extensions with no registered handler.
	/// FilePreviewHandlerHostControl creates it by type name and drives it like a shell preview
	/// handler (Initialize, SetWindow, DoPreview, SetRect, Unload). The picture is shown as a child
	/// control of the window passed to SetWindow, which must be a Windows Forms control.
	/// </summary>
	public class BitmapPreviewHandler : IPreviewHandler, IInitializeWithFile
	{
		private string _FilePath;
		private IntPtr _ParentHandle;
		private Rectangle _Bounds;
		private PictureBox _PictureBox;

		public void Initialize(string filePath, uint grfMode)
		{
			_FilePath = filePath;
		}

		public void SetWindow(IntPtr hwnd, ref RECT rect)
		{
			_ParentHandle = hwnd;
			_Bounds = rect.ToRectangle();
		}

		public void SetRect(ref RECT rect)
		{
			_Bounds = rect.ToRectangle();
			if (_PictureBox != null)
				_PictureBox.Bounds = _Bounds;
		}

		/// <summary>
		/// The file is copied into memory, so it is not held open while the picture is shown; like the
		/// host's stream, it is opened with FileShare.ReadWrite.
		/// </summary>
		public void DoPreview()
		{
			MemoryStream data = new MemoryStream();
			using (FileStream file = File.Open(_FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				file.CopyTo(data);

			_PictureBox = new PictureBox
			{
				SizeMode = PictureBoxSizeMode.Zoom,
				Bounds = _Bounds,
				Image = Image.FromStream(data)
			};
			Control.FromHandle(_ParentHandle).Controls.Add(_PictureBox);
			_PictureBox.BringToFront();
		}

		public void Unload()
		{
			if (_PictureBox == null)
				return;

			Image image = _PictureBox.Image;
			_PictureBox.Dispose();
			image.Dispose();
			_PictureBox = null;
		}
	}
}
