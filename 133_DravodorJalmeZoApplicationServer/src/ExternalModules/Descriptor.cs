/*
 * Holds the runtime state of one external module: its configuration, the interface names it says
 * it supports, when its connection is next checked, whether a user stopped it, and its live
 * connection. The live connection is an instance identifier, a module interface and a user
 * session. Each group of fields has its own lock object, and the three connection fields share
 * one. SetConnection fills the connection, and DestroyConnection clears it and destroys the
 * session. GetInterface works only between those two calls: it asks the module once for its
 * supported names, checks the requested name and then hands the request to the module.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules {
    internal class Descriptor {
        public ExternalModuleInformation Information;
        public string[] _SupportedInterfaceNames;
        public readonly object _SupportedInterfaceNamesSync = new object();
        /// <summary>
        /// This is set to true before the provider is queried. A module with no provider, or whose
        /// provider throws, is therefore never asked again, and its names stay null.
        /// </summary>
        private bool _SupportedInterfaceNamesGot;

        public string[] SupportedInterfaceNames {
            get {
                lock(_SupportedInterfaceNamesSync)
                    return _SupportedInterfaceNames;
            }
        }

        /// <summary>
        /// AdjustNextCheckConnectionTime writes MinValue here when the module's keep-alive period
        /// is not positive.
        /// </summary>
        public System.DateTime _NextCheckConnectionTime = System.DateTime.MinValue;
        private readonly object _NextCheckConnectionTimeSync = new object();

        public DateTime NextCheckConnectionTime {
            get {
                lock(_NextCheckConnectionTimeSync)
                    return _NextCheckConnectionTime;
            }
            set {
                lock(_NextCheckConnectionTimeSync)
                    _NextCheckConnectionTime = value;
            }
        }

        public bool _HasBeenStoppedByUser;
        private readonly object _HasBeenStoppedByUserSync = new object();

        public bool HasBeenStoppedByUser {
            get {
                lock(_HasBeenStoppedByUserSync)
                    return _HasBeenStoppedByUser;
            }
            set {
                lock(_HasBeenStoppedByUserSync)
                    _HasBeenStoppedByUser = value;
            }
        }

        public string _UniqueInstanceIdentifier;
        public EXT.IExternalModule _Interface;
        public FD.IUserSession _Session;

        /// <summary>
        /// Guards all three connection fields, which SetConnection and DestroyConnection change
        /// together.
        /// </summary>
        private readonly object _ConnectionSync = new object();

        public string UniqueInstanceIdentifier {
            get {
                lock(_ConnectionSync)
                    return _UniqueInstanceIdentifier;
            }
        }

        public EXT.IExternalModule Interface {
            get {
                lock(_ConnectionSync)
                    return _Interface;
            }
        }

        public FD.IUserSession Session {
            get {
                lock(_ConnectionSync)
                    return _Session;
            }
        }

        /// <summary>
        /// Supplies a new, default ExternalModuleInformation.
        /// </summary>
        public Descriptor()
            : this(new ExternalModuleInformation()) {
        }

        public Descriptor(ExternalModuleInformation information) {
            this.Information = information;
        }

        /// <summary>
        /// Throws NotStarted when no connection is set and InvalidOperationException when the
        /// module's name list excludes interfaceName. Otherwise it returns the module's own
        /// GetInterface result for the user session, the name and the location string of the
        /// module's object ID.
        /// </summary>
        internal Object GetInterface(FD.IUserSession userSession, String interfaceName) {
            // The Interface getter is read once here, so a concurrent DestroyConnection cannot
            // leave it null after this check.
            var moduleInterface = Interface;
            if(moduleInterface == null)
                throw new NotStarted(ExternalModules.Resource.ExternalModuleNotStarted, Information.UniqueName);
            var isCorrectInterface = false;
            var needSetInterfaces = false;
            lock(this) {
                needSetInterfaces = !_SupportedInterfaceNamesGot;
            }
            // Only the first call on a descriptor reaches this branch. A module that does not
            // implement ISupportedInterfaceNamesProvider accepts the first request without a
            // check.
            if(needSetInterfaces) {
                lock(this)
                    _SupportedInterfaceNamesGot = true;
                var provider = moduleInterface as ISupportedInterfaceNamesProvider;
                if(provider == null)
                    isCorrectInterface = true;
                else {
                    try {
                        var supportedInterfaceNames = provider.SupportedInterfaceNames;
                        lock(_SupportedInterfaceNamesSync)
                            _SupportedInterfaceNames = supportedInterfaceNames;
                    }
                    catch(System.Exception) {
                        // The exception is swallowed. The names stay null, so this call and every
                        // later one accept any interface name.
                        isCorrectInterface = true;
                    }
                }
            }
            // A null list accepts every name, but an empty array rejects every name. For example,
            // with the list {"A","B"} a request for "C" throws InvalidOperationException.
            if(SupportedInterfaceNames == null)
                isCorrectInterface = true;
            else {
                // String == is an ordinal, case-sensitive match.
                foreach(var name in SupportedInterfaceNames)
                    if(name == interfaceName) {
                        isCorrectInterface = true;
                        break;
                    }
            }
            if(isCorrectInterface == false)
                throw new InvalidOperationException(String.Format(ExternalModules.Resource.ExternalModuleDoesNotSupportInterface,
                    Information.DisplayName, interfaceName));

            // userSession is dereferenced here, so a null session throws NullReferenceException.
            return moduleInterface.GetInterface(userSession, interfaceName, userSession.LocationStringFromOID(Information.ObjectID));
        }

        /// <summary>
        /// Replaces any earlier connection without destroying that connection's session. Only
        /// DestroyConnection calls Destroy.
        /// </summary>
        public void SetConnection(EXT.IExternalModule externalModule, ISession session) {
            lock(_ConnectionSync) {
                _UniqueInstanceIdentifier = externalModule.UniqueInstanceIdentifier;
                _Interface = externalModule;
                _Session = (FD.IUserSession)session;
            }
        }

        /// <summary>
        /// The session is destroyed while _ConnectionSync is held, so a concurrent SetConnection
        /// waits until it is gone. Repeated calls are harmless because _Session is null after the
        /// first.
        /// </summary>
        public void DestroyConnection() {
            lock(_ConnectionSync) {
                _UniqueInstanceIdentifier = null;
                _Interface = null;
                if(_Session != null) {
                    _Session.Destroy();
                    _Session = null;
                }
            }
        }

        /// <summary>
        /// For example, a period of 30 gives now plus 30 seconds, and a period of 0 or less gives
        /// MinValue.
        /// </summary>
        public void AdjustNextCheckConnectionTime() {
            if(Information.KeepConnectionAlivePeriod > 0)
                NextCheckConnectionTime = DateTime.Now + TimeSpan.FromSeconds(Information.KeepConnectionAlivePeriod);
            else
                NextCheckConnectionTime = DateTime.MinValue;
        }
    }
}
