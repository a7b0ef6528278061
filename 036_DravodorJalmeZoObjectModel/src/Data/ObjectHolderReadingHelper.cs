/*
 * Marks objects as read or unread on a thread-pool worker. The constructor captures the session,
 * the flag and the OIDs. SetReadingFlags queues _Thread, which asks the messaging manager to set
 * the flag. If that throws BAD_OPERATION, it reads each object's ObjectReaded property and writes
 * only the objects whose value differs. Errors in the worker go to trace output and are not
 * rethrown.
 */
using System;
using System.Collections.Generic;
using omg.org.CORBA;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ThreadManagement;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
	public class ObjectHolderReadingHelper
	{

		#region Fields
		private IJalmeZoSession _JalmeZoSession;
		private Boolean _IsReaded;
		private DS.OID[] _ObjectOIDs;
		#endregion Fields

		#region Constructor
		public ObjectHolderReadingHelper( IJalmeZoSession jalmeZoSession, bool isReaded, params DS.OID[] oids )
		{
			this._JalmeZoSession = jalmeZoSession;
			this._IsReaded = isReaded;
			this._ObjectOIDs = oids;
		}
		#endregion Constructor

		#region Public functions

		public void SetReadingFlags()
		{
			// This returns at once, so the caller cannot tell when, or whether, the flags changed.
			MonitoredThreadPoolLocalized.QueueUserWorkItem( a => _Thread(), "SetReadingFlags" );
		}
		#endregion Public functions

		// This function should be executed in a separate thread.
		private void _Thread()
		{
			if( this._ObjectOIDs == null || this._ObjectOIDs.Length == 0)
				return;

			try
			{
				_JalmeZoSession.MessagingManager.SetReadFlag( this._ObjectOIDs, _IsReaded );
			}
			catch( BAD_OPERATION ) // Fall back to old system.
			{
				try
				{
					IPropertyValueHolder[][] ph = this._JalmeZoSession.GetObjectsProperties( this._ObjectOIDs, PropertyTags.ObjectReaded );

					List<DS.OID> lsOIDs = new List<DS.OID>( this._ObjectOIDs.Length );
					var propertiesToSet = new List<DS.ObjectProperty[]>( this._ObjectOIDs.Length );
					var propertyToDelete =  new List<DS.TPropertyTag[]>( this._ObjectOIDs.Length );

					DS.ObjectProperty property = new DS.ObjectProperty();
					property.PropertyTag = PropertyTags.ObjectReaded;
					property.Value.SetbVal( this._IsReaded );

					for( int i = 0; i < this._ObjectOIDs.Length; i++ )
					{
						// A missing property counts as unread. With _IsReaded true, an absent
						// property gives false, so the object is queued. An existing true value is
						// skipped. This relies on ph[i] matching _ObjectOIDs[i].
						if( ( ph[ i ][ 0 ].Exists && ph[ i ][ 0 ].Property.GetbVal() ) != this._IsReaded )
						{
							propertiesToSet.Add( new DS.ObjectProperty[] { property } );
							lsOIDs.Add( this._ObjectOIDs[ i ] );
							propertyToDelete.Add(new DS.TPropertyTag[]{ PropertyTags.ObjectReaded });
						}
					}
					if( lsOIDs.Count != 0 )
					{
						// Unread is written by deleting the property, not by setting false, which
						// matches absence being read as unread.
						if ( this._IsReaded )
							this._JalmeZoSession.ObjectDataManager.SetProperties( lsOIDs.ToArray(), propertiesToSet.ToArray() );
						else
							this._JalmeZoSession.ObjectDataManager.DeleteProperties( lsOIDs.ToArray(), propertyToDelete.ToArray() );
					}
				}
				catch( Exception exc )
				{
					System.Diagnostics.Trace.WriteLine( exc.ToString() );
				}
			}
			catch( Exception exc )
			{
				System.Diagnostics.Trace.WriteLine( exc.ToString() );
			}

		}

		/// <summary>
		/// Builds a helper and queues its work in one call, with the same asynchronous behaviour.
		/// </summary>
		public static void SetReadingFlags( IJalmeZoSession jalmeZoSession, bool isReaded, params DS.OID[] oids )
		{
			ObjectHolderReadingHelper helper = new ObjectHolderReadingHelper( jalmeZoSession, isReaded, oids );
			helper.SetReadingFlags();
		}
	}
}
