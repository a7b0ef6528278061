using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text;
using System.Diagnostics;
using System.Security.Principal;

namespace Dravodor.JalmeZo.Client {
    internal class JalmeZoClientManager
    {
        private static bool _IsServerChannelRegistered;
        public static bool IsServerChannelRegistered => _IsServerChannelRegistered;
        

        public static bool TryRegisterChannel() {
            return _TryRegisterServerChannel() || _TryRegisterClientChannel();
        }

        private static bool _TryRegisterClientChannel()
        {
            return _TryRegisterChannel(string.Empty);
        }

        private static bool _TryRegisterServerChannel() {

            // Returns early so a repeated call does not register the same channel name again,
            // which ChannelServices rejects with an exception.
            if (IsServerChannelRegistered)
                return true;


            _IsServerChannelRegistered = _TryRegisterChannel(ChanelName);
            return IsServerChannelRegistered;
        }

        private static bool _TryRegisterChannel(string chanelName) {
            try
            {
                IpcChannel chn;
                if (string.IsNullOrEmpty(chanelName))
                {
                    chn = new IpcChannel();
                }
                else
                {
                    IDictionary props = new Hashtable();
                    props["portName"] = chanelName;
                    // Only the current Windows account may connect, and exclusiveAddressUse stops
                    // a second process from opening the same port name.
                    props["authorizedGroup"] = _GetCurrentUserAccountName();
                    props["exclusiveAddressUse"] = true;
                    chn = new IpcChannel(props, null, null);
                }

                ChannelServices.RegisterChannel(chn, false);
                var remoteObjName = _GetRemoteObjectName();

                RemotingConfiguration.RegisterWellKnownServiceType(typeof(JalmeZoClientRemoteManager), remoteObjName, WellKnownObjectMode.Singleton);

                return true;
            }
            catch {
                // Any failure, including account translation or a taken port, yields false so
                // TryRegisterChannel moves on to the next option.
                return false;
            }
        }

        private static string _GetCurrentUserAccountName() {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return identity.User.Translate(typeof(NTAccount)).Value;
            }
        }

        private static string _GetRemoteObjectName() {
            //append string representing current user, because multiple clien instances
            //can share the same ipc channel.
            var usr = System.Environment.UserName;
            var usrInBytes = Encoding.UTF8.GetBytes(usr);
            // User "ab" gives UTF-8 bytes 61 62, then "61-62", then "6162", so the URI is
            // "RemoteManager_6162".
            var usrStr = BitConverter.ToString(usrInBytes).Replace("-", string.Empty);
            var objName = "RemoteManager_" + usrStr;

            return objName;
        }

        internal static IJalmeZoClientRemoteManager Connect()
        {
            IJalmeZoClientRemoteManager chn = null;
            try
            {
                var remoteObjName = _GetRemoteObjectName();
                var url = "ipc://" + ChanelName + "/" + remoteObjName;
                // GetObject only creates a proxy, so a missing server shows up on the first remote
                // call rather than here.
                chn = Activator.GetObject(typeof(IJalmeZoClientRemoteManager), url) as IJalmeZoClientRemoteManager;
            }
            catch (Exception ex) {
                Trace.WriteLine("JalmeZoClientRemoteManager.Connect " + ex.ToString());
            }
            return chn;
        }

        public static string ChanelName {
            get {
                // Spaces are removed, so user "a b" gives "JalmeZoClient.ab".
                return "JalmeZoClient." + Environment.UserName.Trim().Replace(" ", "");
            }
        }
    }
}
