/*
 * Pairs a container OID with a children-validated flag as one equatable, hashable key.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
internal class Container : IEquatable<Container>
{
private DS.OID _ContainerOID;
private bool _ChildrenValidated;
private int _HashCode;

public Container(DS.OID containerOID, bool childrenValidated)
{
_ContainerOID = containerOID;
_ChildrenValidated = childrenValidated;
// The low hash bit carries the flag: an OID hash of 6 gives 7 when validated and 6 otherwise.
_HashCode = _ChildrenValidated
? OID.EqualityComparer.Instance.GetHashCode(_ContainerOID) | 1
: OID.EqualityComparer.Instance.GetHashCode(_ContainerOID) & ~1;
}

public override int GetHashCode()
{
return _HashCode;
}

bool IEquatable<Container>.Equals(Container other)
{
// Equal only when both the flag and the OID match.
return _ChildrenValidated == other._ChildrenValidated && OID.Equals(_ContainerOID, other._ContainerOID);
}
}
}
