/*
 * Assigns a category to objects newly added to a container. OnEvent feeds events one at a time to
 * EventTranslator, and OnRowsAdded looks up the container attribute of each parent category to
 * learn which category it holds. _ProcessObject then writes that category onto the new object
 * through a cloned session that ignores object locks. For the documents container, a missing or
 * generic document category is replaced by the first document type the parent folder allows.
 * SetTriggerContext must run first because it creates the administrative session that every later
 * call uses, and Dispose releases that session.
 */
namespace UniversalConverter
{
	using System;
	using System.IO;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.AsyncTrigger;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using OID = DS.OID;
	using DS;
	using DS.Events;
	using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
	using Dravodor.JalmeZo.ApplicationServer.Events;

	internal class Trigger : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IAsyncTrigger, IEventSubscriber, IObjectContainerNotifierEx
	{
		private IAsyncTriggerContext _Context;
		private global::Dravodor.JalmeZo.ApplicationServer.ISession _Session;
		private System.Runtime.Remoting.Lifetime.ClientSponsor sponsor = new System.Runtime.Remoting.Lifetime.ClientSponsor();
		private OID _SelfID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

		public Trigger()
		{
		}

		#region IAsyncTrigger Members

		public void SetTriggerContext(IAsyncTriggerContext context)
		{
			this._Context = context;
			this._Context.TraceInformation("UniversalConverter.SetTriggerContext");
			ISessionFactory sessionFactory = this._Context.SessionFactory;
			this._Session = sessionFactory.CreateInternalAdministrativeSession();
		}

		#endregion

		#region IEventSubscriber Members

		public void OnEvent(_Event[] events)
		{
			this._Context.TraceInformation("UniversalConverter.OnEvent");
			for (int i = 0; i < events.Length; i++)
			{
				EventTranslator.Translate(new DS.Events._Event[] { events[i] }, this);
			}
		}

		private void _ProcessObject(OID parent, OID parentCategory, TPropertyTag containerTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription containerAttrib, OID objectID)
		{
			// The default is the category that the container attribute declares for its contents.
			OID newCat = containerAttrib.ContainedCategoryOID;
			if (PropertyTag.Equals(containerTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
			{
				// Example: a document added to a folder whose Documents attribute declares no
				// category, or the generic Document category, gets the first entry of the folder's
				// DocumentTypesAvailableToCreate; if that list is empty, the declared category is
				// kept.
				if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(newCat) || OID.Equals(newCat, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID))
				{
					OID[] oids = this._Session.ObjectDataManager.GetChildren(parent, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag);
					if ((oids != null) && (oids.Length > 0))
					{
						newCat = oids[0];
					}
				}
			}
			// Both scopes are closed by using blocks, so the lock-ignoring scope ends before the
			// clone is disposed, and the shared _Session stays open.
			using (ISession sessionAdmin = this._Session.Clone())
			{
				using (sessionAdmin.ObjectDataManager.BeginIgnoreObjectLocks())
				{
					ObjectProperty catProp = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(newCat, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
					sessionAdmin.ObjectDataManager.SetProperties(objectID, new ObjectProperty[] { catProp });
				}
			}
		}

		public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
		{
			// One single-id array per container tag, so the category manager returns one list of
			// attribute descriptions per parent, aligned by index.
			System.Collections.Generic.List<short[]> lContainerTagsIDs = new System.Collections.Generic.List<short[]>();
			for (int i = 0; i < containerTags.Length; i++)
			{
				short[] idProps = new short[] { containerTags[i].Id };
				lContainerTagsIDs.Add(idProps);
			}

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription[][] attrs = this._Session.ObjectDataManager.CategoriesManager.GetAttributeDescriptionFromPropertyIds(parentCategoryOIDs, lContainerTagsIDs.ToArray(), Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.ContainedCategoryOID);
			// Every argument array is read at the same index i, so each must line up entry for
			// entry with newObjectOIDs; attrs[i][0] is the description for the one id requested
			// for that row. A failure on one object is traced and the remaining objects are still
			// processed.
			for (int i = 0; i < newObjectOIDs.Length; i++)
			{
				try
				{
					this._ProcessObject(parentOIDs[i], parentCategoryOIDs[i], containerTags[i], attrs[i][0], newObjectOIDs[i]);
				}
				catch (Exception ex)
				{
					this._Context.TraceInformation("UniversalConverter.OnRowsAdded: " + ex.ToString());
				}
			}
		}

		public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
		{
		}

		public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
		{
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// The session is released only when a context was set, which is also the only case in
			// which SetTriggerContext created it.
			if (disposing)
			{
				if (this._Context != null)
				{
					this._Context = null;
					if (this._Session != null)
					{
						this._Session.Dispose();
						this._Session = null;
					}
				}
			}
			base.Dispose(disposing);
		}


		public override object InitializeLifetimeService()
		{
			return null;
		}

	}
}
