/*
 * Brings stored registration data up to the current schema version, which is kept as a Version
 * property on the entry storage object. Upgrade reads that version, runs the pending step and
 * writes the new number back only when a step ran. The single step, from version 0 to 1, finds
 * registration records in the storage that match a cached restriction. It then looks up the
 * document holding each record and writes that document into the record's LinkedDocument
 * attribute. Writes go out in blocks of 100 objects, each under a transaction from the session's
 * transaction manager.
 */
using System;
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Prop = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    public class UpgraderRegistrationRecords : IDisposable
    {
        private ISession _SessionHolder;
        /// <summary>
        /// Built once by GetRestriction and reused on later calls; null until then.
        /// </summary>
        private TableRestriction? _Restriction;

        public UpgraderRegistrationRecords(ISession session)
        {
            this._SessionHolder = session;
        }

        public void Upgrade()
        {
            OID objOID = Prop.EntryStorage.OID;
            int version = this._GetVersion(objOID);

            // Any version other than 0 falls to the default case, which leaves newVersion equal to
            // version so nothing is written back.
            int newVersion = version;

            switch (version)
            {
                case 0:
                    this._UpdateTo1(objOID);
                    newVersion++;
                    break;
                default:
                    break;
            }

            if (newVersion != version)
            {
                this._SetVersion(newVersion, objOID);
            }
        }

        /// <summary>
        /// Writes the number as the Version property of the given object.
        /// </summary>
        private void _SetVersion(int version, OID objectVersion)
        {
            _SessionHolder.ObjectDataManager.SetProperties(objectVersion, new DS.ObjectProperty[]{ ObjectPropertyBuilder.Create(version, Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version) });
        }
        /// <summary>
        /// A null result, or a value whose type is not a long, is read as version 0, so the first
        /// upgrade step runs.
        /// </summary>
        private int _GetVersion(OID objectVersion)
        {
            DS.ObjectProperty[] props = _SessionHolder.ObjectDataManager.GetProperties(objectVersion, new DS.TPropertyTag[] {Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version});
            if (props != null && props[0].Value.Discriminator == (int)ClientApi.PropertyTypes.PtLong)
            {
                return props[0].Value.GetlVal();
            }
            return 0;
        }

        #region UpgradeBy1
        private DS.TableRestriction GetRestriction()
        {
            // The cached restriction is returned as is, so the helper tree below is built only on
            // the first call.
            if (this._Restriction.HasValue)
                return this._Restriction.Value;
            
            // Combines a category equality test for registration records with a nested restriction
            // over an existence test on the LinkedDocument tag.
            TableRestrictionHelper restrictionHelper = new TableRestrictionHelper(0,
                new IRestrictionHelper[]{
                    new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Category.OID, DS.ResourceRelation.RelationEquality),
                    new TableRestrictionHelper(2, 
                        new IRestrictionHelper[] { new ExistRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.LinkedDocument.Tag) }
                        )
                }
            );
            this._Restriction = restrictionHelper.GetTableRestriction();
            return this._Restriction.Value;
        }

        private OID[] GetRegistrationRecords(OID folderOID)
        {
            // Reads the storage folder's Entries children, filtered by the restriction from
            // GetRestriction.
            return _SessionHolder.ObjectDataManager.GetChildren(
                new OID[] { folderOID }
                , new TPropertyTag[] { Registration.Schema.EntryStorage.Attributes.Entries.Tag }
                , this.GetRestriction(), true, true);
        }

        private void _UpdateTo1(DS.OID folderOID)
        {
            string message = string.Format(Resources.BeginUpdateRegRecToVersion, "1");
            TraceSources.Main.Instance.TraceInformation(message);
            
            try
            {
                //1. Получаем все регистрационные записи.
                OID[] regRecs = this.GetRegistrationRecords(folderOID);
                // With no matching records the step ends before any parent lookup or write.
                if (regRecs.Length == 0)
                    return;
                //2. Получаем связанные документы по регистрационной записи.
                ParentAndChildren[] children = _SessionHolder.ObjectDataManager.GetParents(regRecs, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag }, true);
                //3. Связываем регистрационную запись с документом.
                List<ObjectProperty> props = new List<ObjectProperty>(regRecs.Length);
                // Result i is paired with regRecs[i], both in the error message and in the OID
                // order given to SaveToServer.
                for (int i = 0; i < children.Length; i++)
                {
                    // Exactly one parent document is required. More than one throws here, and a
                    // record with none makes the index access throw. Either way the whole step
                    // ends in the catch below before anything is saved.
                    if (children[i].Children.Length > 1 || children[i].Children[0].OIDs.Length > 1)
                    {
                        message = string.Format("Registration record linked more than with one document. OID: {0}. ", regRecs[i]);
                        throw new ApplicationException(message);
                    }
                    ObjectProperty prop = ObjectPropertyBuilder.Create(children[i].Children[0].OIDs[0], Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.LinkedDocument.Tag);
                    props.Add(prop);
                }

                // Each record gets a one-property row, and rows are written 100 objects per
                // transaction.
                this.SaveToServer(regRecs, props.ToArray(), 100);
            }
            catch (Exception ex)
            {
                // Errors are traced, not rethrown, so Upgrade goes on. Blocks committed before a
                // failure inside SaveToServer stay written.
                TraceSources.Main.Instance.TraceError(Registration.Resources.UpgradeError, ex.ToString());
            }
            message = string.Format(Resources.EndUpdateRegRecToVersion, "1");
            TraceSources.Main.Instance.TraceInformation(message);
        }

        /// <summary>
        /// Splits objectsOIDs and objProperties, which are paired by index and must be equally
        /// long, into consecutive blocks of at most transBlock objects. For example, 250 rows with
        /// transBlock 100 go out as 100, 100 and 50, and the row buffer is reallocated for the last
        /// block. With 30 rows, transBlock is first lowered to 30 and one block is written.
        /// </summary>
        private void SaveToServer(DS.OID[] objectsOIDs, DS.ObjectProperty[][] objProperties, Int32 transBlock)
        {
            Int32 processing = transBlock;
            int startIndex = 0; // with 0
            int count = objProperties.Length;

            // if no files to save
            if (count < 1)
                return;

            // The buffer is sized to min(transBlock, count) and resized for a shorter last block.
            if (transBlock > count)
                transBlock = count;

            List<ObjectProperty[]> _cParameters = new List<ObjectProperty[]>(transBlock);
            List<OID> _cObjects = new List<OID>(transBlock);

            ObjectProperty[][] props = new ObjectProperty[transBlock][];

            while (startIndex < count)
            {
                _cParameters.Clear();
                _cObjects.Clear();

                processing = transBlock;
                // The last block takes only what remains.
                if ((processing) > (count - startIndex))
                    processing = (count - startIndex);
                // The buffer is reallocated rather than reused when the size changes, so no rows
                // from the previous block are left at its end.
                if (props.Length != processing)
                    props = new ObjectProperty[processing][];

                int j = startIndex;
                int y = 0;
                while (j < (startIndex + processing))
                {
                    props[y] = objProperties[j];
                    _cObjects.Add(objectsOIDs[j]);
                    
                    j++;
                    y++;
                }

                startIndex = startIndex + processing;

                // One transaction per block: a failure leaves only the current block uncommitted,
                // while earlier blocks were already committed.
                using (ITransaction transaction = this._SessionHolder.TransactionManager.BeginTransactionIfNotExist())
                {
                    // props holds exactly one row per OID in the current block.
                    this._SessionHolder.ObjectDataManager.SetProperties(_cObjects.ToArray(), props); 
                    if (transaction != null)
                        transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Wraps each single property in a one-element row so the block writer can be reused. The
        /// two arrays are paired by index.
        /// </summary>
        private void SaveToServer(DS.OID[] objectsOIDs, DS.ObjectProperty[] objProperties, Int32 transBlock)
        {
            DS.ObjectProperty[][] props = new DS.ObjectProperty[objProperties.Length][];
            for (int i = 0; i < props.Length; i++)
            {
                props[i] = new ObjectProperty[] { objProperties[i] };
            }
            this.SaveToServer(objectsOIDs, props, transBlock);
        }
        #endregion UpgradeBy1

        /// <summary>
        /// Drops the session reference without disposing it, since the session belongs to the
        /// caller.
        /// </summary>
        public void Dispose()
        {
            this._SessionHolder = null;
        }
    }
}
