/*
 * Lays out a vertical list of mail folders found under one storage folder. Each row has an icon, a
 * clickable name, an unread count and a total count. FolderItemManager collects the subfolders and
 * keeps only five folder categories, in a fixed order. It gets total and unread counts in two
 * batched calls, then creates a FolderItem per folder. The row's end position is passed on as the
 * next row's start. Finally it resizes the host control. Clicking a name selects that folder in
 * the browser's object tree, and Dispose takes the rows off the host again.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using System.Windows.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.Messaging.Plugin.UserFoldersStorage
{
	class FolderItem
	{
		/// <summary>
		/// ImageSize and SpaceSize drive each row's layout; StartPosition is used only in the
		/// manager's height formula.
		/// </summary>
		public const int StartPosition = 10;
		public const int ImageSize = 48;
		public const int SpaceSize = 7;

		public FolderItem(
			IFolderItemManager folderItemManager,
			DS.OID folderOID,
			int readMessageCount,
			int notReadMessageCount)
		{
			_FolderOID = folderOID;
			_FolderItemManager = folderItemManager;
			_AllMessageCount = readMessageCount;
			_NotReadMessageCount = notReadMessageCount;
			_InitializeComponents();
			_FillData();
			// Places the controls at the top; CreateFolderItem then moves them to their real
			// position.
			Position = 0;
		}

		public static FolderItem CreateFolderItem(
			IFolderItemManager folderItemManager, 
			DS.OID folderOID,
			int allMessageCount,
			int notReadMessageCount,
			int position,
			out int newPosition)
		{
			FolderItem folderItem = new FolderItem(folderItemManager, folderOID, allMessageCount,notReadMessageCount);
			folderItem.Position = position;
			// The controls go onto the manager's host control, and newPosition is where the next
			// row starts.
			folderItem.AppendToControl(folderItemManager.Control);
			newPosition = folderItem.EndPosition;
			return folderItem;
		}
		
		private void _InitializeComponents()
		{
			_PictureBox = new PictureBox();
			_PictureBox.Size = new Size(ImageSize, ImageSize);
			_LinkLabelFolderName = new LinkLabel();
			_LinkLabelFolderName.Size = new Size(250, ImageSize);

			// The click handler is wired only when a browser form exists, and the handler checks
			// this again before acting.
			if (_FolderItemManager.BrowserForm != null)
			{
				_LinkLabelFolderName.Click += new EventHandler(_LinkLabelFolderName_Click);
			}

			// The name and both count labels use an 18-point font in their default font family.
			Font linkLabelFont = new Font(_LinkLabelFolderName.Font.FontFamily, 18);
			_LinkLabelFolderName.Font = linkLabelFont;

			_LabelUnreadCountDocument = new Label();
			_LabelUnreadCountDocument.RightToLeft = RightToLeft.Yes;
			_LabelUnreadCountDocument.Size = new Size(100, ImageSize);
			Font labelUnreadFont = new Font(_LabelUnreadCountDocument.Font.FontFamily, 18);
			_LabelUnreadCountDocument.Font = labelUnreadFont;
            _LabelUnreadCountDocument.ForeColor = Color.Blue;

			_LabelReadCountDocument = new Label();
			_LabelReadCountDocument.RightToLeft = RightToLeft.Yes;
			_LabelReadCountDocument.Size = new Size(100, ImageSize);
			Font labelReadFont = new Font(_LabelReadCountDocument.Font.FontFamily, 18);
			_LabelReadCountDocument.Font = labelReadFont;
            _LabelReadCountDocument.ForeColor = Color.Green;
		}

		private void _LinkLabelFolderName_Click(object sender, EventArgs e)
		{
			try
			{
				if (_FolderItemManager.BrowserForm == null)
				{
					return;
				}

				// The folder object is opened only so it can be assigned as the tree selection,
				// and the holder is disposed right after.
				using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = _FolderItemManager.JalmeZoSession.OpenObject(_FolderOID))
				{
					this._FolderItemManager.BrowserForm.ObjectsTree.SelectedObject = objectHolder;
				}
			}
			catch (Exception ex)
			{
				// Errors from the click are shown in an exception dialog rather than escaping the
				// event handler.
				Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.Caption);
			}
		}

		private void _FillData()
		{
			using (IObjectHolder oh = this._FolderItemManager.JalmeZoSession.OpenObject(_FolderOID))
			{
				// The category icon is scaled to 48 by 48; if there is no icon, the picture box
				// stays empty.
				Bitmap icon = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.LoadIcon(oh.Category);
				if (icon != null)
				{
					_PictureBox.Image =
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.FixSize(
						icon,
						new Size(ImageSize, ImageSize));
				}

				_LinkLabelFolderName.Text = oh.DisplayName;

				_LabelUnreadCountDocument.Text = _NotReadMessageCount.ToString();
				// The blue label shows the unread count and the green label shows the total count.
				_LabelReadCountDocument.Text = _AllMessageCount.ToString();
			}
		}

		public DS.OID FolderOID
		{
			get
			{
				return _FolderOID;
			}
		}
		
		public int Position
		{
			get
			{
				return _Position;
			}
			set
			{
				_Position = value;
				// For example, with position 20: picture at (17, 27), name at (72, 35), unread at
				// (329, 35) and total at (436, 35). EndPosition is 20 + 48 + 7 + 7 = 82.
				_PictureBox.Location = new Point(17, _Position + SpaceSize);
				_LinkLabelFolderName.Location = new Point(17 + _PictureBox.Size.Width + SpaceSize, _Position + SpaceSize + 8);
				_LabelUnreadCountDocument.Location = new Point(17 + _PictureBox.Size.Width + SpaceSize + _LinkLabelFolderName.Size.Width + SpaceSize, _Position + SpaceSize + 8);
				_LabelReadCountDocument.Location = new Point(17 + _PictureBox.Size.Width + SpaceSize + _LinkLabelFolderName.Size.Width + SpaceSize + _LabelUnreadCountDocument.Size.Width + SpaceSize, _Position + SpaceSize + 8);
				_EndPosition = _Position + ImageSize + SpaceSize + SpaceSize;
			}
		}

		public int EndPosition
		{
			get
			{
				return _EndPosition;
			}
		}

		public void AppendToControl(Control control)
		{
			control.Controls.Add(_PictureBox);
			control.Controls.Add(_LinkLabelFolderName);
			control.Controls.Add(_LabelUnreadCountDocument);
			control.Controls.Add(_LabelReadCountDocument);
		}

		/// <summary>
		/// The Contains checks let removal run for rows that were never added or were already
		/// removed.
		/// </summary>
		public void RemoveFromControl(Control control)
		{
			if (control.Controls.Contains(_PictureBox))
			{
				control.Controls.Remove(_PictureBox);
			}
			if (control.Controls.Contains(_LinkLabelFolderName))
			{
				control.Controls.Remove(_LinkLabelFolderName);
			}
			if (control.Controls.Contains(_LabelUnreadCountDocument))
			{
				control.Controls.Remove(_LabelUnreadCountDocument);
			}
			if (control.Controls.Contains(_LabelReadCountDocument))
			{
				control.Controls.Remove(_LabelReadCountDocument);
			}
		}

		private PictureBox _PictureBox;
		private LinkLabel _LinkLabelFolderName;
		private Label _LabelReadCountDocument;
		private Label _LabelUnreadCountDocument;

		private IFolderItemManager _FolderItemManager;
		private DS.OID _FolderOID;
		private int _Position;
		private int _EndPosition;
		private int _AllMessageCount;
		private int _NotReadMessageCount;
	}

	class FolderItemManager : IFolderItemManager, IDisposable
	{
		public FolderItemManager(
			IJalmeZoSession jalmeZoSession,
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser.IBrowserForm browserForm,
			Control control,
			DS.OID folderOID)
		{
			_JalmeZoSession = jalmeZoSession;
			_BrowserForm = browserForm;
			_Control = control;
			_FolderOID = folderOID;
			// The whole list is built in the constructor; with no session, or no matching folders,
			// the host stays unchanged.
			_FillForm();
		}

		private void _FillForm()
		{
			if (_JalmeZoSession == null)
			{
				return;
			}

			DS.OID[] children = _GetFolderOIDs();

			if (children == null || children.Length < 1)
			{
				return;
			}
			// One tag and a one-element OID array per folder, so the restricted count call returns
			// results in the same order as children.
			List<DS.TPropertyTag> tableTags = new List<DS.TPropertyTag>(children.Length);
			List<DS.OID[]> oids = new List<DS.OID[]>(children.Length);
			for (int i = 0; i < children.Length; i++)
			{
				tableTags.Add(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag);
				oids.Add(new DS.OID[] { children[i] });
			}

			// Matches items whose ObjectReaded is false or that have no ObjectReaded at all, so
			// results2 holds unread counts.
			DS.TableRestriction restriction = new TableRestrictionHelper(
				DS.resOR.ConstVal,
				new IRestrictionHelper[]
           {
               new PropertyRestrictionHelper
               (
                   PropertyTags.ObjectReaded,
                   false,
                   DS.relopEQ.ConstVal
               ),
               new TableRestrictionHelper
               (
                   DS.resNOT.ConstVal,
                   new IRestrictionHelper[]
                   {
                       new ExistRestrictionHelper
                       (
                           PropertyTags.ObjectReaded
                       )
                   }
               )
           }).GetTableRestriction();

			// Total number of items under each folder's contents attribute, aligned by index with
			// children.
			int[] results1 = _JalmeZoSession.Session.ObjectDataManager.GetChildrenCount(
				children,
				new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag },
				true);

			int[] results2 = _JalmeZoSession.Session.ObjectDataManager.GetChildrenCount(
				oids.ToArray(),
				tableTags.ToArray(),
				restriction,
				true);

			int position = 20;

			for (int i = 0; i < children.Length; i++)
			{
				int newPosition;

				FolderItem folderItem = FolderItem.CreateFolderItem(
					this,
					children[i],
					results1[i],
					results2[i],
					position,
					out newPosition);

				position = newPosition;

				_FolderItems.Add(folderItem);
			}

			System.Drawing.Size size = _Control.Size;
			// For example, 3 folders give 3 × (48 + 7 + 10) + 10 + 5 = 210 pixels of height.
			size.Height = _FolderItems.Count * (FolderItem.ImageSize + FolderItem.SpaceSize + FolderItem.StartPosition) + FolderItem.StartPosition + 5;
			_Control.Size = size;
		}

		private DS.OID[] _GetFolderOIDs()
		{
			DS.OID[] children = _JalmeZoSession.ObjectDataManager.GetChildren(_FolderOID,
				Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag);

			if (children == null || children.Length < 1)
			{
				return null;
			}

			// One category OID per child; if the lengths differ, the method returns null and no
			// rows are built.
			DS.OID[] oids = _JalmeZoSession.ObjectDataCategoriesManager.GetObjectsCategory(children); 

			if (oids == null || children.Length != oids.Length)
			{
				return null;
			}
			
			// Groups the children by category while keeping their original order within each
			// category.
			Dictionary<DS.OID, List<DS.OID>> folderOidsDictionary = new Dictionary<DS.OID, List<DS.OID>>(OID.EqualityComparer.Instance);

			for (int i = 0; i < oids.Length; i++)
			{
				List<DS.OID> folders = null;
				if (!folderOidsDictionary.TryGetValue(oids[i], out folders))
				{
					folders = new List<DS.OID>();
				}
				
				folders.Add(children[i]);
				folderOidsDictionary[oids[i]] = folders;
			}

			// Only these five categories are shown, in this order, and any other folder is
			// dropped. For example, [Sent A, Inbox B, Custom C] becomes [Inbox B, Sent A].
			DS.OID[] categories = new DS.OID[]
                          {
                              InboundMessagesFolder.CategoryOID,
                              SentMessagesFolder.CategoryOID,
                              DraftMessagesFolder.CategoryOID,
                              WastebasketMessagesFolder.CategoryOID,
                              ContactsFolder.Category.OID
                          };
			
			List<DS.OID> returnOids = new List<DS.OID>();

			for (int k = 0; k < categories.Length; k++)
			{
				List<DS.OID> folders = null;

				if (folderOidsDictionary.TryGetValue(categories[k], out folders))
				{
					returnOids.AddRange(folders);
				}
			}

			return returnOids.ToArray();
		}

		public IJalmeZoSession JalmeZoSession
		{
			get
			{
				return _JalmeZoSession;
			}
		}

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser.IBrowserForm BrowserForm
		{
			get
			{
				return _BrowserForm;
			}
		}

		public Control Control
		{
			get
			{
				return _Control;
			}
		}

		/// <summary>
		/// Removes each row's controls from the host and forgets the rows; the session and browser
		/// form are left untouched.
		/// </summary>
		public void Dispose()
		{
			for (int i = 0; i < _FolderItems.Count; i++)
			{
				_FolderItems[i].RemoveFromControl(_Control);
			}
			
			_FolderItems.Clear();
		}

		private IJalmeZoSession _JalmeZoSession;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser.IBrowserForm _BrowserForm;
		private Control _Control;
		private DS.OID _FolderOID;
		private List<FolderItem> _FolderItems = new List<FolderItem>();
	}
}
