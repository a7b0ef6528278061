/*
 * Holds display and editing settings for one attribute: read-only, hidden and required flags,
 * currency and numeric bounds and formatting, and the set of user OIDs allowed to modify it. The
 * users are kept as keys of a private dictionary. The array property rebuilds that set from the
 * keys or replaces it. CanModify combines the read-only flag with the set.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using omg.org.CORBA;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
	public class AttributeDescription2
	{
		public bool ReadOnly;
		public bool Hidden;
		public bool ValueRequired;
		private readonly Dictionary<DS.OID, object> _UsersThatCanModifyDictionary = new Dictionary<DS.OID, object>( OID.EqualityComparer.Instance );
		public string CurrencySymbol;
		public Double? Minimum;
		public Double? Maximum;
		public Int32? NumberOfDecimalPlaces;
		public bool ShowObjectModelForm;
		public bool LinksExists;

		public AttributeDescription2()
		{
		}

		public AttributeDescription2( AttributeDescription2 attributeDescription2 )
		{
			this.ReadOnly = attributeDescription2.ReadOnly;
			this.Hidden = attributeDescription2.Hidden;
			this.ValueRequired = attributeDescription2.ValueRequired;
			// Each instance keeps its own dictionary, so this refills it from the source's users
			// instead of sharing the source's dictionary.
			this.UsersThatCanModify = attributeDescription2.UsersThatCanModify;
			this.CurrencySymbol = attributeDescription2.CurrencySymbol;
			this.Minimum = attributeDescription2.Minimum;
			this.Maximum = attributeDescription2.Maximum;
			this.NumberOfDecimalPlaces = attributeDescription2.NumberOfDecimalPlaces;
			this.ShowObjectModelForm = attributeDescription2.ShowObjectModelForm;
			this.LinksExists = attributeDescription2.LinksExists;
		}

		public DS.OID[] UsersThatCanModify
		{
			get
			{
				return Sets.GetKeyArray( _UsersThatCanModifyDictionary );
			}
			set
			{
				// This replaces the whole set. A null or empty value leaves it empty because
				// Append returns early.
				this._UsersThatCanModifyDictionary.Clear();
				this.AppendUsersThatCanModify( value );
			}
		}

		public void AppendUsersThatCanModify( params DS.OID[] usersOID )
		{
			if( usersOID == null || usersOID.Length == 0 )
				return;

			Sets.FillDictionary( this._UsersThatCanModifyDictionary, usersOID );
		}


		public bool CanModify( DS.OID userOID )
		{
			if( ReadOnly )
				return false;

			// An empty set means there is no restriction. For example, with ReadOnly false and no
			// users, any OID gets true. With users {A}, only A gets true.
			if( UsersThatCanModify == null || UsersThatCanModify.Length < 1 )
				return true;

			return _UsersThatCanModifyDictionary.ContainsKey( userOID );
		}
	}
}
