using System;
using AS = Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using OMS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OMC = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using ACS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;

using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes;

using Dravodor.JalmeZo.ApplicationServer;
using System.IO;
using System.Xml.Serialization;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport;

using ManagementSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ManagementAccessSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using ManagementViewSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using ManagementCategorySchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using ManagementVirtualSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attributes
{
	/// <summary>
	/// Class describing controller for category attributes.
	/// </summary>
	public class Controller : AS.IObjectContainerNotifierEx, System.IDisposable
	{
		ApplicationServer.ISession _Session;


		public Controller(ApplicationServer.ISession session)
		{
			_Session = session;
		}

		#region IObjectContainerNotifierEx Members

		/// <summary>
		/// Handler of calling notify method. For events ObjectCreate in categories descendants of "АтрибутБаза". 
		/// Receives parent object, object that will be updated and absolute new created object.
		/// </summary>
		/// <param name="parentOIDs">Parent OIDs of add event.</param>
		/// <param name="parentCategoryOIDs">Parents category.</param>
		/// <param name="containerTags">Tag of participating property .</param>
		/// <param name="newObjectOIDs">Create object OIDs.</param>
		/// <param name="newObjectCategoryOIDs">Create object category OIDs.</param>
		/// <param name="events">Event object.</param>
		public void OnRowsAdded(
			DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, 
			DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, 
			DS.Events._Event[] events)
		{
			// The arrays are parallel and indexed by event, and each event is handled on its own.
			for (int i = 0; i < parentOIDs.Length; ++i)
			{
				try
				{
					// Only object creation events inside an attribute container, for objects whose
					// category is or inherits from the attribute category, are processed.
					if (events[i].Info.Discriminator != DS.Events.EventTypeEnum.eChildCreated)
					{
						continue;
					}
					if (containerTags[i].IsEquals(ManagementCategorySchema.PropertyTags.AttributesContainer) == false)
					{
						continue;
					}
					if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(
						newObjectCategoryOIDs[i], ManagementCategorySchema.Categories.CategoryAttributeOID) == false)
					{
						continue;
					}

					// The tag is 0x0007 << 16 | 0x0002, which is 0x00070002.
					DS.TPropertyTag critProp = Converters.PropertyTag.FromUInt32(0x0007 << 16 | 0x0002);
					DS.ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(
						newObjectOIDs[i], new DS.TPropertyTag[] { critProp } );
					// When the property already matches the tag, it is already set and the event
					// is skipped, so repeated notifications do not reserve a second number.
					if (properties == null || Converters.PropertyTag.Equals(properties[0].PropertyTag, critProp))
					{
						continue;
					}

					// One number is reserved and confirmed before it is written to the new
					// attribute.
					short[] reserverId = _Session.ObjectDataManager.CategoriesManager.ReserveAttributePropertyIDs(1);
					_Session.ObjectDataManager.CategoriesManager.ConfirmReservedAttributePropertyIDs(reserverId);

					_Session.ObjectDataManager.SetProperties(
										newObjectOIDs[i], 
										new DS.ObjectProperty[]
									{
										Converters.Properties.ObjectPropertyBuilder.Create(
										reserverId[0],critProp)
									});

				}
				catch (Exception e)
				{
					// Failures are traced and swallowed so that one bad event does not stop the
					// rest of the batch.
					TraceSources.Main.Instance.TraceError("Attributes.Controller:" + e.ToString());
				}
			}
		}
		/// <summary>
		/// Handler of calling notify method. For events ObjectDeleted. Not used now.
		/// </summary>
		/// <param name="parentOIDs">Parent OIDs of delete event.</param>
		/// <param name="parentCategoryOIDs">Parents category.</param>
		/// <param name="containerTags">Tag of participating property .</param>
		/// <param name="objectOIDs">The objects that will be deleted OIDs..</param>
		/// <param name="objectCategoryOIDs">The objects that will be deleted category OIDs.</param>
		/// <param name="events">Event object.</param>
		public void OnRowsDeleted(
			DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, 
			DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, 
			DS.Events._Event[] events)
		{

		}
		/// <summary>
		///  Handler of calling notify method. For events ObjectModified. Not used now.
		/// </summary>
		/// <param name="objectOIDs">Modified object OIDs.</param>
		/// <param name="objectCategoryOIDs">Modified object category OIDs.</param>
		/// <param name="modifiedTags">Modified property tags.</param>
		/// <param name="events">Event object.</param>
		public void OnRowsModified(
			DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags,
			DS.Events._Event[] events)
		{

		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// <see cref="System.IDisposable.Dispose"/> for more information.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
	}
}
