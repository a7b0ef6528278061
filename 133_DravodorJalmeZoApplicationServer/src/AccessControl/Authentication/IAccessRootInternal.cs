using System;

using Ch.Elca.Iiop.Idl;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication
{
    using KickEvent = DS.Events.UserKickByServerReason;

    /// <summary>
    /// Internal version of IAccessRoot. Additional functionallity if offered to another internal classes.
    /// </summary>
    internal interface IAccessRootInternal : FD.IAccessRoot, IDisposable
    {
        /// <summary>
        /// Applies only to the current logical call context; pair it with
        /// UnskipMaintainceModeCheckForCurrentLogicalContext, or later logins in that context keep
        /// bypassing the check.
        /// </summary>
        void SkipMaintainceModeCheckForCurrentLogicalContext();
        void UnskipMaintainceModeCheckForCurrentLogicalContext();
        /// <summary>
        /// In order to avoid looping while check if the object exist on the network it is advised 
        /// to set the server id to the one of the server that currently hosts the object
        /// </summary>
        /// <param name="id">id of the correct server the session belogs to</param>
        void SetServerUID(DS.DCEUUID id);

        /// <summary>
        /// Makes the access root reachable by clients.
        /// </summary>
        void Publish();

        /// <summary>
        /// Provides a communication between maintenance mode administrator and all user that try to authenticate.
        /// </summary>
        string MaintainceModeDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Factory used for all objects created from this interface.
        /// </summary>
        ISessionFactoryInternal SessionFactory
        {
            get;
            set;
        }

        /// <summary>
        /// Set this before creating sessions that report to the process monitor.
        /// </summary>
        Monitoring.IProcessMonitorFactory ProcessMonitorFactory
        {
            get;
            set;
        }
    }
}
