/*
 * Watches object modifications and, when an object's version property changes, moves its route
 * data to the journal entry of the previous version. Each qualifying event is handled in a cloned
 * session with object locks ignored. The routes, their points, and the digital signatures on those
 * points and on message attachments are collected. The routes and points are then relinked to the
 * previous-version journal. Finally the routes, signatures and execution field are removed from
 * the object and the signature objects are deleted, all inside one transaction.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Versioning
{
	public class Controller : EventControllerBase2
	{
		public Controller(ApplicationServer.ISession session)
			: base(session, "Versioning.Controller", TraceSources.Main.Instance)
		{ }

		protected override void _OnRowsModified(OID[] objectOIDs,
				OID[] objectCategoryOIDs,
				TPropertyTag[][] modifiedTags,
				DS.Events._Event[] events)
		{
			// Loops over events and takes the object id from each event's own info, not from
			// objectOIDs.
			for (var index = 0; index < events.Length; index++)
			{
				if (events[index].Info.Discriminator != DS.Events.EventTypeEnum.eObjectModified) continue;

				var objModifiedInfo = events[index].Info.GetaObjectModified();

				// Only events whose modified tags include the version tag continue.
				if (!_TagExistsInArray(objModifiedInfo.ObjectPropertyTags, Attributes.Version.Tag)) continue;

				_GenerateNewVersion(objModifiedInfo.ObjectId);
			}
		}

		private void _GenerateNewVersion(OID projectID)
		{
			// Work runs in a clone of the controller's session, which is disposed when the method
			// returns.
			using (var internalSession2 = _Session.Clone())
			{
				var om = internalSession2.ObjectDataManager;
				using (om.BeginIgnoreObjectLocks())
				{
					var properties = om.GetProperties(projectID,
							new[]
							{
								Attributes.Version.Tag,
								Document.Attributes.Routes.Tag,
								Message.PR_MESSAGE_ATTACHMENTS
							});
					// Values are read by position in the requested order: 0 version, 1 routes, 2
					// message attachments. Each value is used only after its type or tag matches
					// the request.
					if (properties == null) return;
					if (properties[0].PropertyTag.Type != Attributes.Version.Tag.Type) return;

					var projectCurrentVersion = properties[0].Value.GetlVal();
					// Version 1 or lower has no previous version to move data to.
					if (projectCurrentVersion <= 1) return;

					// Example: current version 3 looks for the journal entry whose version equals
					// 2.
					int projectPreviousVersion = projectCurrentVersion - 1;

					var versionJournals = om.GetChildren(new[] { projectID }, new[] { Attributes.VersionsJournal.Tag },
							new TableRestrictionHelper(DS.resProperty.ConstVal,
								new PropertyRestrictionHelper(Attributes.Version.Tag, projectPreviousVersion, DS.relopEQ.ConstVal))
									.GetTableRestriction());
					if (versionJournals == null) return;
					// Exactly one matching journal entry is required; none or several means
					// nothing is changed.
					if (versionJournals.Length != 1) return;

					OID[] routes = null;
					OID[] pointsOIDArray = null;
					// Keys act as a set, so a signature found through several points or
					// attachments is deleted once.
					var deleteOIDs = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
					if (properties[1].PropertyTag.Type == Document.Attributes.Routes.Tag.Type)
					{
						routes = properties[1].Value.GetMVoidVal();
					}

					if ((routes != null) && (routes.Length != 0))
					{
						var routesProperties = om.GetProperties(routes, new[] { Route.Attributes.RoutePoints.Tag });

						// Points shared by several routes are collected once, and routes without a
						// readable points property are skipped.
						var pointsOIDs = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
						for (var i = 0; i < routesProperties.Length; i++)
						{
							if (routesProperties[i] != null && routesProperties[i][0].PropertyTag.Type == Route.Attributes.RoutePoints.Tag.Type)
							{
								pointsOIDs.FillDictionary((IList<OID>)routesProperties[i][0].Value.GetMVoidVal());
							}
						}

						if (pointsOIDs.Count != 0)
						{
							pointsOIDArray = pointsOIDs.GetKeyArray();

							var digitalSignarures = om.GetChildren(pointsOIDArray,
									new[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, default(TableRestriction));

							if (digitalSignarures != null && digitalSignarures.Length != 0)
							{
								deleteOIDs.FillDictionary((IList<OID>)digitalSignarures);
							}
						}
					}

					// Messages
					if (TPropertyTagExtensions.IsEquals(properties[2].PropertyTag, Message.PR_MESSAGE_ATTACHMENTS))
					{
						var attachmentsOIDs = properties[2].Value.GetMVoidVal();
						var messageDigitalSignarures = om.GetChildren(attachmentsOIDs,
								new[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, default(TableRestriction));

						if (messageDigitalSignarures != null && messageDigitalSignarures.Length != 0)
						{
							deleteOIDs.FillDictionary((IList<OID>)messageDigitalSignarures);
						}
					}

					// t is null when a transaction already exists, and committing is then left to
					// that outer transaction.
					using (var t = internalSession2.TransactionManager.BeginTransactionIfNotExist())
					{
						using (var propertiesHolder = new ObjectPropertiesHolder(internalSession2))
						{
							if (routes != null && routes.Length != 0)
							{
								for (var i = 0; i < routes.Length; i++)
								{
									// Each route and point gets its LinkedDocument set to the
									// previous-version journal entry.
									propertiesHolder.AddProperties(routes[i],
											ObjectPropertyBuilder.Create(versionJournals[0],
												Route.Attributes.LinkedDocument.Tag));
								}
							}

							if (pointsOIDArray != null && pointsOIDArray.Length != 0)
							{
								for (var i = 0; i < pointsOIDArray.Length; i++)
								{
									propertiesHolder.AddProperties(pointsOIDArray[i],
											ObjectPropertyBuilder.Create(versionJournals[0],
												RoutePoint.Attributes.LinkedDocument.Tag));
								}
							}

							// Links are written before the project's properties and the signature
							// objects are deleted.
							propertiesHolder.SetProperties();

							om.DeleteProperties(new[] { projectID },
									new[]
										{
											new[]
												{
													Document.Attributes.Routes.Tag,
													ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag,
													Schema.Executions.DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag
												}
										}
							);

							if (deleteOIDs.Count > 0)
							{
								var deleteOIDsArray = deleteOIDs.GetKeyArray();
								om.DeleteObjects(deleteOIDsArray);
							}
						}

						if (t != null) t.Commit();

						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns true as soon as any of tags occurs in arrayForSearch; an empty tags list returns
		/// false.
		/// </summary>
		protected bool _TagExistsInArray(TPropertyTag[] arrayForSearch, params TPropertyTag[] tags)
		{
			var isExist = false;
			for (var tagIndex = 0; tagIndex < tags.Length; tagIndex++)
			{
				for (var index = 0; index < arrayForSearch.Length; index++)
				{
					if (!PropertyTag.Equals(arrayForSearch[index], tags[tagIndex])) continue;

					isExist = true;
					break;
				}
				if (isExist) break;
			}
			return isExist;
		}
	}
}
