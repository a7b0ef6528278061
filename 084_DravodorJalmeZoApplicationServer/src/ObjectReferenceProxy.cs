
/*
 * Wraps the remoting proxy of a remote object in a second RealProxy, which forwards every call to
 * it and wraps any remote object returned by a call in the same way. The first wrapper takes the
 * scheme, host and port part of the object's URI, and wrappers of returned objects inherit it.
 * Those wrappers reorder the channel data in their object's ObjRef so the matching URL and its
 * channel item come first, then null the Identity's cached channel sink. Each wrapper shares the
 * Identity of the proxy it wraps and forwards IRemotingTypeInfo to it. The private RealProxy and
 * Identity members this needs are found once by reflection. If any is missing, or a wrapping
 * attempt throws, the class disables itself and Wrap hands references back unchanged.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Permissions;


using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
/// <summary>
/// Проксирует всю работу со ссылками на объекты сервера приложений.
/// Используется для подмены схем и хостов URL.
/// </summary>
public class ObjectReferenceProxy: RealProxy, IRemotingTypeInfo
{
    #region Static fields
    /// <summary>
    /// Private members reached by reflection: the proxy's Identity property and the Identity's
    /// cached channel sink field.
    /// </summary>
    private static PropertyInfo _IdentityObjectPropertyInfo;
    private static Type         _IdentityType;
    private static FieldInfo    _IdentityChannelSinkFieldInfo;
    
    /// <summary>
    /// Set by the static constructor or after any failed Wrap, and never cleared; from then on Wrap
    /// returns its input.
    /// </summary>
    private static bool _Disabled;
    #endregion

    #region Fields
    private RealProxy               _DownlevelRealProxy;
    /// <summary>
    /// Scheme, host and port part of the first wrapped object's URI, passed on to the wrappers of
    /// every object returned through this one.
    /// </summary>
    private String                  _PrefferedURLSchemeHostPortPart;
    /// <summary>
    /// Null when the wrapped proxy does not implement IRemotingTypeInfo; the members that need it
    /// then throw.
    /// </summary>
    private IRemotingTypeInfo       _RemotingTypeInfo;
    #endregion

    #region Static constructors
    static ObjectReferenceProxy()
    {
        // A missing Identity type makes GetField throw; the catch lets the null checks below
        // disable the class instead.
        try
        {
            _IdentityObjectPropertyInfo = typeof(RealProxy).GetProperty("IdentityObject",
                                                                        BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            _IdentityType = typeof(RealProxy).Assembly.GetType("System.Runtime.Remoting.Identity", false);
            _IdentityChannelSinkFieldInfo = _IdentityType.GetField("_channelSink",
                                                                   BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        }
        catch
        {
        }
        _Disabled = _IdentityObjectPropertyInfo == null ||
                    _IdentityType               == null ||
                    _IdentityChannelSinkFieldInfo == null;
        if (_Disabled)
        {
            TraceSource.Instance.TraceError("Dravodor.JalmeZo.ApplicationServer.Connection.ObjectReferenceProxy will be disabled due to initialization failure.");
        }
    }
    #endregion

    #region Static methods
    /// <summary>
    /// Эта функция - единственный способ создать объект класса
    /// <see cref="ObjectReferenceProxy"/>.
    /// </summary>
    /// <param name="objectReference">Настоящий объект, ссылка на который была получена.
    /// Он выдается за объект класса <see cref="ObjectReferenceProxy"/></param>
    /// <returns>Если класс <see cref="ObjectReferenceProxy"/>
    /// инициализирован успешно, то возвращается объект класса <see cref="ObjectReferenceProxy"/>,
    /// который ведет себя точно так же, как <paramref name="objectReference"/>.
    /// Если же закрытых полей класса <see cref="ObjectReferenceProxy"/> не удастся согласовать с тем,
    /// что происходит в классе <see cref="RealProxy"/>, то возвращается
    /// <paramref name="objectReference"/> без всякой обертки.</returns>
    public static Object Wrap(Object objectReference)
    {
        if (_Disabled)
            return objectReference;
        
        try
        {
            RealProxy realProxy = RemotingServices.GetRealProxy(objectReference);
            // An object already wrapped is not wrapped twice.
            if (realProxy is ObjectReferenceProxy)
            {
                return objectReference;
            }

            String uri = RemotingServices.GetObjectUri((MarshalByRefObject)objectReference);
            // Objects whose URI begins with "/" or "IOR:" are left unwrapped.
            if (uri != null && (uri.StartsWith("/") || uri.StartsWith("IOR:")))
                return objectReference;
            
            // The caller receives the transparent proxy, which presents the proxied type and sends
            // every call to Invoke.
            return new ObjectReferenceProxy(objectReference, realProxy).GetTransparentProxy();
        }
        catch (Exception exc)
        {
            TraceSource.Instance.TraceError("Dravodor.JalmeZo.ApplicationServer.Connection.ObjectReferenceProxy will be disabled due to wrapping failure: " + exc);
            _Disabled = true;
            return objectReference;
        }
    }

    /// <summary>
    /// Used for return values: the new wrapper inherits the preferred part and fixes its ObjRef.
    /// Unlike Wrap, it has no disabled check, and exceptions reach the caller of Invoke.
    /// </summary>
    private static Object _Wrap(Object objectReference, ObjectReferenceProxy objectReferenceProxy)
    {
        RealProxy realProxy = RemotingServices.GetRealProxy(objectReference);
        ObjectReferenceProxy p = new ObjectReferenceProxy(objectReference, realProxy, objectReferenceProxy);
        return p.GetTransparentProxy();
    }
    #endregion

    #region Constructors
    /// <summary>
    /// The base call makes the transparent proxy present the same type as the wrapped proxy.
    /// </summary>
    private ObjectReferenceProxy(Object objectReference, RealProxy realProxy): base(realProxy.GetProxiedType())
    {
        String uri = RemotingServices.GetObjectUri((MarshalByRefObject)objectReference);
        _PrefferedURLSchemeHostPortPart = URL.GetSchemeHostPortPart(uri);

        _Initialize(objectReference, realProxy, false);
    }

    private ObjectReferenceProxy(Object objectReference, RealProxy realProxy, ObjectReferenceProxy objectReferenceProxy): base(realProxy.GetProxiedType())
    {
        _PrefferedURLSchemeHostPortPart = objectReferenceProxy._PrefferedURLSchemeHostPortPart;

        _Initialize(objectReference, realProxy, true);
    }

    private void _Initialize(Object objectReference, RealProxy realProxy, bool fixObjRef)
    {
        _DownlevelRealProxy = realProxy;
        _RemotingTypeInfo = _DownlevelRealProxy as IRemotingTypeInfo;
        // Gives this proxy the same Identity instance as the wrapped one, so a later channel sink
        // reset affects both.
        _IdentityObjectPropertyInfo.SetValue(this, _IdentityObjectPropertyInfo.GetValue(_DownlevelRealProxy, null), null);

        if (fixObjRef)
            _FixObjectReference((MarshalByRefObject)objectReference);
    }

    /// <summary>
    /// Изменить оригинальный объект ссылки для того, чтобы приоритетной была правильная схема и правильный хост.
    /// </summary>
    /// <param name="objectReference">Объект в режиме MarshalByRef.</param>
    private void _FixObjectReference(MarshalByRefObject objectReference)
    {
        ObjRef objRef = RemotingServices.GetObjRefForProxy(objectReference);
        if (objRef != null)
        {
            Object[] channelData = objRef.ChannelInfo.ChannelData;
            if (channelData != null)
            {
                bool changed = false;
                int firstTcpChannelIndex = -1;
                // Item order is kept except for the swaps; firstTcpChannelIndex records the first
                // item that yields URLs, whatever its channel.
                for (int i = 0; i < channelData.Length; i++)
                {
                    String[] urls = ChannelProviders.Registry.GetURLsFromChannelDataItem(channelData[i]);
                    if (urls != null)
                    {
                        if (firstTcpChannelIndex == -1)
                            firstTcpChannelIndex = i;

                        // Needs an exact string match of a whole URL with the preferred part.
                        // Example: items [A without URLs, B with (u1, u2), C with (u3, p)] give
                        // first index 1. At C, p is swapped to the front of C's list, and C is
                        // swapped with B, giving [A, C, B].
                        int index = Array.IndexOf(urls, _PrefferedURLSchemeHostPortPart);
                        if (index != -1)
                        {
                            if (index != 0)
                                Utility.Swap(ref urls[0], ref urls[index]);
                            if (i != firstTcpChannelIndex)
                                Utility.Swap(ref channelData[firstTcpChannelIndex], ref channelData[i]);
                            changed = true;
                            // Only the first matching item is moved.
                            break;
                        }
                    }
                }
                if (changed)
                {
                    // An ObjRef left unchanged keeps its cached sink; only a reorder resets it on
                    // the shared Identity.
                    _IdentityChannelSinkFieldInfo.SetValue(_IdentityObjectPropertyInfo.GetValue(this, null), null);
                }
            }
        }
    }
    #endregion

    #region Methods
    public override String ToString()
    {
        return _DownlevelRealProxy.ToString() + " wrapped by " + base.ToString();
    }

    public override IMessage Invoke(IMessage msg)
    {
        // Every call goes to the wrapped proxy; only the return value may be replaced, while out
        // arguments and exceptions pass through.
        IMessage result = _DownlevelRealProxy.Invoke(msg);
        IMethodReturnMessage methodReturnMessage = result as IMethodReturnMessage;
        if (methodReturnMessage != null)
        {
            Object retVal = methodReturnMessage.ReturnValue;
            // Only a non-null transparent proxy is wrapped, so plain values come back as they are.
            if (retVal != null && RemotingServices.IsTransparentProxy(retVal))
                result = new MethodReturnMessage(methodReturnMessage, _Wrap(retVal, this));
        }
        return result;
    }

    private void _ValidateRemotingTypeInfoExistance()
    {
        if (_RemotingTypeInfo == null)
            throw new InvalidOperationException("Downlevel RealProxy doesn't support IRemotingTypeInfo interface.");
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.Infrastructure)]
    public bool CanCastTo(Type fromType, Object o)
    {
        _ValidateRemotingTypeInfoExistance();
        return _RemotingTypeInfo.CanCastTo(fromType, o);
    }

    public String TypeName
    {
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.Infrastructure)]
        get
        {
            _ValidateRemotingTypeInfoExistance();
            return _RemotingTypeInfo.TypeName;
        }
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.Infrastructure)]
        set
        {
            _ValidateRemotingTypeInfoExistance();
            _RemotingTypeInfo.TypeName = value;
        }
    }
    #endregion

    #region Nested classes
    /// <summary>
    /// Return message that delegates every member to the original except ReturnValue, which holds
    /// the wrapped object.
    /// </summary>
    private class MethodReturnMessage: IMethodReturnMessage
    {
        #region Fields
        private IMethodReturnMessage    _BasicalMethodReturnMessage;
        private Object                  _ReturnValue;
        #endregion

        #region Constructors
        public MethodReturnMessage(IMethodReturnMessage _basicalMethodReturnMessage, Object returnValue)
        {
            _BasicalMethodReturnMessage = _basicalMethodReturnMessage;
            _ReturnValue = returnValue;
        }
        #endregion
    
        #region IMethodReturnMessage members
        public Exception Exception { get { return _BasicalMethodReturnMessage.Exception; } }
        public Object GetOutArg(int argNum) { return _BasicalMethodReturnMessage.GetOutArg(argNum); }
        public String GetOutArgName(int index) { return _BasicalMethodReturnMessage.GetOutArgName(index); }
        public int OutArgCount { get { return _BasicalMethodReturnMessage.OutArgCount; } }
        public Object[] OutArgs { get { return _BasicalMethodReturnMessage.OutArgs; } }
        public Object ReturnValue { get { return _ReturnValue; } }
        #endregion
    
        #region IMethodMessage members
        public int ArgCount { get { return _BasicalMethodReturnMessage.ArgCount; } }
        public Object[] Args { get { return _BasicalMethodReturnMessage.Args; } }
        public Object GetArg(int argNum) { return _BasicalMethodReturnMessage.GetArg(argNum); }
        public String GetArgName(int index) { return _BasicalMethodReturnMessage.GetArgName(index); }
        public bool HasVarArgs { get { return _BasicalMethodReturnMessage.HasVarArgs; } }
        public LogicalCallContext LogicalCallContext { get { return _BasicalMethodReturnMessage.LogicalCallContext; } }
        public MethodBase MethodBase { get { return _BasicalMethodReturnMessage.MethodBase; } }
        public String MethodName { get { return _BasicalMethodReturnMessage.MethodName; } }
        public Object MethodSignature { get { return _BasicalMethodReturnMessage.MethodSignature; } }
        public String TypeName { get { return _BasicalMethodReturnMessage.TypeName; } }
        public String Uri { get { return _BasicalMethodReturnMessage.Uri; } }
        #endregion
    
        #region IMessage
        public IDictionary Properties { get { return _BasicalMethodReturnMessage.Properties; } }
        #endregion
    }
    #endregion
}
}
