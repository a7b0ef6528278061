/*
 * Holds a template's OID with its public folders, required folders, roles and optional roles, set
 * either directly or from a property array read from the template.
 */
using System.Collections.Generic;
using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
	public class TemplateInformation
	{
		public OID				OID;
		public OID[]			PublicFolders;
		public OID[]			RequiredFolders;
		public OID[]			Roles;
		public OID[]			OptionalRoles;
		

		public TemplateInformation()
		{
			this.OID = Objects.UnspecifiedObjectOID;
		}

		public TemplateInformation(OID templateOID,
								   OID[] publicFolders,
								   OID[] requiredFolders,
								   OID[] roles,
								   OID[] optionalRoles)
		{
			this.OID = templateOID;
			this.PublicFolders = publicFolders;
			this.RequiredFolders = requiredFolders;
			this.Roles = roles;
			this.OptionalRoles = optionalRoles;
		}

		/// <summary>
		/// Expects public folders at index 0 and required folders at index 1. Roles at index 2 and
		/// optional roles at index 3 are taken only when present and tagged as multi-valued OIDs,
		/// and otherwise stay null. Error values give empty arrays.
		/// </summary>
		public TemplateInformation(OID templateOID, ObjectProperty[] properties)
		{
			this.OID = templateOID;
			this.PublicFolders = OIDsFromProp.GetOIDsValue(properties[0]);
			this.RequiredFolders = OIDsFromProp.GetOIDsValue(properties[1]);
			if (properties.Length > 2 && properties[2].PropertyTag.Type == DS.ptmvOID.ConstVal)
				this.Roles = OIDsFromProp.GetOIDsValue(properties[2]);
			if (properties.Length > 3 && properties[3].PropertyTag.Type == DS.ptmvOID.ConstVal)
				this.OptionalRoles = OIDsFromProp.GetOIDsValue(properties[3]);
		}
		
		/// <summary>
		/// Keeps only the public folders that also appear in publicFolderOIDs, compared by OID
		/// value; for example, {A, B, C} with {B, D} leaves {B}.
		/// </summary>
		public void MergeSelectedPublicFolders(OID[] publicFolderOIDs)
		{
			//формируем храняшыйся список с выбранным пользователем.
			this.PublicFolders = 
				Sets.Intersect(this.PublicFolders, 
				publicFolderOIDs,
				ApplicationServer.Converters.OID.EqualityComparer.Instance).ToArray();
		}

	}
}
