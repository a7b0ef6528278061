/*
 * Collects the export dependencies of a filter object and describes how it is exported.
 * _GetDependsOn asks the session for three properties of the filter in one call. For each property
 * returned under its requested tag, it wraps the referenced OIDs in generic Object feeds keyed by
 * OID in DependsOn; the filter's own category is not added. The remaining overrides return fixed
 * values: no category or attribute names, ExportMethod.Filter, and a flag set that includes parent
 * objects.
 */
using System;
using Converters=Dravodor.JalmeZo.ApplicationServer.Converters;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using VC = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;
using ACSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Export Filter.
	/// </summary>
	internal class Filter : BaseDependenceFeed
	{
		/// <summary>
		/// Create new instance of Filter.
		/// </summary>
		/// <param name="session">Current session.</param>
		/// <param name="host">Export Host.</param>
		/// <param name="filterOID">Filter object ID.</param>
		public Filter(DS.OID filterOID, ApplicationServer.ISession session, IExportHost host) : base(filterOID, session, host)
		{
		}
		/// <summary>
		/// <see cref="BaseDependenceFeed._GetDependsOn"/>
		/// </summary>
		protected override void _GetDependsOn()
		{
			// The code below reads index 0, 1 and 2 of the result as the answers for these three
			// tags, in this order.
			DS.ObjectProperty[] blockProperties = _Session.ObjectDataManager.GetProperties
				(ID,
				 new DS.TPropertyTag[]
					{
						VC.PropertyTags.FilterSourcesToNotProcessChildren,
						VC.PropertyTags.FilterSourcesToProcessChildren,
						ACSchema.PropertyTags.ParentObjectOID
					});

			// A null result means nothing is read and the filter gets no dependencies.
			if (blockProperties == null)
			{
				return ;
			}

			// Each slot is used only when its returned tag equals the tag requested at that index;
			// otherwise that slot adds nothing.
			if (Converters.PropertyTag.Equals(blockProperties[0].PropertyTag, VC.PropertyTags.FilterSourcesToNotProcessChildren))
			{
				DS.OID[] mask = blockProperties[0].Value.GetMVoidVal();
				for (int i = 0; i < mask.Length;++i )
				{
					Object o = new Object(mask[i], _Session, _Host);
					// Because entries are indexed by OID, an OID listed in both source properties,
					// or also as the parent, ends up as one entry, and the last assignment wins.
					DependsOn[mask[i]] = o;
				}
			}
			if (Converters.PropertyTag.Equals(blockProperties[1].PropertyTag, VC.PropertyTags.FilterSourcesToProcessChildren))
			{
				DS.OID[] mask = blockProperties[1].Value.GetMVoidVal();
				for (int i = 0; i < mask.Length; ++i)
				{
					Object o = new Object(mask[i], _Session, _Host);
					DependsOn[mask[i]] = o;
				}
			}
			if (Converters.PropertyTag.Equals(blockProperties[2].PropertyTag, ACSchema.PropertyTags.ParentObjectOID))
			{
				// The parent is single-valued, so it is read with GetoidVal rather than as an OID
				// array.
				DS.OID idParent = blockProperties[2].Value.GetoidVal();
				Object o = new Object(idParent, _Session, _Host);
				DependsOn[idParent] = o;
			}
		}
		public override OM.Categories.CategoryNameAndAttributeNames[] CategoryAndAttributeName
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Enum identifies object class.
		/// </summary>
		public override ExportMethod ExportMethod
		{
			get
			{
				return ExportMethod.Filter;
			}
		}
		/// <summary>
		/// Flags which defines that will be export or import. 
		/// See <see cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags"/> for more information.
		/// </summary>
		public override JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags Flags
		{
			get
			{
				return JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ImplicitChildObjects |
						JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ParentObjects |
						JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ObjectsData |
						JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ObjectsBinaryData;
			}
		}
	}
}
