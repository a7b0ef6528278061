/*
 * Holds state shared by XML deployment helpers: the object data manager, sets of property tags and
 * object categories to leave out, option flags, progress reporting and an in-memory log. The log
 * follows a fixed order: _SetLogStream creates it, _LogMessage writes to it, and _EndLogging
 * flushes and rewinds it for reading.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
internal class DeployerHelper : Disposable
{
protected IObjectDataManager _ObjectDataManager;
protected Dictionary<DS.TPropertyTag, object> _TagsToExclude;
protected Dictionary<DS.OID, object> _CategoryOIDsToExclude;
protected XmlObjectDeployerFlags _Flags;
protected int _MaxDeepLevel;
protected StageProgressPercentage _ProgressPercentage;
protected Implementation.ProgressCallbackTransmitter _Progress;
private StreamWriter _Log;

public DeployerHelper(IObjectDataManager objectDataManager)
{
_ObjectDataManager = objectDataManager;

// Used as a set with null values; Add throws on a duplicate, so every tag listed must differ.
_TagsToExclude = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
_TagsToExclude.Add(ObjectDataManagment.Schema.PropertyTags.ObjectOID, null);
_TagsToExclude.Add(ObjectDataManagment.Schema.PropertyTags.ObjectSize, null);
_TagsToExclude.Add(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, null);
_TagsToExclude.Add(ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime, null);
_TagsToExclude.Add(ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime, null);
_TagsToExclude.Add(ObjectDataManagment.Schema.PropertyTags.LockOwner, null);
_TagsToExclude.Add(ObjectDataManagment.Schema.PropertyTags.UnlockTime, null);
_TagsToExclude.Add(ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, null);
_TagsToExclude.Add(ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, null);
_TagsToExclude.Add(PropertyTag.Empty, null);

// Also a set; the indexer overwrites instead of throwing.
_CategoryOIDsToExclude = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
_CategoryOIDsToExclude[ApplicationServer.AccessControl.Schema.Categories.UserSessionOID] = null;
_CategoryOIDsToExclude[ApplicationServer.AccessControl.Schema.Categories.UserSessionsDictionaryOID] = null;
_CategoryOIDsToExclude[ApplicationServer.ExternalModules.Schema.Categories.CategoryExternalModuleOID] = null;
_CategoryOIDsToExclude[ApplicationServer.ExternalModules.Schema.Categories.CategoryExternalModulesDictionaryOID] = null;
_CategoryOIDsToExclude[ObjectDataManagment.Schema.Categories.CategoryLockedObjectDictionaryOID] = null;
}

/// <summary>
/// True when any checked value has all its bits set in specifiedFlags. A combined value needs every
/// one of its bits, a zero value always matches, and an empty list gives false.
/// </summary>
internal static bool AnyFlagsSpecified(XmlObjectDeployerFlags specifiedFlags, params XmlObjectDeployerFlags[] flagsToCheck)
{
for (int index = 0; index < flagsToCheck.Length; index++)
{
if ((specifiedFlags & flagsToCheck[index]) == flagsToCheck[index])
{
return true;
}
}

return false;
}

/// <summary>
/// True when every checked value is fully contained; an empty list gives true.
/// </summary>
internal static bool AllFlagsSpecified(XmlObjectDeployerFlags specifiedFlags, params XmlObjectDeployerFlags[] flagsToCheck)
{
for (int index = 0; index < flagsToCheck.Length; index++)
{
if ((specifiedFlags & flagsToCheck[index]) != flagsToCheck[index])
{
return false;
}
}

return true;
}

protected bool _AnyFlagsSpecified(params XmlObjectDeployerFlags[] flags)
{
return AnyFlagsSpecified(_Flags, flags);
}

protected bool _AllFlagsSpecified(params XmlObjectDeployerFlags[] flags)
{
return AllFlagsSpecified(_Flags, flags);
}

/// <summary>
/// Does nothing without a callback. Only the first description is used, and callback errors are
/// swallowed so a failing callback does not stop the caller.
/// </summary>
protected void _SetProgressPosition(double value, params string[] description)
{
if (_Progress == null)
{
return;
}

try
{
if (description != null && description.Length != 0)
{
_Progress.SetPositionAndDescription((float)value, description[0]);
}
else
{
_Progress.SetPosition((float)value);
}
}
catch
{
}
}

/// <summary>
/// Disposes any stream the caller passed in and hands back a new buffered memory stream, which the
/// UTF-8 writer also targets.
/// </summary>
protected void _SetLogStream(ref IO.StreamEx logStream)
{
if (logStream != null)
{
((Stream)logStream).Dispose();
}

logStream = new IO.StreamExWrapper(new BufferedStream(new MemoryStream()));
_Log = new StreamWriter((Stream)logStream, Encoding.UTF8);
}

protected void _LogMessage(string format, params string[] parameters)
{
try
{
// Without parameters the format is written literally, so braces in it are not treated as
// placeholders.
if (parameters.Length == 0)
{
_Log.WriteLine(format);
}
else
{
_Log.WriteLine(format, parameters);
}
}
catch
{
}
}

/// <summary>
/// Flushes buffered text and rewinds the stream to its start for the reader; does nothing if no log
/// was set.
/// </summary>
protected void _EndLogging()
{
if (_Log != null)
{
_Log.Flush();
_Log.BaseStream.Position = 0L;
}
}

protected override void Dispose(bool disposing)
{
if (!disposing)
{
return;
}

_TagsToExclude = null;
_CategoryOIDsToExclude = null;
}
}
}
