/*
 * Base for the XML dump reader: holds the stream, the section being read and a bit mask of
 * finished sections, and fixes the element and attribute names of the dump format.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
internal abstract class SerializerBase : IDisposable
{
protected Stream UnderlyingStream;
protected Section CurrentSection;
protected Section CreatedSections;

/// <summary>
/// Maps the current section to its XML element name; None or any other value throws.
/// </summary>
protected string CurrentSectionName
{
get
{
switch (CurrentSection)
{
case Section.ObjectContainers:
return ObjectContainersSectionName;
case Section.ObjectDatas:
return ObjectDataSectionName;
case Section.BinaryDatas:
return BinaryDataSectionName;
case Section.ParentObjectContainers:
return ParentObjectContainersSectionName;
case Section.CategoriesScheme:
return CategoriesSchemeSectionName;
default:
throw new InvalidOperationException(String.Format(Resource.UnsupportedSectionType, CurrentSection));
}
}
}

protected SerializerBase(Stream stream)
{
if (stream == null)
{
// Only null is rejected. The stream is not owned, and Dispose drops the reference without closing
// it.
throw new ArgumentException("stream");
}

UnderlyingStream = stream;
}

public virtual void Dispose()
{
UnderlyingStream = null;
}

protected static readonly string RootElementName = "ObjectDump";
protected static readonly string ObjectContainersSectionName = "ObjectContainers";
protected static readonly string ObjectDataSectionName = "ObjectDatas";
protected static readonly string BinaryDataSectionName = "BinaryDatas";
protected static readonly string ParentObjectContainersSectionName = "ParentObjectContainers";
protected static readonly string CategoriesSchemeSectionName = "CategoryDescriptions";
protected static readonly string BinaryDataElementName = "BinaryData";
protected static readonly string BinaryDataOIDAttributeName = "ObjectID";
protected static readonly string BinaryDataCategoryAttributeName = "CategoryName";
protected static readonly string BinaryDataAttributeAttributeName = "AttributeName";
protected static readonly string BinaryDataValueAttributeName = "Value";
protected static readonly string BinaryDataValueLocalized = "Localized";

/// <summary>
/// Power-of-two values let finished sections be combined in CreatedSections with bitwise or and
/// tested with and.
/// </summary>
protected enum Section
{
None = 0,
ObjectContainers = 1,
ObjectDatas = 2,
BinaryDatas = 4,
ParentObjectContainers = 8,
CategoriesScheme = 16,
}
}
}
