/*
 * Holds one value out of 24 typed alternatives, chosen by a short discriminator, and exposes it as
 * an IDL union through IIOP.NET attributes. Each Set method marks the union initialized, stores
 * its argument into one of two overlapping storage structs and records the matching discriminator.
 * The paired Get method first checks that something was set and then that the discriminator still
 * names its own alternative. Value-typed alternatives share one explicit-layout struct and
 * reference-typed ones share another, so only the alternative set last can be read. SetDefault
 * records a discriminator that names no member, and GetObjectData with the private constructor
 * write and read the flag, the discriminator and only the active field.
 */
namespace DS
{
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using omg.org.CORBA;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.CorbaObjRef;
using Ch.Elca.Iiop.MessageHandling;
using Ch.Elca.Iiop.Util;
/// <summary>
/// Every covered discriminator value must appear identically in GetCoveredDiscrValues, SetDefault,
/// GetFieldForDiscriminator, GetObjectData and the deserialization constructor. Adding an
/// alternative means editing all five places and adding a Get/Set pair, or the union will disagree
/// with itself about which values have a member.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[IdlUnion]
[RepositoryID("IDL:DS/PropertyValue:1.0")]
public struct PropertyValue : IIdlEntity, System.Runtime.Serialization.ISerializable {
/// <summary>
/// All instance fields sit at offset 0 and so share the same bytes: writing m_lVal overwrites what
/// m_iVal or m_dblVal held, and reading another field afterwards would reinterpret those bytes. The
/// discriminator checks in the getters are what keep callers reading only the field that was last
/// written.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
private struct ValueTypes {
[FieldOffset(0)]
internal short m_iVal;
/// <summary>
/// Static, so it takes no part in the explicit layout; GetFieldForDiscriminator uses it to look up
/// the storage fields by name.
/// </summary>
public static System.Type s_type = typeof(ValueTypes);
[FieldOffset(0)]
internal int m_lVal;
[FieldOffset(0)]
internal float m_fVal;
[FieldOffset(0)]
internal double m_dblVal;
[FieldOffset(0)]
internal long m_curVal;
[FieldOffset(0)]
internal int m_lErr;
[FieldOffset(0)]
internal bool m_bVal;
[FieldOffset(0)]
internal long m_liVal;
[FieldOffset(0)]
internal long m_tVal;
[FieldOffset(0)]
internal OID m_oidVal;
}
/// <summary>
/// Reference-typed alternatives overlap in a struct of their own, apart from ValueTypes, because
/// the runtime refuses to load a type whose object references overlap non-reference fields, while
/// references overlapping one another are allowed. Any of these may be null, and a setter given
/// null still switches the discriminator.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
private struct ReferenceTypes {
[FieldOffset(0)]
[StringValue]
[WideChar(false)]
internal string m_strVal;
public static System.Type s_type = typeof(ReferenceTypes);
/// <summary>
/// Same storage and same .NET type as m_strVal; only the WideChar(true) attribute differs, which
/// changes how the marshaller treats the string.
/// </summary>
[FieldOffset(0)]
[StringValue]
[WideChar(true)]
internal string m_wstrVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal byte[] m_binVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal short[] m_MViVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal int[] m_MVlVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal float[] m_MVfVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal double[] m_MVdblVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal long[] m_MVcurVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal long[] m_MVliVal;
[FieldOffset(0)]
[IdlSequence(0)]
[WideChar(false)]
[StringValue]
internal string[] m_MVstrVal;
[FieldOffset(0)]
[IdlSequence(0)]
[StringValue]
[WideChar(true)]
internal string[] m_MVwstrVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal long[] m_MVtVal;
/// <summary>
/// One IdlSequence attribute per array level describes the jagged array as a sequence of sequences.
/// </summary>
[FieldOffset(0)]
[IdlSequence(1)]
[IdlSequence(0)]
internal byte[][] m_MVbinVal;
[FieldOffset(0)]
[IdlSequence(0)]
internal OID[] m_MVoidVal;
}
/// <summary>
/// False in a default-constructed struct, so every getter throws until some Set method or
/// SetDefault has run.
/// </summary>
private bool m_initalized;
public bool IsInitalized { get { return m_initalized; } }
/// <summary>
/// Static handle on this struct's type, outside the instance data.
/// </summary>
public static System.Type s_type = typeof(PropertyValue);
/// <summary>
/// Selects the live alternative; it is zero in a default struct, and zero is not among the covered
/// values.
/// </summary>
private short m_discriminator;
/// <summary>
/// Both storage structs exist side by side in every instance; only the one holding the current
/// discriminator's field is meaningful, and the other keeps whatever was last written to it.
/// </summary>
private ValueTypes _ValueTypes;
private ReferenceTypes _ReferenceTypes;
/// <summary>
/// Read-only view of the selector; besides deserialization, only the Set methods and SetDefault
/// change it.
/// </summary>
public short Discriminator { get { return m_discriminator; } }
/// <summary>
/// Returns the 24 discriminator values that have a dedicated member, as a fresh array on each call.
/// Each entry is boxed as a short rather than an int, because a boxed int never Equals a boxed
/// short, so comparing entries against the short discriminator would fail.
/// </summary>
private static object[] GetCoveredDiscrValues() {
object[] coveredDiscrValues = new object[24];
coveredDiscrValues[0] = ((short) 2);
coveredDiscrValues[1] = ((short) 3);
coveredDiscrValues[2] = ((short) 4);
coveredDiscrValues[3] = ((short) 5);
coveredDiscrValues[4] = ((short) 6);
coveredDiscrValues[5] = ((short) 10);
coveredDiscrValues[6] = ((short) 11);
coveredDiscrValues[7] = ((short) 20);
coveredDiscrValues[8] = ((short) 30);
coveredDiscrValues[9] = ((short) 31);
coveredDiscrValues[10] = ((short) 64);
coveredDiscrValues[11] = ((short) 258);
coveredDiscrValues[12] = ((short) 3840);
coveredDiscrValues[13] = ((short) 4098);
coveredDiscrValues[14] = ((short) 4099);
coveredDiscrValues[15] = ((short) 4100);
coveredDiscrValues[16] = ((short) 4101);
coveredDiscrValues[17] = ((short) 4102);
coveredDiscrValues[18] = ((short) 4116);
coveredDiscrValues[19] = ((short) 4126);
coveredDiscrValues[20] = ((short) 4127);
coveredDiscrValues[21] = ((short) 4160);
coveredDiscrValues[22] = ((short) 4354);
coveredDiscrValues[23] = ((short) 7936);
return coveredDiscrValues;
}
/// <summary>
/// Two-stage check shared by every getter: the union must have been set at all, and the stored
/// discriminator must name this alternative. For example, after SetiVal(7), GetiVal returns 7, but
/// GetlVal sees discriminator 2 rather than 3 and throws BAD_OPERATION.
/// </summary>
public short GetiVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 2) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_iVal;
}
/// <summary>
/// Setters never fail: each marks the union initialized, writes its field and switches the
/// discriminator, which abandons any previous alternative without notice.
/// </summary>
public void SetiVal(short val) {
m_initalized = true;
_ValueTypes.m_iVal = val;
m_discriminator = 2;
}
public int GetlVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 3) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_lVal;
}
public void SetlVal(int val) {
m_initalized = true;
_ValueTypes.m_lVal = val;
m_discriminator = 3;
}
public float GetfVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_fVal;
}
public void SetfVal(float val) {
m_initalized = true;
_ValueTypes.m_fVal = val;
m_discriminator = 4;
}
public double GetdblVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 5) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_dblVal;
}
/// <summary>
/// After SetdblVal(1.5) followed by SetlVal(2), only the first four of the eight shared bytes are
/// rewritten, yet GetdblVal then throws because the discriminator is now 3, so the mixed bytes are
/// never returned.
/// </summary>
public void SetdblVal(double val) {
m_initalized = true;
_ValueTypes.m_dblVal = val;
m_discriminator = 5;
}
public long GetcurVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 6) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_curVal;
}
public void SetcurVal(long val) {
m_initalized = true;
_ValueTypes.m_curVal = val;
m_discriminator = 6;
}
public int GetlErr() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 10) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_lErr;
}
public void SetlErr(int val) {
m_initalized = true;
_ValueTypes.m_lErr = val;
m_discriminator = 10;
}
/// <summary>
/// m_bVal overlaps the numeric fields, but this getter only returns it while the discriminator is
/// 11, that is, right after SetbVal wrote it.
/// </summary>
public bool GetbVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 11) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_bVal;
}
public void SetbVal(bool val) {
m_initalized = true;
_ValueTypes.m_bVal = val;
m_discriminator = 11;
}
public long GetliVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 20) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_liVal;
}
public void SetliVal(long val) {
m_initalized = true;
_ValueTypes.m_liVal = val;
m_discriminator = 20;
}
/// <summary>
/// The return attributes make the result an IDL string with WideChar(false); GetwstrVal differs
/// only in WideChar(true).
/// </summary>
[return: StringValue()]
[return: WideChar(false)]
public string GetstrVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 30) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_strVal;
}
/// <summary>
/// The parameter attributes mirror those on GetstrVal so that both directions are mapped the same
/// way.
/// </summary>
public void SetstrVal([WideChar(false)][StringValue()] string val) {
m_initalized = true;
_ReferenceTypes.m_strVal = val;
m_discriminator = 30;
}
[return: StringValue()]
[return: WideChar(true)]
public string GetwstrVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 31) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_wstrVal;
}
public void SetwstrVal([WideChar(true)][StringValue()] string val) {
m_initalized = true;
_ReferenceTypes.m_wstrVal = val;
m_discriminator = 31;
}
/// <summary>
/// m_tVal, m_curVal and m_liVal are all long at offset 0, so only discriminators 64, 6 and 20 tell
/// them apart; GettVal after SetcurVal throws even though the stored long is readable.
/// </summary>
public long GettVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 64) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_tVal;
}
public void SettVal(long val) {
m_initalized = true;
_ValueTypes.m_tVal = val;
m_discriminator = 64;
}
[return: IdlSequence(0)]
public byte[] GetbinVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 258) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_binVal;
}
/// <summary>
/// The array reference is stored as given, so later changes the caller makes to that array show
/// through GetbinVal.
/// </summary>
public void SetbinVal([IdlSequence(0)] byte[] val) {
m_initalized = true;
_ReferenceTypes.m_binVal = val;
m_discriminator = 258;
}
public OID GetoidVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 3840) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ValueTypes.m_oidVal;
}
/// <summary>
/// m_oidVal lives in ValueTypes, so it shares storage with the numeric alternatives rather than
/// with the arrays.
/// </summary>
public void SetoidVal(OID val) {
m_initalized = true;
_ValueTypes.m_oidVal = val;
m_discriminator = 3840;
}
[return: IdlSequence(0)]
public short[] GetMViVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4098) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MViVal;
}
public void SetMViVal([IdlSequence(0)] short[] val) {
m_initalized = true;
_ReferenceTypes.m_MViVal = val;
m_discriminator = 4098;
}
[return: IdlSequence(0)]
public int[] GetMVlVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4099) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVlVal;
}
public void SetMVlVal([IdlSequence(0)] int[] val) {
m_initalized = true;
_ReferenceTypes.m_MVlVal = val;
m_discriminator = 4099;
}
[return: IdlSequence(0)]
public float[] GetMVfVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4100) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVfVal;
}
public void SetMVfVal([IdlSequence(0)] float[] val) {
m_initalized = true;
_ReferenceTypes.m_MVfVal = val;
m_discriminator = 4100;
}
[return: IdlSequence(0)]
public double[] GetMVdblVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4101) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVdblVal;
}
public void SetMVdblVal([IdlSequence(0)] double[] val) {
m_initalized = true;
_ReferenceTypes.m_MVdblVal = val;
m_discriminator = 4101;
}
/// <summary>
/// m_MVcurVal, m_MVliVal and m_MVtVal are all long[] at the same offset, and the discriminator
/// (4102, 4116 or 4160) alone distinguishes them. GetMVcurVal after SetMVliVal throws even though
/// the stored array has the right type.
/// </summary>
[return: IdlSequence(0)]
public long[] GetMVcurVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4102) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVcurVal;
}
public void SetMVcurVal([IdlSequence(0)] long[] val) {
m_initalized = true;
_ReferenceTypes.m_MVcurVal = val;
m_discriminator = 4102;
}
[return: IdlSequence(0)]
public long[] GetMVliVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4116) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVliVal;
}
public void SetMVliVal([IdlSequence(0)] long[] val) {
m_initalized = true;
_ReferenceTypes.m_MVliVal = val;
m_discriminator = 4116;
}
[return: WideChar(false)]
[return: StringValue()]
[return: IdlSequence(0)]
public string[] GetMVstrVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4126) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVstrVal;
}
public void SetMVstrVal([IdlSequence(0)][StringValue()][WideChar(false)] string[] val) {
m_initalized = true;
_ReferenceTypes.m_MVstrVal = val;
m_discriminator = 4126;
}
[return: IdlSequence(0)]
[return: WideChar(true)]
[return: StringValue()]
public string[] GetMVwstrVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4127) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVwstrVal;
}
public void SetMVwstrVal([IdlSequence(0)][WideChar(true)][StringValue()] string[] val) {
m_initalized = true;
_ReferenceTypes.m_MVwstrVal = val;
m_discriminator = 4127;
}
[return: IdlSequence(0)]
public long[] GetMVtVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4160) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVtVal;
}
public void SetMVtVal([IdlSequence(0)] long[] val) {
m_initalized = true;
_ReferenceTypes.m_MVtVal = val;
m_discriminator = 4160;
}
[return: IdlSequence(0)]
[return: IdlSequence(1)]
public byte[][] GetMVbinVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 4354) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVbinVal;
}
/// <summary>
/// IdlSequence(1) and IdlSequence(0) together describe both levels of the jagged array; this struct
/// places no limit on the number or length of inner arrays.
/// </summary>
public void SetMVbinVal([IdlSequence(1)][IdlSequence(0)] byte[][] val) {
m_initalized = true;
_ReferenceTypes.m_MVbinVal = val;
m_discriminator = 4354;
}
[return: IdlSequence(0)]
public OID[] GetMVoidVal() {
if (m_initalized != true) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
if (m_discriminator != 7936) {
throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
}
return _ReferenceTypes.m_MVoidVal;
}
public void SetMVoidVal([IdlSequence(0)] OID[] val) {
m_initalized = true;
_ReferenceTypes.m_MVoidVal = val;
m_discriminator = 7936;
}
/// <summary>
/// Records a discriminator that has no member of its own. Any of the 24 covered values is rejected
/// with BAD_PARAM: for example, SetDefault(1) succeeds and leaves no readable member, so every
/// getter then throws, while SetDefault(30) throws.
/// </summary>
public void SetDefault(short discrVal) {
m_initalized = true;
m_discriminator = discrVal;
// The empty then-branch is the accepted case; keep this list in step with GetCoveredDiscrValues.
if ((m_discriminator != 2) &&
(m_discriminator != 3) &&
(m_discriminator != 4) &&
(m_discriminator != 5) &&
(m_discriminator != 6) &&
(m_discriminator != 10) &&
(m_discriminator != 11) &&
(m_discriminator != 20) &&
(m_discriminator != 30) &&
(m_discriminator != 31) &&
(m_discriminator != 64) &&
(m_discriminator != 258) &&
(m_discriminator != 3840) &&
(m_discriminator != 4098) &&
(m_discriminator != 4099) &&
(m_discriminator != 4100) &&
(m_discriminator != 4101) &&
(m_discriminator != 4102) &&
(m_discriminator != 4116) &&
(m_discriminator != 4126) &&
(m_discriminator != 4127) &&
(m_discriminator != 4160) &&
(m_discriminator != 4354) &&
(m_discriminator != 7936)) {
} else {
throw new BAD_PARAM(34, CompletionStatus.Completed_MayBe);
}
}
/// <summary>
/// Maps a discriminator to the FieldInfo of its storage field by reflecting on the nested
/// ValueTypes or ReferenceTypes type rather than on PropertyValue itself, and returns null for
/// uncovered values. The field names are string literals, so renaming a storage field without
/// updating its literal makes GetField return null.
/// </summary>
private static System.Reflection.FieldInfo GetFieldForDiscriminator(short discrVal) {
switch (discrVal) {
case 2:
return ValueTypes.s_type.GetField("m_iVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 3:
return ValueTypes.s_type.GetField("m_lVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4:
return ValueTypes.s_type.GetField("m_fVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 5:
return ValueTypes.s_type.GetField("m_dblVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 6:
return ValueTypes.s_type.GetField("m_curVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 10:
return ValueTypes.s_type.GetField("m_lErr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 11:
return ValueTypes.s_type.GetField("m_bVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 20:
return ValueTypes.s_type.GetField("m_liVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 30:
return ReferenceTypes.s_type.GetField("m_strVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 31:
return ReferenceTypes.s_type.GetField("m_wstrVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 64:
return ValueTypes.s_type.GetField("m_tVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 258:
return ReferenceTypes.s_type.GetField("m_binVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 3840:
return ValueTypes.s_type.GetField("m_oidVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4098:
return ReferenceTypes.s_type.GetField("m_MViVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4099:
return ReferenceTypes.s_type.GetField("m_MVlVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4100:
return ReferenceTypes.s_type.GetField("m_MVfVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4101:
return ReferenceTypes.s_type.GetField("m_MVdblVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4102:
return ReferenceTypes.s_type.GetField("m_MVcurVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4116:
return ReferenceTypes.s_type.GetField("m_MVliVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4126:
return ReferenceTypes.s_type.GetField("m_MVstrVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4127:
return ReferenceTypes.s_type.GetField("m_MVwstrVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4160:
return ReferenceTypes.s_type.GetField("m_MVtVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 4354:
return ReferenceTypes.s_type.GetField("m_MVbinVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
case 7936:
return ReferenceTypes.s_type.GetField("m_MVoidVal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
default:
return null;
}
}
/// <summary>
/// No default member exists, so this always returns null, consistent with SetDefault storing only a
/// discriminator.
/// </summary>
private static System.Reflection.FieldInfo GetDefaultField() {
return null;
}
/// <summary>
/// Writes m_initalized first and, only when it is true, the discriminator followed by the single
/// active field under its own field name; inactive alternatives are never written. A default struct
/// yields only m_initalized=false, and after SetDefault(1) only m_initalized and m_discriminator
/// are written.
/// </summary>
public void GetObjectData(SerializationInfo info, StreamingContext context) {
info.AddValue("m_initalized", m_initalized, typeof(bool));
if (m_initalized) {
info.AddValue("m_discriminator", m_discriminator, typeof(short));
switch (m_discriminator) {
case 2:
info.AddValue("m_iVal", _ValueTypes.m_iVal, typeof(short));
break;
case 3:
info.AddValue("m_lVal", _ValueTypes.m_lVal, typeof(int));
break;
case 4:
info.AddValue("m_fVal", _ValueTypes.m_fVal, typeof(float));
break;
case 5:
info.AddValue("m_dblVal", _ValueTypes.m_dblVal, typeof(double));
break;
case 6:
info.AddValue("m_curVal", _ValueTypes.m_curVal, typeof(long));
break;
case 10:
info.AddValue("m_lErr", _ValueTypes.m_lErr, typeof(int));
break;
case 11:
info.AddValue("m_bVal", _ValueTypes.m_bVal, typeof(bool));
break;
case 20:
info.AddValue("m_liVal", _ValueTypes.m_liVal, typeof(long));
break;
case 30:
info.AddValue("m_strVal", _ReferenceTypes.m_strVal, typeof(string));
break;
case 31:
info.AddValue("m_wstrVal", _ReferenceTypes.m_wstrVal, typeof(string));
break;
case 64:
info.AddValue("m_tVal", _ValueTypes.m_tVal, typeof(long));
break;
case 258:
info.AddValue("m_binVal", _ReferenceTypes.m_binVal, typeof(byte[]));
break;
case 3840:
info.AddValue("m_oidVal", _ValueTypes.m_oidVal, typeof(OID));
break;
case 4098:
info.AddValue("m_MViVal", _ReferenceTypes.m_MViVal, typeof(short[]));
break;
case 4099:
info.AddValue("m_MVlVal", _ReferenceTypes.m_MVlVal, typeof(int[]));
break;
case 4100:
info.AddValue("m_MVfVal", _ReferenceTypes.m_MVfVal, typeof(float[]));
break;
case 4101:
info.AddValue("m_MVdblVal", _ReferenceTypes.m_MVdblVal, typeof(double[]));
break;
case 4102:
info.AddValue("m_MVcurVal", _ReferenceTypes.m_MVcurVal, typeof(long[]));
break;
case 4116:
info.AddValue("m_MVliVal", _ReferenceTypes.m_MVliVal, typeof(long[]));
break;
case 4126:
info.AddValue("m_MVstrVal", _ReferenceTypes.m_MVstrVal, typeof(string[]));
break;
case 4127:
info.AddValue("m_MVwstrVal", _ReferenceTypes.m_MVwstrVal, typeof(string[]));
break;
case 4160:
info.AddValue("m_MVtVal", _ReferenceTypes.m_MVtVal, typeof(long[]));
break;
case 4354:
info.AddValue("m_MVbinVal", _ReferenceTypes.m_MVbinVal, typeof(byte[][]));
break;
case 7936:
info.AddValue("m_MVoidVal", _ReferenceTypes.m_MVoidVal, typeof(OID[]));
break;
// Discriminators accepted by SetDefault have no field, so nothing more is written for them.
default:
break;
}
}
}
/// <summary>
/// Reads the entries in the order and under the names GetObjectData writes them; a missing name
/// makes SerializationInfo.GetValue throw SerializationException. The this() call zeroes every
/// field first, so the storage of inactive alternatives starts at default values.
/// </summary>
private PropertyValue(SerializationInfo info, StreamingContext context) : this() {
m_initalized = (bool)info.GetValue("m_initalized", typeof(bool));
// When the restored flag is false nothing else is read, and the discriminator stays zero as in a
// default struct.
if (m_initalized) {
// The discriminator has to be read before the switch because it decides which single member name
// to look up.
m_discriminator = (short)info.GetValue("m_discriminator", typeof(short));
switch (m_discriminator) {
case 2:
_ValueTypes.m_iVal = (short)info.GetValue("m_iVal", typeof(short));
break;
case 3:
_ValueTypes.m_lVal = (int)info.GetValue("m_lVal", typeof(int));
break;
case 4:
_ValueTypes.m_fVal = (float)info.GetValue("m_fVal", typeof(float));
break;
case 5:
_ValueTypes.m_dblVal = (double)info.GetValue("m_dblVal", typeof(double));
break;
case 6:
_ValueTypes.m_curVal = (long)info.GetValue("m_curVal", typeof(long));
break;
case 10:
_ValueTypes.m_lErr = (int)info.GetValue("m_lErr", typeof(int));
break;
case 11:
_ValueTypes.m_bVal = (bool)info.GetValue("m_bVal", typeof(bool));
break;
case 20:
_ValueTypes.m_liVal = (long)info.GetValue("m_liVal", typeof(long));
break;
case 30:
_ReferenceTypes.m_strVal = (string)info.GetValue("m_strVal", typeof(string));
break;
case 31:
_ReferenceTypes.m_wstrVal = (string)info.GetValue("m_wstrVal", typeof(string));
break;
case 64:
_ValueTypes.m_tVal = (long)info.GetValue("m_tVal", typeof(long));
break;
case 258:
_ReferenceTypes.m_binVal = (byte[])info.GetValue("m_binVal", typeof(byte[]));
break;
case 3840:
_ValueTypes.m_oidVal = (OID)info.GetValue("m_oidVal", typeof(OID));
break;
case 4098:
_ReferenceTypes.m_MViVal = (short[])info.GetValue("m_MViVal", typeof(short[]));
break;
case 4099:
_ReferenceTypes.m_MVlVal = (int[])info.GetValue("m_MVlVal", typeof(int[]));
break;
case 4100:
_ReferenceTypes.m_MVfVal = (float[])info.GetValue("m_MVfVal", typeof(float[]));
break;
case 4101:
_ReferenceTypes.m_MVdblVal = (double[])info.GetValue("m_MVdblVal", typeof(double[]));
break;
case 4102:
_ReferenceTypes.m_MVcurVal = (long[])info.GetValue("m_MVcurVal", typeof(long[]));
break;
case 4116:
_ReferenceTypes.m_MVliVal = (long[])info.GetValue("m_MVliVal", typeof(long[]));
break;
case 4126:
_ReferenceTypes.m_MVstrVal = (string[])info.GetValue("m_MVstrVal", typeof(string[]));
break;
case 4127:
_ReferenceTypes.m_MVwstrVal = (string[])info.GetValue("m_MVwstrVal", typeof(string[]));
break;
case 4160:
_ReferenceTypes.m_MVtVal = (long[])info.GetValue("m_MVtVal", typeof(long[]));
break;
case 4354:
_ReferenceTypes.m_MVbinVal = (byte[][])info.GetValue("m_MVbinVal", typeof(byte[][]));
break;
case 7936:
_ReferenceTypes.m_MVoidVal = (OID[])info.GetValue("m_MVoidVal", typeof(OID[]));
break;
// An uncovered discriminator, as stored by SetDefault, reads no member, matching the default case
// in GetObjectData.
default:
break;
}
}
}
};
}
