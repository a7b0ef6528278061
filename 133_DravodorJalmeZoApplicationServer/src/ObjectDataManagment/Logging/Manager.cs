/*
 * Creates loggers and reads, fills in and merges log settings stored as properties on
 * configuration objects. Properties become LogConfiguration values where -1 marks an unset message
 * count and TimeSpan.MinValue an unset lifetime, and the merge folds several values into one with
 * later objects winning. ValidateLogConfiguration writes supplied defaults only for missing
 * properties, so repeated calls keep existing settings.
 */
using System;
using String = System.String;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;



namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging
{
///
/// Center point for logging. Creates Loggers and manages current effective log configuration.
///
internal class Manager : MarshalByRefObject, IDisposable, IManager
{
private IObjectDataManager _ObjectDataManager;
private Events.Manager _EventsManager;

#region Construction

public Manager(IObjectDataManager objectDataManager, Events.Manager eventsManager)
{
// Init ObjectDataManager access
_ObjectDataManager = objectDataManager;

// Init EventsManager access
_EventsManager = eventsManager;
}

#endregion

#region IManager Members

public ILogger CreateLogger(params DS.OID[] configurationObjectIds)
{
return new Logger(this, _ObjectDataManager, _EventsManager, configurationObjectIds);
}

/// <summary>
/// An error-typed value marks a missing property, and only missing properties receive the supplied
/// defaults; an empty name is never written. The category is written whenever requested, and the
/// store is not called when nothing is missing.
/// </summary>
public void ValidateLogConfiguration(DS.OID oid, bool setCategory, string name, int maxMessageCount, TimeSpan messageLifeTime)
{
DS.ObjectProperty[] odmProps = _ObjectDataManager.GetProperties(oid, new DS.TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.DisplayName, Schema.PropertyTags.MaximumMessageCount, Schema.PropertyTags.MessageLifetime });
List<DS.ObjectProperty> setProps = new List<DS.ObjectProperty>(4);

if (odmProps[0].Value.Discriminator == DS.ptError.ConstVal && !String.IsNullOrEmpty(name))
{
setProps.Add(ObjectPropertyBuilder.Create(name, ObjectDataManagment.Schema.PropertyTags.DisplayName));
}

if (odmProps[1].Value.Discriminator == DS.ptError.ConstVal)
{
setProps.Add(ObjectPropertyBuilder.Create(maxMessageCount, Schema.PropertyTags.MaximumMessageCount));
}

if (odmProps[2].Value.Discriminator == DS.ptError.ConstVal)
{
// Stored as TimeSpan text, the form ReadLogConfigurations parses back.
setProps.Add(ObjectPropertyBuilder.Create(messageLifeTime.ToString(), Schema.PropertyTags.MessageLifetime));
}

if (setCategory)
{
setProps.Add(ObjectPropertyBuilder.Create(Schema.Categories.LogSettings, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
}

if (setProps.Count != 0)
{
_ObjectDataManager.SetProperties(oid, setProps.ToArray());
}
}

#endregion

#region IDisposable Members

public void Dispose()
{
// No unmanaged resources to dispose; do nothing.
}

#endregion

#region LogConfiguration Operations

public LogConfiguration[] ReadLogConfigurations(params DS.OID[] configurationObjectIds)
{
// Null or empty input throws, so the OID-based merge throws on it too.
if (configurationObjectIds == null || configurationObjectIds.Length < 1)
{
throw new ArgumentException("configurationObjectIds");
}

// Rows follow the id order; in each row index 1 holds the count and index 2 the lifetime, matching
// the tag array.
DS.ObjectProperty[][] odmProps = _ObjectDataManager.GetProperties(configurationObjectIds, new DS.TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Schema.PropertyTags.MaximumMessageCount, Schema.PropertyTags.MessageLifetime });
LogConfiguration[] configurations = new LogConfiguration[configurationObjectIds.Length];

for (int index = 0; index < configurationObjectIds.Length; index++)
{
DS.OID configurationObjectId = configurationObjectIds[index];
try
{
DS.ObjectProperty[] objectProps = odmProps[index];

DS.ObjectProperty prop = objectProps[1];
if (prop.Value.Discriminator == DS.ptLong.ConstVal)
{
configurations[index].MaxMessageCount = prop.Value.GetlVal();
}
else
{
// Any non-long value, including the error for a missing property, leaves the count unset.
configurations[index].MaxMessageCount = -1;
}

// The lifetime stays unset when the value is not a string or fails to parse, because parse errors
// are swallowed.
configurations[index].MessageLifeTime = TimeSpan.MinValue;
prop = objectProps[2];
if (prop.Value.Discriminator == DS.ptUnicodeString.ConstVal)
{
try
{
configurations[index].MessageLifeTime = TimeSpan.Parse(prop.Value.GetwstrVal());
}
catch
{
}
}
}
catch (System.Threading.ThreadAbortException)
{
throw;
}
catch (Exception ex)
{
// Any failure except a thread abort is rewrapped with the object's id in the message.
throw new ApplicationException(String.Format(Resource.UnableToReadConfigurationFromObject, OID.ToString(configurationObjectId)), ex);
}
}

return configurations;
}

public LogConfiguration ReadLogConfiguration(DS.OID configurationObjectId)
{
return ReadLogConfigurations(new DS.OID[] { configurationObjectId })[0];
}

public LogConfiguration CalculateEffectiveLogConfiguration(params DS.OID[] configurationObjectIds)
{
return CalculateEffectiveLogConfiguration(ReadLogConfigurations(configurationObjectIds));
}

/// <summary>
/// Later entries override earlier ones field by field, skipping unset sentinels: (100, unset) then
/// (-1, 1:00:00) gives (100, 1:00:00). Fields that no entry sets keep their default values.
/// </summary>
public LogConfiguration CalculateEffectiveLogConfiguration(params LogConfiguration[] logConfigurations)
{
LogConfiguration effective = default(LogConfiguration);

foreach (LogConfiguration configuration in logConfigurations)
{
if (configuration.MaxMessageCount != -1)
{
effective.MaxMessageCount = configuration.MaxMessageCount;
}

if (!configuration.MessageLifeTime.Equals(TimeSpan.MinValue))
{
effective.MessageLifeTime = configuration.MessageLifeTime;
}
}

return effective;
}

#endregion
}
}
