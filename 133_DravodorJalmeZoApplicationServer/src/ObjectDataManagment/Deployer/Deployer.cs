/*
 * Exports the whole object storage into a stream as a sequence of serialized records, and imports
 * such a stream back, optionally clearing the storage first. Export writes a header, the graph of
 * all object OIDs, then batches of object properties with their ACL data, each oversized binary
 * property as its own record followed by its raw bytes, a denied-permissions record and an end
 * marker. Import reads the records in that same order. It checks the header version, stops the
 * server, optionally clears the storage and restarts the database provider, writes the graph's
 * OIDs, then properties, ACLs and huge binaries until the end marker, and starts the server again
 * in a finally block. Both paths run inside a role entered on the user connection and left at the
 * end.
 */
using System;
using DS;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataSerialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Deployer
{
  [Obfuscation(Feature = "renaming", Exclude = true)]
  internal class Deployer : MarshalByRefObject, IDeployer
  {
    /// <summary>
    /// Format version written into the header; Import2 accepts headers whose version is from 2 up
    /// to this value.
    /// </summary>
    private const int _Version = 3;
    /// <summary>
    /// 8 MiB, used both for the buffered streams and as the chunk size of partial stream copies.
    /// </summary>
    private const int _BufferSize = 8 * 1024 * 1024;

    /// <summary>
    /// Codes compared in Export: a property with the binary or unspecified type whose value came
    /// back with the error discriminator and this transport error code is left out of its batch and
    /// exported as a separate huge object.
    /// </summary>
    private const int _PropertyTypeUnspecified = 0;
    private const int _PropertyTypeBinary = 10;
    private const int _PropertyValueTypeError = 10;
    private const int _ErrorHugeBinaryPropertyTooLongForTransport = -2147220731;

    /// <summary>
    /// A clearing import replaces this connection after the provider restart, and Import2's finally
    /// block disposes it and sets it to null.
    /// </summary>
    private IUserConnection _UserConnection;
    private IServerController _ServerController;

    /// <summary>
    /// Objects read per batch in Export; for example, 65 objects give batches of 30, 30 and 5.
    /// </summary>
    private const int _NumberOfObjectsForBulkOperation = 30;

    public Deployer(IUserConnection connection, IServerController serverController)
    {
      this._UserConnection = connection;
      this._ServerController = serverController;
    }

    /// <summary>
    /// Written into the header so that an importer rejecting the version can name the tool able to
    /// read the dump.
    /// </summary>
    private static readonly string _MinimalSupportedProductName =
        Server.ProductName + " 2.2.2.2";

    public void Export(StreamEx stream, DS.IProgressCallback _progress)
    {
      if (stream == null)
      { throw new ArgumentNullException("stream"); }

      // Disposing the transmitter at the end of the using block ends progress reporting for this
      // export.
      using (var _progressTransmitter = new ProgressCallbackTransmitter(_progress))
      {
        var serializer = SerializationFormatter.CreateInstance();

        var uut_destinationStream = new StreamExWrapper(stream);
        // The wrapper adapts StreamEx to Stream, and the buffer collects output until the Flush
        // after the end marker.
        var destinationStream = new BufferedStream(uut_destinationStream, _BufferSize);

        _progressTransmitter.SetPositionAndDescription(1, Resource.DumpTitlePreparing);

        // The header is always the first record; Import2 deserializes the first record and casts
        // it to this type.
        FileStructure.Header header = new FileStructure.Header();
        header.GeneratorName = Server.ProductName + " " + Server.VersionName;
        header.Version = _Version;
        header.MinimalSupportedProductName = _MinimalSupportedProductName;

        serializer.Serialize(destinationStream, header);

        // Every storage read below happens inside this role, which the finally block leaves even
        // when the export throws.
        _UserConnection.EnterRole(Schema.Objects.UnspecifiedObjectOID);

        try
        {
          // One locker opened with the Write lock type covers every read of the export, and it is
          // disposed only after the end marker has been written.
          using (var locker = new TransactionLocker(_UserConnection, LockType.Write))
          {
            // The order of these OIDs fixes both the graph record and the order of the Objects
            // batches in the stream.
            DS.OID[] objects = locker.Connection.GetObjectsInContainers(null, new DS.TableRestriction(), new DS.SortOrderSet());
            var graph = new FileStructure.ObjectsGraph(objects);


            float currentProgressPosition = 5;

            _progressTransmitter.SetPositionAndDescription(currentProgressPosition, Resource.ObjectDataToDump);

            serializer.Serialize(destinationStream, graph);


            // The counter advances at the end of each pass by the batch size, so the final pass
            // may hold fewer than the bulk count.
            for (int doneObjectsCount = 0; doneObjectsCount < objects.Length; )
            {
              List<DS.OID> hugeBinaryProperyObjectOIDList = new List<DS.OID>();
              List<UserPropertyTag> hugeBinaryProperyUserPropertyTagList = new List<UserPropertyTag>();


              int countOfObjects = Math.Min(_NumberOfObjectsForBulkOperation, objects.Length - doneObjectsCount);

              var portionOfObjects = new DS.OID[countOfObjects];
              Array.Copy(objects, doneObjectsCount, portionOfObjects, 0, countOfObjects);

              // propertyTags[i][j] belongs to propertiesArray[i][j], and acls[i] belongs to the
              // same object; the loop below reads all three by the same indexes.
              UserPropertyTag[][] propertyTags = locker.Connection.GetObjectAllPropertyTags(portionOfObjects);
              DS.ObjectProperty[][] propertiesArray = locker.Connection.GetObjectProperties(portionOfObjects, propertyTags);
              var exportableProperties = new List<UserProperty[]>(propertiesArray.Length);

              byte[][] acls = locker.Connection.GetACLInfos(portionOfObjects);

              for (int objectIndex = 0; objectIndex < propertiesArray.Length; objectIndex++)
              {
                var properties = propertiesArray[objectIndex];
                var exportableObjectProperties = new List<UserProperty>(properties.Length);

                // Write ACLInfo separately
                if (acls[objectIndex] != null)
                {
                  // The ACL is stored as one extra property of the object; Import2 splits it out
                  // again and writes it through SetACLInfos.
                  var newProperty = UserPropertyBuilder.Create(acls[objectIndex], AccessControl.Schema.PropertyTags.ACLInfo);
                  exportableObjectProperties.Add(newProperty);
                }              

                if (properties != null)
                {
                  for (int index = 0; index < properties.Length; index++)
                  {
                    var property = properties[index];
                    var userPropertyTag = propertyTags[objectIndex][index];

                    // MG-4395: Storage can not import huge objects
                    // Export them separately
                    if (property.PropertyTag.Type == _PropertyTypeBinary
                        || property.PropertyTag.Type == _PropertyTypeUnspecified)
                    {
                      // Properties recorded here are skipped in the batch, and their bytes are
                      // streamed after the batch record.
                      var objectOID = portionOfObjects[objectIndex];

                      if (property.Value.Discriminator == _PropertyValueTypeError && property.Value.GetlErr() == _ErrorHugeBinaryPropertyTooLongForTransport)
                      {
                        hugeBinaryProperyObjectOIDList.Add(objectOID);
                        hugeBinaryProperyUserPropertyTagList.Add(userPropertyTag);
                        continue;
                      }
                    }

                    // Pairs the stored property with the user OID taken from its tag, so the
                    // import can write it back under the same user tag.
                    exportableObjectProperties.Add(new UserProperty(property, userPropertyTag.UserOID));
                  }

                  exportableProperties.Add(exportableObjectProperties.ToArray());
                }
              }

              // The batch record is written before the huge objects of that batch, so each
              // HugeObject record follows the batch that skipped it.
              serializer.Serialize(destinationStream, new FileStructure.Objects(portionOfObjects, exportableProperties.ToArray()));

              // Export huge binary properties separately
              for (int index = 0; index < hugeBinaryProperyObjectOIDList.Count; index++)
              {
                Stream stream2 = null;
                // Opens a read stream for the skipped property; its length goes into the
                // HugeObject record, and exactly that many raw bytes follow it, which Import2
                // copies straight from its source stream.
                locker.Connection.UpdateBinaryStream(hugeBinaryProperyObjectOIDList[index], hugeBinaryProperyUserPropertyTagList[index], ref stream2, StreamFetchKind.AtOnce, BinaryStreamAccessMode.Read);
                using (stream2)
                {
                  long streamLength = stream2.Length;
                  serializer.Serialize(destinationStream, new FileStructure.HugeObject(hugeBinaryProperyObjectOIDList[index], hugeBinaryProperyUserPropertyTagList[index], streamLength));
                  CopyPartialStream(stream2, destinationStream, streamLength);
                }
              }

              if (_progressTransmitter.ReceiverExists)
              {
                // Batches fill the range from 5 to 95 with integer arithmetic; for example, with
                // 60 of 100 objects done the position is 60*90/100+5 = 59.
                _progressTransmitter.SetPosition((doneObjectsCount * 90 / objects.Length) + 5);
              }

              doneObjectsCount += countOfObjects;
            }

            _progressTransmitter.SetPositionAndDescription(96, Resource.DataAccessInformationReceiving);
            // This record is always written with empty user and object arrays; Import2 reads it
            // and skips it.
            var denieds = new FileStructure.ObjectsAndUsersWithDeniedReadPermissions();
            denieds.Users = new DS.OID[0];
            denieds.Objects = new DS.OID[0][];

            _progressTransmitter.SetPositionAndDescription(98, Resource.DataAccessInformationToDump);
            serializer.Serialize(destinationStream, denieds);

            // The end marker is what stops Import2's record loop, and the Flush pushes out
            // whatever is still in the 8 MiB buffer.
            serializer.Serialize(destinationStream, new FileStructure.EndOfFileHeader());
            destinationStream.Flush();

            _progressTransmitter.SetPosition(100);
          }
        }
        finally
        {
          _UserConnection.LeaveRole();
        }
      }
    }

    /// <summary>
    /// Imports without generating a new server UID.
    /// </summary>
    public void Import(StreamEx stream, bool clear, DS.IProgressCallback _progress)
    {
      Import2(stream, clear, false, _progress);
    }

    public void Import2(StreamEx stream, bool clear, bool generateNewServerUID, DS.IProgressCallback progress)
    {
      using (var _progressTransmitter = new ProgressCallbackTransmitter(progress))
      {
        // The huge-object bytes are read from this same buffered stream with CopyPartialStream,
        // which keeps them in step with the formatter's records.
        var sourceStream = new BufferedStream(new StreamExWrapper(stream), _BufferSize);
        var formatter = DeserializationFormatter.CreateInstance();

        // Lets the outer catch rethrow the version error unchanged, while every other failure is
        // wrapped in an ApplicationException.
        bool wrongVersion = false;
        try
        {
          _progressTransmitter.SetDescription(Resource.DumpChecking);

          FileStructure.Header header = (FileStructure.Header)formatter.Deserialize(sourceStream);
          // For example, a dump with version 2 or 3 is accepted, and one with version 1 or 4 is
          // rejected before the server is stopped.
          if (header.Version < 2 || header.Version > _Version)
          {
            #region compose error description
            var sb = new StringBuilder();
            sb.AppendFormat(Resource.SollutionIsNotAbleForImport, header.GeneratorName ?? string.Empty, header.Version, _Version);
            if (!string.IsNullOrEmpty(header.MinimalSupportedProductName))
            {
              sb.Append(' ');
              sb.AppendFormat(Resource.SollutionImportWithTool, header.MinimalSupportedProductName);
            }
            #endregion

            wrongVersion = true;
            throw new ApplicationException(sb.ToString());
          }

          _progressTransmitter.SetPositionAndDescription(1, Resource.KernelServerStopping);

          TraceSource.Instance.TraceInformation("Import2 _ServerController.Stop()");
          // The server is stopped before any change to storage, and the finally block below always
          // starts it again.
          _ServerController.Stop();
          TraceSource.Instance.TraceInformation("Import2 _ServerController.Stop() done");

          _progressTransmitter.SetPosition(2);


          // Set only when a clearing import fails and the storage is cleared again; the finally
          // block then restarts the database provider.
          bool needToRestart = false;
          _UserConnection.EnterRole(Schema.Objects.UnspecifiedObjectOID);
          try
          {
            if (clear)
            {
              TraceSource.Instance.TraceInformation("Import2 if (clear)");
              _progressTransmitter.SetDescription(Resource.DataStorageCleaning);

              // With clear set, the locker is an AutoTransactionLocker, but the clearing is still
              // committed explicitly.
              using (var locker = _CreateImportLocker(clear))
              {
                locker.Connection.ClearStorage();
                locker.CommitTransaction();
              }
              TraceSource.Instance.TraceInformation("Import2 ClearStorage done");

              // After the clear, the connection is disposed before the pool is cleared and the
              // provider restarted, and then a fresh connection is built and the role entered
              // again.
              _UserConnection.Dispose();
              _UserConnection = null;
              TraceSource.Instance.TraceInformation("Import2 _UserConnection = null");
              _ServerController.DatabaseProvider.ClearConnectionsPool();

              _progressTransmitter.SetPositionAndDescription(3, Resource.DataStorageContainUpgrading);

              _ServerController.RestartDatabaseProvider();
              TraceSource.Instance.TraceInformation("Import2 RestartDatabaseProvider() done");

              _UserConnection = new UserConnection(_ServerController.DatabaseProvider, Schema.Objects.UnspecifiedObjectOID);
              TraceSource.Instance.TraceInformation("Import2 _UserConnection = new UserConnection done");
              _UserConnection.EnterRole(Schema.Objects.UnspecifiedObjectOID);
            }

            _progressTransmitter.SetDescription(Resource.GrafObjectLoading);
            var graph = (FileStructure.ObjectsGraph)formatter.Deserialize(sourceStream);

            _progressTransmitter.SetPosition(4);

            _progressTransmitter.SetDescription(Resource.GrafObjectToDataStorage);

            // The graph's OIDs are written in chunks of 30000, each in its own transaction; for
            // example, 70000 OIDs give chunks of 30000, 30000 and 10000, and the array is resized
            // to 10000 for the last one.
            int count = 30000;
            if (count >= graph.ObjectOIDs.Length)
            {
              using (var locker = _CreateImportLocker(false))
              {
                // OIDs are written with a null property array, and this happens before any Objects
                // or HugeObject record is read.
                locker.Connection.WriteObjectProperties(graph.ObjectOIDs, (UserProperty[][])null, true);
                locker.CommitTransaction();
              }
            }
            else
            {
              var tempobjects = new DS.OID[count];
              for (int index = 0; index < graph.ObjectOIDs.Length; )
              {
                if (graph.ObjectOIDs.Length - index < count)
                {
                  count = graph.ObjectOIDs.Length - index;
                }
                Array.Copy(graph.ObjectOIDs, index, tempobjects, 0, count);
                index += count;
                if (tempobjects.Length != count)
                {
                  Array.Resize(ref tempobjects, count);
                }

                using (var locker = _CreateImportLocker(false))
                {
                  locker.Connection.WriteObjectProperties(tempobjects, (UserProperty[][])null, true);
                  locker.CommitTransaction();
                }
              }
            }

            _progressTransmitter.SetPosition(5);

            bool objectsExists = true;
            long totalObjectsCount = graph.ObjectOIDs.Length;
            long offset = 0;
            // Reads records until the end marker; a record of any type not handled below aborts
            // the import with InvalidDataException.
            while (objectsExists)
            {
              object deserializedObject = null;

              deserializedObject = formatter.Deserialize(sourceStream);
              if (deserializedObject is FileStructure.Objects)
              {
                _progressTransmitter.SetDescription(Resource.ObjectDataToDataStorage);

                FileStructure.Objects objectsRecord = (FileStructure.Objects)deserializedObject;

                UserProperty[][] props = objectsRecord.Properties;


                // MG-8103 DRAVODOR.net 2.2.0 crash
                // Exception: An ACLInfo property may have only one value. Found 16.
                List<DS.OID> objects = new List<DS.OID>();
                List<byte[]> bytes = new List<byte[]>();
                
                // Removes ACLInfo entries from props in place before the properties are written,
                // collecting them as OID and byte pairs for SetACLInfos.
                _SplitACLInfoFromPropsArray(objects, bytes, objectsRecord.ObjectOIDs, props);


                ObjectModificationResult[] results = null;
                using (var locker = _CreateImportLocker(false))
                {
                  // results[i] belongs to objectsRecord.ObjectOIDs[i], and its PropertyResults[j]
                  // belongs to props[i][j] after the ACL split.
                  results = locker.Connection.WriteObjectProperties(objectsRecord.ObjectOIDs, props, true);
                  locker.CommitTransaction();
                }

                if (objects.Count > 0)
                {
                  using (var locker = _CreateImportLocker(false))
                  {
                    locker.Connection.SetACLInfos(objects.ToArray(), bytes.ToArray());
                    locker.CommitTransaction();
                  }
                }

                for (int i = 0; i < results.Length; i++)
                {
                  var result = results[i];
                  DS.OID objectOID = objectsRecord.ObjectOIDs[i];

                  var objectResult = result.ObjectResult;
                  // A negative object result throws, which for a clearing import leads to the
                  // storage being cleared again in the catch below.
                  if (objectResult < 0)
                  {
                    throw new ApplicationException(string.Format(Resource.ErrorObjectSaving, objectResult, Converters.OID.ToString(objectOID)));
                  }

                  var propertyResults = result.PropertyResults;

                  for (int j = 0; j < propertyResults.Length; j++)
                  {
                    var propertyResult = propertyResults[j];
                    UserProperty property = props[i][j];

                    // A property the write reports as too big is logged and skipped if it is
                    // multivalue; otherwise its bytes are written again through a binary stream in
                    // a separate transaction.
                    if (propertyResult == PropertyResult.TooBig)
                    {
                      if (PropertyTag.IsMultivalue(property.UserTag.Tag))
                      {
                        System.Diagnostics.Trace.TraceError(Resource.AttemptingHugeBinaryPropertySaving);
                        continue;
                      }

                      using (var locker = _CreateImportStreamLocker(false))
                      {
                        Stream stream2 = null;
                        locker.Connection.UpdateBinaryStream(objectOID, property.UserTag, ref stream2, StreamFetchKind.AtOnce, BinaryStreamAccessMode.CreateAndReadWrite);
                        using (stream2)
                        {
                          byte[] val = property.Value.GetbinVal();
                          stream2.Write(val, 0, val.Length);
                          // Setting the length to the bytes written cuts off any longer content
                          // the stream already held.
                          stream2.SetLength(val.Length);
                        }

                        locker.CommitTransaction();
                      }
                    }
                  }
                }

                if (_progressTransmitter.ReceiverExists)
                {
                  // Object records fill the range from 5 to 100; for example, with offset 50 of
                  // 100 objects the position is 50*95/100+5 = 52.5.
                  _progressTransmitter.SetPosition(offset * 95f / totalObjectsCount + 5f);
                }

                offset += objectsRecord.ObjectOIDs.Length;
              }
              else if (deserializedObject is FileStructure.HugeObject)
              {
                _progressTransmitter.SetDescription(Resource.HugeBinaryPropertiesSaving);

                var hugeObject = (FileStructure.HugeObject)deserializedObject;
                // The size comes from the record, and exactly that many bytes follow it in the
                // source stream.
                long streamLength = hugeObject.Size;

                using (var locker = _CreateImportStreamLocker(false))
                {
                  Stream dStream = null;
                  locker.Connection.UpdateBinaryStream(hugeObject.ObjectOID, hugeObject.UserPropertyTag, ref dStream, StreamFetchKind.AtOnce, BinaryStreamAccessMode.CreateAndReadWrite);
                  using (dStream)
                  {
                    // Copies the bytes straight from the buffered source, so the next Deserialize
                    // call starts right after them.
                    CopyPartialStream(sourceStream, dStream, streamLength);
                    dStream.SetLength(streamLength);
                  }

                  locker.CommitTransaction();
                }
              }
              else if (deserializedObject is FileStructure.ObjectsAndUsersWithDeniedReadPermissions)
              {
                // The denied-permissions record carries nothing that the import writes.
                continue;
              }
              else if (deserializedObject is FileStructure.EndOfFileHeader)
              {
                objectsExists = false;
              }
              else
              {
                throw new InvalidDataException(Resource.DumpDamaged);
              }
            }

            if (generateNewServerUID)
            {
              using (var locker = _CreateImportLocker(false))
              {
                // A fresh GUID string is written as the ServerUID property in its own committed
                // transaction.
                Guid uid = Guid.NewGuid();
                locker.Connection.WriteObjectProperties(
                    new DS.OID[1],
                    new UserProperty[][] {
                      new UserProperty[] {
                        UserPropertyBuilder.Create(uid.ToString(), Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.ServerUID)
                      }
                    },
                    false
                );
                locker.CommitTransaction();
              }
              _progressTransmitter.SetPositionAndDescription(98, Resource.GenerationNewGUID);
            }

            _progressTransmitter.SetPositionAndDescription(98, Resource.TransactionFixation);

            _progressTransmitter.SetPosition(99);
          }
          catch
          {
            // When a clearing import fails, the storage is cleared once more and the provider is
            // marked for a restart before the exception is rethrown.
            if (clear && _UserConnection != null)
            {
              using (var locker = new AutoTransactionLocker(_UserConnection))
              {
                locker.Connection.ClearStorage();
              }
              needToRestart = true;
            }

            // Position reporting is turned off on failure before the finally block reports a
            // position of 100.
            _progressTransmitter.PositionTransmissionEnabled = false;

            throw;
          }
          finally
          {
            // Runs on success and on failure: it leaves the role, disposes the connection, clears
            // the connection pool, restarts the provider if needed, and always starts the server
            // again.
            if (_UserConnection != null)
            {
              _UserConnection.LeaveRole();
              _UserConnection.Dispose();
            }
            _UserConnection = null;

            _progressTransmitter.SetDescription(Resource.KernelServerStarting);
            _ServerController.DatabaseProvider.ClearConnectionsPool();

            if (needToRestart)
            {
              TraceSource.Instance.TraceInformation("Import2 if (needToRestart)");
              _ServerController.RestartDatabaseProvider();
              TraceSource.Instance.TraceInformation("Import2 if (needToRestart) RestartDatabaseProvider done");
            }

            _ServerController.Start();
            TraceSource.Instance.TraceInformation("Import2 _ServerController.Start (last)");

            _progressTransmitter.SetPositionAndDescription(100, Resource.KernelServerStarted);
          }
        }
        catch (Exception ex)
        {
          // Version errors keep their own message; any other exception becomes the inner exception
          // of a general import error.
          if (wrongVersion)
          {
            throw;
          }
          else
          {
            throw new ApplicationException(Resource.SolutionImportError, ex);
          }
        }
      }
    }

    // MG-8103 DRAVODOR.net 2.2.0 crash
    // Exception: An ACLInfo property may have only one value. Found 16.    
    private void _SplitACLInfoFromPropsArray(List<DS.OID> objects, List<byte[]> bytes, DS.OID[] objectsOIDs, UserProperty[][] props)
    {
      // Each non-null row is rebuilt without its ACLInfo entries, and every such entry adds one
      // OID and byte pair to the output lists, so an object with several ACLInfo entries adds
      // several pairs; null rows are left as they are.
      for (int i = 0; i < props.Length; i++)
      {
        if (props[i] != null)
        {
          var list = new List<UserProperty>();

          for (int j = 0; j < props[i].Length; j++)
          {
            if (props[i][j].UserTag.Tag.IsEquals(AccessControl.Schema.PropertyTags.ACLInfo))
            {
              objects.Add(objectsOIDs[i]);
              bytes.Add(props[i][j].Value.GetbinVal());
            }
            else
            {
              list.Add(props[i][j]);
            }
          }

          props[i] = list.ToArray();
        }
      }
    }

    private Locker _CreateImportStreamLocker(bool clear)
    {
      // An AutoTransactionLocker is used only when clearing and when the provider reports that
      // streams work in auto transactions; otherwise a TransactionLocker is used.
      if (clear && _UserConnection.Provider.Features.Transactions.StreamWorksInAutoTransaction)
      {
        return new AutoTransactionLocker(_UserConnection);
      }
      else
      {
        return new TransactionLocker(_UserConnection);
      }
    }

    private Locker _CreateImportLocker(bool clear)
    {
      // Clearing imports use an AutoTransactionLocker, and all others use a write
      // TransactionLocker; callers commit explicitly in either case.
      if (clear)
      {
        return new AutoTransactionLocker(_UserConnection, true);
      }
      else
      {
        return new TransactionLocker(_UserConnection, LockType.Write);
      }
    }

    /// <summary>
    /// Performs partial copy of data from one stream to another.
    /// </summary>
    /// <param name="source">Source stream.</param>
    /// <param name="destination">Destination stream.</param>
    /// <param name="length">Specifes the number of bytes to be copied.</param>
    private static void CopyPartialStream(Stream source, Stream destination, long length)
    {
      // Copies in chunks of the 8 MiB buffer size.
      Converters.StreamCopy.PerformPartialCopy(source, destination, length, _BufferSize);
    }
  }
}
