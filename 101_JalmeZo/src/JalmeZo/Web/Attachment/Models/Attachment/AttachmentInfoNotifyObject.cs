/*
 * Bridges attachment container events to the notify object channel. When the info carries an OID,
 * the constructor opens the object's attachment container through AttachmentContainerHelper and
 * advises this object on it. Each container callback then raises a notify event named Added,
 * Deleted, Modify or Reload. Dispose unadvises and disposes the helper.
 */
using DS;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.Notify.Models.NotifyObject;
using JalmeZo.Web.Extenders;
using System;
using System.Linq;

namespace JalmeZo.Web.Attachment.Models.Attachment
{
	public class AttachmentInfoNotifyObject : BaseNotifyObject, IContainerTableEvents
	{

		public static readonly String Name = "Attachment";

		private AttachmentContainerHelper _AttachmentContainerHelper;


		public AttachmentContainerHelper AttachmentContainerHelper
		{
			get
			{
				return _AttachmentContainerHelper;
			}
		}


		/// <summary>
		/// With a null info or OID the constructor returns before creating the helper, so no
		/// container is opened or advised. The helper stays null, which the null checks in Dispose
		/// allow for.
		/// </summary>
		public AttachmentInfoNotifyObject(INotifyObjectManager notifyObjectManager, NotifyObjectInfo notifyObjectInfo)
			: base(notifyObjectManager, notifyObjectInfo)
		{
			if (notifyObjectInfo == null || notifyObjectInfo.OID == null)
			{
				return;
			}

			
			_AttachmentContainerHelper = new AttachmentContainerHelper(notifyObjectManager.JalmeZoSession, notifyObjectInfo.OID.ToOID(), notifyObjectManager.WebClientSettings);
			_AttachmentContainerHelper.Initialize();

			_AttachmentContainerHelper.AttachmentContainer.Advise(this);
		}



		/// <summary>
		/// Data is the row OIDs passed through ToSplitString; Deleted sends the same format.
		/// </summary>
		public void OnRowsAdded(OID[] rowOIDs, TPropertyTag[] containerTags)
		{
			int temp;
			temp = _AttachmentContainerHelper.AttachmentContainer.Count;
			
			_OnNotifyEvent(new NotifyObjectEventData()
			{
				Name = "Added",
				Data = rowOIDs.ToSplitString()
			});
		}



		public void OnRowsDeleted(OID[] rowOIDs, TPropertyTag[] containerTags)
		{
			_OnNotifyEvent(new NotifyObjectEventData()
			{
				Name = "Deleted",
				Data = rowOIDs.ToSplitString()
			});


		}



		/// <summary>
		/// Sends JSON holding the row OIDs and, for each row, its modified tags as strings, under
		/// the property name ModifieldTags as written. A null inner array becomes an empty one: for
		/// two rows with tags [t1] and null, the payload holds [["t1"],[]].
		/// </summary>
		public void OnRowsModified(OID[] rowOIDs, TPropertyTag[][] modifiedTags)
		{
			var jss = new System.Web.Script.Serialization.JavaScriptSerializer();


			var raw = new
			{
				RowOIDs = rowOIDs.Select(item => item.ToStringRepresentation()).ToArray(),
				ModifieldTags = modifiedTags.Select(subArray =>
				{
					if (subArray != null)
					{
						return subArray.Select(item => item.ToStringRepresentation()).ToArray();
					}

					return new string[0];
				}).ToArray()
			};

			var str = jss.Serialize(raw);

			_OnNotifyEvent(new NotifyObjectEventData()
			{
				Name = "Modify",
				Data = str
			});
		}



		public void OnTableReload()
		{
			int temp;
			temp = _AttachmentContainerHelper.AttachmentContainer.Count;

			_OnNotifyEvent(new NotifyObjectEventData()
			{
				Name = "Reload",
				Data = String.Empty
			});
		}



		/// <summary>
		/// Unadvise runs while the helper's container still exists, before the helper is disposed.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			if (_AttachmentContainerHelper != null && _AttachmentContainerHelper.AttachmentContainer != null)
			{
				_AttachmentContainerHelper.AttachmentContainer.Unadvise(this);
			}

			Disposable.TryDisposeAndClear(ref _AttachmentContainerHelper);
		}



	}
}
