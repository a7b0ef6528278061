/*
 * Tells whether an object ID denotes a user by asking the access control manager what kind of
 * actor it is and comparing the answer with ActorIdentity.User.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ObjectIsUser
{
    /// <summary>
    /// Принадлежит ли объект пользователю
    /// </summary>
	class BelongToUser : IBelongToUser
    {
        IManager _AccMngr;

		public BelongToUser(IManager accMngr)
        {
            this._AccMngr = accMngr ?? throw new ArgumentNullException(nameof(accMngr));            
        }

        public bool IsUser(DS.OID userObjectID)
		{
			return this._AccMngr.WhatIs(userObjectID) == ActorIdentity.User;
		}
	}
}
