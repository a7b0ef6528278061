/*
 * Reads an XML object dump stream forward, one named section at a time, returning parent
 * containers, containers, batches of object data and binary attribute values. Sections can be
 * entered only forward and only once: _ReadSection closes the current section's subtree reader and
 * marks it done. Each typed read creates its XmlSerializer on first use and positions the reader
 * at the first element. Binary data is read by calling GetBinaryDataAttributes for each element,
 * then FillBinaryDataBuffer until it returns 0.
 */
using System;
using String = System.String;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
internal class Deserializer : SerializerBase
{
private XmlTextReader _XmlTextReader;
private XmlReader _CurrentSectionReader;
private string _CurrentObjectElementName;
private XmlSerializer _ParentObjectContainerXmlSerializer;
private XmlSerializer _ObjectContainerXmlSerializer;
private XmlSerializer _ObjectDataXmlSerializer;

public Deserializer(Stream stream)
: base(stream)
{
}

#region Section Processing

/// <summary>
/// The reader is created lazily; XmlResolver = null keeps it from resolving external entities
/// and DtdProcessing.Prohibit rejects a DTD.
/// </summary>
private void _ValidateXmlDocument()
{
if (_XmlTextReader == null)
{
// After Dispose the stream is null, so a reader cannot be recreated.
if (UnderlyingStream == null)
{
throw new ObjectDisposedException("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer.Serializer");
}

_XmlTextReader = new XmlTextReader(UnderlyingStream);
_XmlTextReader.XmlResolver = null;
_XmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
}
}

private void _ReadSection(Section section)
{
_ValidateXmlDocument();

// Re-entering the current section is a no-op, which lets batched object data reads continue.
if (CurrentSection == section)
{
return;
}

// A section already closed cannot be reopened, since the text reader only moves forward.
if ((CreatedSections & section) == section)
{
throw new InvalidOperationException(String.Format(Resource.SectionAlreadyCreated, section));
}

if (CurrentSection != Section.None)
{
_CurrentSectionReader.Close();
CreatedSections |= CurrentSection;
}

CurrentSection = section;

// The search starts at the current position, so a section placed earlier in the stream than one
// already read is reported as not found.
if (!_XmlTextReader.ReadToFollowing(CurrentSectionName))
{
throw new ArgumentException(String.Format(Resource.SectionNotFound, CurrentSectionName), "stream");
}

_CurrentSectionReader = _XmlTextReader.ReadSubtree();
}

#endregion

#region Deserialization

private List<T> DeserializeObjects<T>(XmlSerializer xmlSerializer)
{
return DeserializeObjects<T>(xmlSerializer, 0);
}

/// <summary>
/// A count of 0 reads until the serializer returns null; otherwise reading stops after count
/// objects, e.g. 50 per batch.
/// </summary>
private List<T> DeserializeObjects<T>(XmlSerializer xmlSerializer, int count)
{
List<T> objects = count == 0 ? new List<T>() : new List<T>(count);

do
{
object deserialized = null;
try
{
deserialized = xmlSerializer.Deserialize(_CurrentSectionReader);
}
catch (Exception)
{
throw;
}

if (deserialized == null)
{
break;
}

objects.Add((T)deserialized);
}
while (count == 0 || objects.Count != count);

return objects;
}

public List<ParentObjectContainer> DeserializeParentObjectContainers()
{
_ReadSection(Section.ParentObjectContainers);
_PrepareSerialization<ParentObjectContainer>(ref _ParentObjectContainerXmlSerializer);
return DeserializeObjects<ParentObjectContainer>(_ParentObjectContainerXmlSerializer);
}

public List<ObjectContainer> DeserializeObjectContainers()
{
_ReadSection(Section.ObjectContainers);
_PrepareSerialization<ObjectContainer>(ref _ObjectContainerXmlSerializer);
return DeserializeObjects<ObjectContainer>(_ObjectContainerXmlSerializer);
}

public List<ObjectData> DeserializeObjectDatas(int _IterationSize)
{
_ReadSection(Section.ObjectDatas);
_PrepareSerialization<ObjectData>(ref _ObjectDataXmlSerializer);
// The serializer and the section position persist between calls, so each call returns the next
// batch.
return DeserializeObjects<ObjectData>(_ObjectDataXmlSerializer, _IterationSize);
}

public bool GetBinaryDataAttributes(out DS.OID objectOID, out string categoryName, out string attributeName, out bool isLocalized)
{
objectOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
categoryName = null;
attributeName = null;
isLocalized = false;

_ReadSection(Section.BinaryDatas);

// Moves to the next BinaryData element. A missing element, or any missing or unparsable required
// attribute, returns false, and outputs already assigned keep their values.
if (!_CurrentSectionReader.ReadToFollowing(BinaryDataElementName))
{
return false;
}

string oid = _CurrentSectionReader.GetAttribute(BinaryDataOIDAttributeName);
if (oid == null)
{
return false;
}

try
{
objectOID = OID.FromString(oid);
}
catch
{
return false;
}

if ((categoryName = _CurrentSectionReader.GetAttribute(BinaryDataCategoryAttributeName)) == null)
{
return false;
}

if ((attributeName = _CurrentSectionReader.GetAttribute(BinaryDataAttributeAttributeName)) == null)
{
return false;
}

string localized = _CurrentSectionReader.GetAttribute(BinaryDataValueLocalized);
// A missing, empty or unparsable Localized attribute counts as false.
if (!String.IsNullOrEmpty(localized) && !Boolean.TryParse(localized, out isLocalized))
{
isLocalized = false;
}

return true;
}

public int FillBinaryDataBuffer(byte[] buffer)
{
// Returns to the element from its attributes, then reads the next chunk of base64 content;
// repeated calls continue where the last one stopped.
_CurrentSectionReader.MoveToElement();
return _CurrentSectionReader.ReadElementContentAsBase64(buffer, 0, buffer.Length);
}

private void _PrepareSerialization<T>(ref XmlSerializer xmlSerializer)
{
if (xmlSerializer != null)
{
return;
}

// prepare for element processing
Type objectType = typeof(T);
// Elements are found by the CLR type name, so the XML element names must equal the class names.
// Positioning happens only on first use per type.
_CurrentObjectElementName = objectType.Name;
xmlSerializer = new XmlSerializer(objectType);

// prepare for object containers processing
_CurrentSectionReader.ReadToFollowing(_CurrentObjectElementName);
}

#endregion

#region Disposable Overrides

public override void Dispose()
{
if (_CurrentSectionReader != null)
{
_CurrentSectionReader.Close();
}

_XmlTextReader = null;

Dravodor.TemplateLibrary.Disposable.TryDisposeAndClearUnknown(ref _ParentObjectContainerXmlSerializer);
Dravodor.TemplateLibrary.Disposable.TryDisposeAndClearUnknown(ref _ObjectContainerXmlSerializer);

// Base disposal nulls the stream, so later reads throw ObjectDisposedException.
base.Dispose();
}

#endregion

// return next embedded resource as string
internal string GetBinaryResourceName()
{
return _CurrentSectionReader.ReadElementContentAsString();
}
}
}
