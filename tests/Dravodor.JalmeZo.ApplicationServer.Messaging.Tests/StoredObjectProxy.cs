using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer.IO;

/// <summary>
/// An in-memory stored object (DS.IObject) for driving the adapters: properties by id, child
/// objects by container, and property streams. Missing properties come back as MAPI_E_NOT_FOUND.
/// </summary>
class StoredObjectProxy : RealProxy, IRemotingTypeInfo
{
	static int _NextOid;

	public readonly Dictionary<short, DS.ObjectProperty> Properties = new Dictionary<short, DS.ObjectProperty>();
	public readonly Dictionary<short, List<StoredObjectProxy>> Children = new Dictionary<short, List<StoredObjectProxy>>();
	public readonly Dictionary<short, MemoryStream> Streams = new Dictionary<short, MemoryStream>();
	public readonly DS.OID Oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString((++_NextOid).ToString("X40"));

	public StoredObjectProxy() : base(typeof(DS.IObject)) { }

	public DS.IObject Object { get { return (DS.IObject)GetTransparentProxy(); } }

	public string TypeName { get; set; }

	public bool CanCastTo(Type fromType, object o) { return true; }

	public StoredObjectProxy Add(DS.TPropertyTag container, params DS.ObjectProperty[] properties)
	{
		var child = new StoredObjectProxy();
		child._Set(properties);
		_ChildList(container).Add(child);
		return child;
	}

	public byte[] StreamData(DS.TPropertyTag tag)
	{
		return Streams[tag.Id].ToArray();
	}

	public override IMessage Invoke(IMessage message)
	{
		var call = (IMethodCallMessage)message;
		object[] a = call.InArgs;
		object result = null;
		switch (call.MethodName)
		{
			case "get_PropertyTags": result = Properties.Values.Select(p => p.PropertyTag).ToArray(); break;
			case "GetProperties": result = ((DS.TPropertyTag[])a[0]).Select(_Get).ToArray(); break;
			case "GetProperty":
			case "GetPropertyNoThrow": result = _Get((DS.TPropertyTag)a[0]); break;
			case "SetProperties": _Set((DS.ObjectProperty[])a[0]); break;
			case "SetProperty": _Set((DS.ObjectProperty)a[0]); break;
			case "GetObjectOIDsByPropertyTag": result = _ChildList((DS.TPropertyTag)a[0]).Select(c => c.Oid).ToArray(); break;
			case "OpenObject": result = _ChildList((DS.TPropertyTag)a[0]).First(c => DS.OIDExtensions.IsEquals(c.Oid, (DS.OID)a[1])).Object; break;
			case "CreateObject": result = Add((DS.TPropertyTag)a[0]).Object; break;
			case "OpenProperty": result = new StreamExWrapper(Streams[((DS.TPropertyTag)a[0]).Id] = new MemoryStream()); break;
			case "set_CategoryId":
			case "SaveChanges":
			case "Destroy":
			case "RemoveRef": break;
			default: throw new NotSupportedException(call.MethodName);
		}
		return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
	}

	List<StoredObjectProxy> _ChildList(DS.TPropertyTag container)
	{
		List<StoredObjectProxy> list;
		if (!Children.TryGetValue(container.Id, out list))
			Children[container.Id] = list = new List<StoredObjectProxy>();
		return list;
	}

	DS.ObjectProperty _Get(DS.TPropertyTag tag)
	{
		DS.ObjectProperty property;
		if (Properties.TryGetValue(tag.Id, out property))
			return property;
		property = new DS.ObjectProperty { PropertyTag = new DS.TPropertyTag(DS.ptError.ConstVal, tag.Id) };
		property.Value.SetlErr(unchecked((int)0x8004010F));
		return property;
	}

	void _Set(params DS.ObjectProperty[] properties)
	{
		foreach (DS.ObjectProperty property in properties)
			Properties[property.PropertyTag.Id] = property;
	}
}
