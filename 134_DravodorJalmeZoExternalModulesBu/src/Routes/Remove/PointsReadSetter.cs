/*
 * Marks route points as read on behalf of executors that are groups. It pairs each point with the
 * executor at the same index, asks the access control manager which executors are groups, and
 * writes a per-user ObjectReaded flag for those pairs only. All writes go in one batch through a
 * cloned admin session, inside a scope that ignores object locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Remove
{
	// { Interface

	public interface IPointsReadSetter
	{
		void	SetReadFlagToPoints();
	}

	// }

	// { Destribution


	class PointsReadSetter : IPointsReadSetter
	{
		private ISession _AdminSession;
		private List<OID> _ExecutorsToReadPoints;
		private List<OID> _ExecutorsPoints;

		/// <summary>
		/// Null or empty lists are rejected. The lists are stored by reference, so changes the
		/// caller makes after construction affect SetReadFlagToPoints.
		/// </summary>
		public PointsReadSetter(ISession adminSession, List<OID> executorsToReadPoints, List<OID> executorsPoints)
		{
			_AdminSession = adminSession ?? throw new ArgumentNullException(nameof(adminSession));
			_ExecutorsToReadPoints = executorsToReadPoints ?? throw new ArgumentNullException(nameof(executorsToReadPoints));
			_ExecutorsPoints = executorsPoints ?? throw new ArgumentNullException(nameof(executorsPoints));

			if (0 == executorsToReadPoints.Count)
				throw new ArgumentException("executorsToReadPoints.Count == 0", nameof(executorsToReadPoints));
			if (0 == executorsPoints.Count)
				throw new ArgumentException("executorsPoints.Count == 0", nameof(executorsPoints));
		}

		public void	SetReadFlagToPoints()
		{
			// This check matters only if the caller empties the list after construction.
			if (_ExecutorsToReadPoints.Count > 0)
				_SetReadFlagToPoints(_ExecutorsPoints.ToArray(), _ExecutorsToReadPoints.ToArray());
		}

		/// <summary>
		/// pointIDs[i] pairs with executorsIDs[i] and executors[i], so executorsIDs must be at
		/// least as long as pointIDs. For example, points [P1, P2] with executors [G, U], where
		/// only G is a group, give a single write: P1 flagged for G.
		/// </summary>
		private void		_SetReadFlagToPoints(OID[] pointIDs, OID[] executorsIDs)
		{
			// One property instance, set to true, is shared by every UserProperty built in the
			// loop.
			ObjectProperty objectReadProp = new ObjectProperty() 
			{ 
				PropertyTag = PropertyTags.ObjectReaded 
			};
			objectReadProp.Value.SetbVal(true);

			using (var adminSess = _AdminSession.Clone())
			{
				var accessControlManager = adminSess.AccessControlManager;
				var executors = accessControlManager.WhatAre(executorsIDs);

				var data = adminSess.ObjectDataManager;

				using (data.BeginIgnoreObjectLocks())
				{
					List<OID> objects = new List<OID>();
					List<UserProperty[]> properties = new List<UserProperty[]>();

					for (int i = 0; i < pointIDs.Length; i++)
					{
						OID pointID = pointIDs[i];
						OID executorTaskID = executorsIDs[i];

						if (executors[i] != ActorIdentity.Group)
							continue;

						objects.Add(pointID);
						UserProperty p = new UserProperty(objectReadProp, executorTaskID);
						properties.Add(new UserProperty[] { p });
					}

					// The batch call is skipped when no executor was a group.
					if (objects.Count > 0)
						data.SetProperties(objects.ToArray(), properties.ToArray());
				}
			}
		}
	}

	// }
}
