using System;
using System.Collections.Generic;
using System.Runtime.Remoting;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
    /// <summary>Compares two subscibers with respect to <see cref="IEventSubscriber"/> and System.RunTime.Remoting for a proxy subscriber object.</summary>
    internal class EventSubscriberComparer: IEqualityComparer<IEventSubscriber>
    {
        public static readonly EventSubscriberComparer Instance = new EventSubscriberComparer();

        /// <summary><see cref="IEqualityComparer{T}"/> Interface: Determines if the two objects are equal.</summary>
        public bool Equals(IEventSubscriber x, IEventSubscriber y)
        {
            // A proxy and a local object are never equal, even if the proxy refers to that same
            // object.
            bool xIsProxy = RemotingServices.IsTransparentProxy(x);

            if ( xIsProxy != RemotingServices.IsTransparentProxy(y) )
            {
                return false;
            }

            // Two proxies count as equal when their object URIs match, so separate proxies to one
            // remote subscriber compare equal.
            if ( xIsProxy )
            {
                String xObjectUri = RemotingServices.GetObjectUri((MarshalByRefObject)x);
                String yObjectUri = RemotingServices.GetObjectUri((MarshalByRefObject)y);
                return xObjectUri == yObjectUri;
            }
            else
            {
                // Local subscribers are compared by reference here, because the comparison is made
                // through the interface type.
                return x == y;
            }
        }

        /// <summary><see cref="IEqualityComparer{T}"/> Interface: Returns a hash code for the specified object.</summary>
        public int GetHashCode(IEventSubscriber obj)
        {
            // The hash must follow the same split as Equals, so that proxies with one URI land in
            // the same bucket.
            if ( RemotingServices.IsTransparentProxy(obj) )
            {
                string objectUri = RemotingServices.GetObjectUri((MarshalByRefObject)obj);

                // A proxy without a URI hashes to zero; Equals still treats two such proxies as
                // equal, because null equals null.
                if ( objectUri == null )
                {
                    return 0;
                }
                else
                {
                    return objectUri.GetHashCode();
                }
            }
            else
            {
                return obj.GetHashCode();
            }
        }
    }
}
