/*
 * Recalculates formula-driven attribute values on objects when the server reports changes to their
 * children or to child objects. The constructor scans all attributes for those carrying a formula
 * property and stores, for each such attribute, descriptions of the attributes it depends on;
 * OnRowsAdded and OnRowsDeleted keep that map in step when dependency references are copied or
 * deleted. All three handlers lead to _RecalculationValueForChildrenDocuments for the affected
 * parent, which evaluates each formula depending on the changed container and writes the result
 * onto the parent. Each field it recalculates goes to _RecalculationValueForDependenceField, which
 * re-evaluates formulas depending on that field with current scalar values as variables and
 * recurses, keeping a per-thread list of the fields on the chain so that cycles stop. When
 * evaluation or writing fails, the calculated property is deleted from the parent instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using DS.Events;
using FD;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.MathParser;
using Dravodor.MathParser.Functions;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Functions;

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields
{
    /// <summary>
    /// The handlers use only the _Event arrays and ignore their other parameters, so the event
    /// payloads alone decide what is recalculated.
    /// </summary>
    public class Controller : IObjectContainerNotifierEx, IDisposable
    {
	    #region [.fields.]

        /// <summary>
        /// Session through which every read, write and schema lookup goes; it is set once in the
        /// constructor.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.ISession _Session;

        /// <summary>
        /// The key is a calculated field's attribute OID, and the value holds the descriptions of
        /// the attributes its formula depends on. Handlers replace a value with a new array under a
        /// lock on the dictionary rather than changing an array in place. A key with no
        /// dependencies left is removed, so that field is no longer recalculated.
        /// </summary>
        private Dictionary<DS.OID, AttributeDescription[]> _AttributeOIDOnItsDepending = new Dictionary<OID, AttributeDescription[]>();

        /// <summary>
        /// Calculated fields on the chain currently being followed on this thread.
        /// </summary>
        [ThreadStatic]
        private static List<TPropertyTag> _RecalculationPath;

	    #endregion

		/// <summary>
		/// Builds the dependency map once from the current schema. Each early return leaves the map
		/// empty, and then nothing is recalculated until a DependsOn reference is copied and adds
		/// an entry.
		/// </summary>
		public Controller(Dravodor.JalmeZo.ApplicationServer.ISession session)
	    {
		    _Session = session;

            OID[] attributeOID =  _Session.ObjectDataManager.CategoriesManager.Attributes;

            if (attributeOID == null || attributeOID.Length == 0)
                return;

            // One formula lookup per attribute. The loop below reads result i together with
            // attributeOID[i], so results are taken in the same order as the attributes.
            ObjectProperty[][] calculatedFieldPropertyTags = _Session.ObjectDataManager.GetProperties(attributeOID, new TPropertyTag[] { CalculatedField.Attributes.Formula.Tag });

            if (calculatedFieldPropertyTags == null || calculatedFieldPropertyTags.Length == 0)
                return;

            List<OID> attributeCalculatedFieldIds = new List<OID>();

            for (int i = 0; i < attributeOID.Length; i++)
            {
                // Only an attribute whose first returned property carries the formula tag counts
                // as a calculated field; every other attribute is skipped.
                if (calculatedFieldPropertyTags[i][0].PropertyTag.IsEquals(CalculatedField.Attributes.Formula.Tag) == true)
                {
                    attributeCalculatedFieldIds.Add(attributeOID[i]);
                }
            }

            if (attributeCalculatedFieldIds.Count == 0)
                return;

            for (int i = 0; i < attributeCalculatedFieldIds.Count; i++)
            {
                // Children in the DependsOn container are the attributes the formula depends on.
                OID[] childrenIds = _Session.ObjectDataManager.GetChildren(attributeCalculatedFieldIds[i], CalculatedField.Attributes.DependsOn.Tag);

                if(childrenIds != null && childrenIds.Length != 0)
                {
                    AttributeDescription[] attributeDesriptions = _Session.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(childrenIds, (AttributeDescription.Fields)1535);

                    if (attributeDesriptions != null && attributeDesriptions.Length != 0)
                    {
                        // A calculated field whose dependencies yield no descriptions gets no
                        // entry, so it is never recalculated.
                        _AttributeOIDOnItsDepending[attributeCalculatedFieldIds[i]] = attributeDesriptions;
                    }
                }
            }
        }

        #region IObjectContainerNotifierEx Members

        /// <summary>
        /// Handles two event kinds, and any other event in the batch is ignored.
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                if (events[i].Info.Discriminator == EventTypeEnum.eChildRefCopied)
                {
                    ChildRefCopied childRefCopied = events[i].Info.GetaChildRefCopied();

                    // Only a copy into the DependsOn container changes the map. The copied
                    // attribute's description is appended to the destination field's list, or it
                    // starts a one-element list if that field had no entry yet. Example: field F
                    // holding [A] gets B copied in and ends with [A, B].
                    if (childRefCopied.NewParentContainerPropertyTag.IsEquals(CalculatedField.Attributes.DependsOn.Tag) == true)
                    {
                        if (_AttributeOIDOnItsDepending.TryGetValue(childRefCopied.DestinationParentObjectId, out AttributeDescription[] desriptions) == true)
                        {
                            List<AttributeDescription> attributeDescriptionMemory = new List<AttributeDescription>();

                            attributeDescriptionMemory.AddRange(desriptions);

                            AttributeDescription[] childDescriptions = _Session.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new OID[] { childRefCopied.ObjectId }, (AttributeDescription.Fields)1535);

                            if (childDescriptions != null && childDescriptions.Length != 0)
                            {
                                attributeDescriptionMemory.Add(childDescriptions[0]);

                                // The new array replaces the old one as a whole, and the old array
                                // is left unchanged.
                                lock (_AttributeOIDOnItsDepending)
                                {
                                    _AttributeOIDOnItsDepending[childRefCopied.DestinationParentObjectId] = attributeDescriptionMemory.ToArray();
                                }
                            }
                        }
                        else
                        {
                            AttributeDescription[] childDescriptions = _Session.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new OID[] { childRefCopied.ObjectId }, (AttributeDescription.Fields)1535);

                            if (childDescriptions != null && childDescriptions.Length != 0)
                            {
                                lock (_AttributeOIDOnItsDepending)
                                {
                                    _AttributeOIDOnItsDepending[childRefCopied.DestinationParentObjectId] = new AttributeDescription[] { childDescriptions[0] };
                                }
                            }
                        }
                    }

                    // Runs for every copied reference, whatever its container, so the formulas on
                    // the destination parent that depend on that container are recomputed.
                    _RecalculationValueForChildrenDocuments(childRefCopied.DestinationParentObjectId, childRefCopied.NewParentContainerPropertyTag, childRefCopied.DestinationParentObjectCategory.GetValueCategory());
                }
                if (events[i].Info.Discriminator == EventTypeEnum.eChildCreated)
                {
                    ChildCreated childCreated = events[i].Info.GetaChildCreated();

                    // A newly created child changes the parent's container, so the formulas that
                    // depend on that container are recomputed.
                    _RecalculationValueForChildrenDocuments(childCreated.ParentObjectId, childCreated.ContainerPropertyTag, childCreated.ParentObjectCategory.GetValueCategory());
                }
            }
        }

        /// <summary>
        /// Recomputes, on parentObjectId, each calculated field whose dependency list contains
        /// containerPropertyTag. The formula is evaluated without variables, so it can draw only on
        /// its own constants and on the functions registered here. Afterwards each field it touched
        /// is handed to _RecalculationValueForDependenceField, so the fields depending on it
        /// follow.
        /// </summary>
        private void _RecalculationValueForChildrenDocuments(OID parentObjectId, TPropertyTag containerPropertyTag, OID parentObjectCatregoryOID)
        {
            List<AttributeDescription> recalculationsCount = new List<AttributeDescription>();

            foreach (KeyValuePair<OID, AttributeDescription[]> oidOnItsDepending in _AttributeOIDOnItsDepending)
            {
                for (int i = 0; i < oidOnItsDepending.Value.Length; i++)
                {
                    if (containerPropertyTag.IsEquals(oidOnItsDepending.Value[i].Tag) == true)
                    {
                        ObjectProperty[] formulaProperty = _Session.ObjectDataManager.GetProperties(oidOnItsDepending.Key, new TPropertyTag[] { CalculatedField.Attributes.Formula.Tag });

                        if (formulaProperty != null && formulaProperty.Length != 0)
                        {
                            if (formulaProperty[0].PropertyTag.IsEquals(CalculatedField.Attributes.Formula.Tag) == true)
                            {
                                string formula = formulaProperty[0].Value.GetstrVal();

                                // Function names resolve case-insensitively, so "round" and
                                // "ROUND" find the same function. A new function set and parser
                                // are built for every formula.
                                Dictionary<string, IFunction> functions = new Dictionary<string, IFunction>(StringComparer.InvariantCultureIgnoreCase);

                                Abs abs = new Abs();

                                functions.Add(abs.Name, abs);

                                Round round = new Round();

                                functions.Add(round.Name, round);

                                // Summ is bound to the session and to the parent object being
                                // recalculated.
                                Summ summ = new Summ(_Session, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, parentObjectId, default(TPropertyTag), false);

                                functions.Add(summ.Name, summ);

                                FunctionParser parser = new FunctionParser(functions);

                                AttributeDescription[] formulaAttributes = _Session.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new OID[] { oidOnItsDepending.Key }, (AttributeDescription.Fields)1535);

                                if (formulaAttributes != null && formulaAttributes.Length != 0)
                                {
                                    try
                                    {
                                        // The field is recorded before evaluation. A field whose
                                        // evaluation fails, and whose value is then deleted, still
                                        // triggers recalculation of the fields that depend on it.
                                        recalculationsCount.Add(formulaAttributes[0]);

                                        Variable variable = parser.Evaluate(formula, null);

                                        ObjectProperty calculatedProperty = new ObjectProperty();

                                        calculatedProperty.PropertyTag = formulaAttributes[0].Tag;

                                        // The result is stored according to the target attribute's
                                        // tag type. An Int result goes into type 2, 3 or 20
                                        // through Convert.ToInt16, ToInt32 or ToInt64, which throw
                                        // OverflowException when the value is out of range.
                                        // Example: 40000 into type 2 overflows, lands in the catch
                                        // and deletes the property.
                                        if (variable.ValueType == VariableType.Int)
                                        {
                                            if (formulaAttributes[0].Tag.Type == 2)
                                                calculatedProperty.Value.SetiVal(Convert.ToInt16(variable.Value));

                                            if (formulaAttributes[0].Tag.Type == 3)
                                                calculatedProperty.Value.SetlVal(Convert.ToInt32(variable.Value));

                                            if (formulaAttributes[0].Tag.Type == 20)
                                                calculatedProperty.Value.SetliVal(Convert.ToInt64(variable.Value));
                                        }

                                        // A Float result goes into type 5 as a double, or into
                                        // type 6 as an OLE Automation currency, which
                                        // decimal.ToOACurrency scales by 10,000: 12.34 becomes
                                        // 123400. The (double) cast needs Value to hold a double;
                                        // anything else throws and is caught. For any other
                                        // pairing of result kind and tag type no setter runs, and
                                        // the property is still written.
                                        if (variable.ValueType == VariableType.Float)
                                        {
                                            if (formulaAttributes[0].Tag.Type == 5)
                                                calculatedProperty.Value.SetdblVal((double)variable.Value);

                                            if (formulaAttributes[0].Tag.Type == 6)
                                                calculatedProperty.Value.SetcurVal(decimal.ToOACurrency((decimal)(double)variable.Value));
                                        }

                                        // The write happens inside a scope that ignores object
                                        // locks. Disposing the scope ends it even if SetProperties
                                        // throws.
                                        using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                                        {
                                            _Session.ObjectDataManager.SetProperties(parentObjectId, new ObjectProperty[] { calculatedProperty });
                                        }
                                    }
                                    catch
                                    {
                                        // On any failure the calculated value is removed, but only
                                        // when the parent still exists; a parent that no longer
                                        // exists is left alone.
                                        if (_Session.ObjectDataManager.GetExistance(parentObjectId) == true)
                                        {
                                            using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                                            {
                                                _Session.ObjectDataManager.DeleteProperties(new OID[] { parentObjectId }, new TPropertyTag[][] { new TPropertyTag[] { formulaAttributes[0].Tag } });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // No entry is pushed onto _RecalculationPath at this level, so the chain starts with
            // the fields that the next call recalculates.
            if (recalculationsCount != null && recalculationsCount.Count > 0)
            {
                foreach (AttributeDescription attribute in recalculationsCount)
                {
                    _RecalculationValueForDependenceField(parentObjectId, attribute.Tag, parentObjectCatregoryOID);
                }
            }
        }

        /// <summary>
        /// Like the method above, but it feeds the current values of the formula's scalar
        /// dependencies in as variables and only handles formulas whose attribute belongs to the
        /// parent's category. It calls itself for each field it recalculates, so a chain of
        /// calculated fields is followed down to its end. A cycle between fields is followed only
        /// until a field already on the current chain comes up again.
        /// </summary>
        private void _RecalculationValueForDependenceField(OID parentObjectId, TPropertyTag containerPropertyTag, OID parentObjectCategoryOID)
        {
            // Fields recalculated in this call; after the scan, each one is followed in turn.
            List<AttributeDescription> recalculationsCount = new List<AttributeDescription>();

            foreach (KeyValuePair<OID, AttributeDescription[]> oidOnItsDepending in _AttributeOIDOnItsDepending)
            {
                for (int i = 0; i < oidOnItsDepending.Value.Length; i++)
                {
                    if (containerPropertyTag.IsEquals(oidOnItsDepending.Value[i].Tag) == true)
                    {
                        // A formula whose attribute is not among the parent category's attributes
                        // is skipped.
                        OID[] attributes = _Session.ObjectDataManager.CategoriesManager.GetAttributes(parentObjectCategoryOID, false);

                        if (attributes != null && attributes.Length != 0)
                        {
                            if (attributes.Any(oid => oid.IsEquals(oidOnItsDepending.Key)) == true)
                            {
                                ObjectProperty[] formulaProperty = _Session.ObjectDataManager.GetProperties(oidOnItsDepending.Key, new TPropertyTag[] { CalculatedField.Attributes.Formula.Tag });

                                if (formulaProperty != null && formulaProperty.Length != 0)
                                {
                                    if (formulaProperty[0].PropertyTag.IsEquals(CalculatedField.Attributes.Formula.Tag) == true)
                                    {
                                        string formula = formulaProperty[0].Value.GetstrVal();

                                        AttributeDescription[] formulaAttributes = _Session.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new OID[] { oidOnItsDepending.Key }, (AttributeDescription.Fields)1535);

                                        if (formulaAttributes != null && formulaAttributes.Length != 0)
                                        {
                                            Dictionary<string, IFunction> functions = new Dictionary<string, IFunction>(StringComparer.InvariantCultureIgnoreCase);

                                            Abs abs = new Abs();

                                            functions.Add(abs.Name, abs);

                                            Round round = new Round();

                                            functions.Add(round.Name, round);

                                            Summ summ = new Summ(_Session, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, parentObjectId, default(TPropertyTag), false);

                                            functions.Add(summ.Name, summ);

                                            FunctionParser parser = new FunctionParser(functions);

                                            List<Variable> variables = new List<Variable>();

                                            // Builds one variable for each dependency that is
                                            // neither a container nor multi-valued and for which
                                            // the parent returns a property with the matching tag.
                                            for (int j = 0; j < oidOnItsDepending.Value.Length; j++)
                                            {

                                                if (oidOnItsDepending.Value[j].Tag.IsContainerTag() == false && oidOnItsDepending.Value[j].Tag.IsMultiValue() == false)
                                                {
                                                    ObjectProperty[] calculatedProperty = _Session.ObjectDataManager.GetProperties(parentObjectId, new TPropertyTag[] { oidOnItsDepending.Value[j].Tag });

                                                    if (calculatedProperty != null && calculatedProperty.Length != 0)
                                                    {
                                                        if (calculatedProperty[0].PropertyTag.IsEquals(oidOnItsDepending.Value[j].Tag) == true)
                                                        {
                                                            Variable variable = new Variable();

                                                            // The name is the dependency's display name wrapped
                                                            // in double quotes. Example: a dependency shown as
                                                            // Price is matched under "Price", quotes included.
                                                            variable.Name = string.Format("\"{0}\"", oidOnItsDepending.Value[j].DisplayName);

                                                            // Types 2, 3 and 20 are passed as Int and type 5 as
                                                            // Float. Type 6 is converted back from OLE
                                                            // Automation currency, so 123400 becomes 12.34. A
                                                            // dependency of any other type is still added, with
                                                            // only its name set.
                                                            if (oidOnItsDepending.Value[j].Tag.Type == 2)
                                                            {
                                                                variable.ValueType = VariableType.Int;

                                                                variable.Value = calculatedProperty[0].Value.GetiVal();
                                                            }

                                                            if (oidOnItsDepending.Value[j].Tag.Type == 3)
                                                            {
                                                                variable.ValueType = VariableType.Int;

                                                                variable.Value = calculatedProperty[0].Value.GetlVal();
                                                            }

                                                            if (oidOnItsDepending.Value[j].Tag.Type == 20)
                                                            {
                                                                variable.ValueType = VariableType.Int;

                                                                variable.Value = calculatedProperty[0].Value.GetliVal();
                                                            }

                                                            if (oidOnItsDepending.Value[j].Tag.Type == 5)
                                                            {
                                                                variable.ValueType = VariableType.Float;

                                                                variable.Value = calculatedProperty[0].Value.GetdblVal();
                                                            }

                                                            if (oidOnItsDepending.Value[j].Tag.Type == 6)
                                                            {
                                                                variable.ValueType = VariableType.Float;

                                                                variable.Value = (double)decimal.FromOACurrency(calculatedProperty[0].Value.GetcurVal());
                                                            }

                                                            variables.Add(variable);
                                                        }
                                                    }
                                                }
                                            }

                                            try
                                            {
                                                // As in the method above, the field is recorded
                                                // before evaluation, so a failed field still
                                                // propagates to the fields that depend on it.
                                                recalculationsCount.Add(formulaAttributes[0]);

                                                Variable variable = parser.Evaluate(formula, variables.ToArray());

                                                // Storing the result and handling failure work
                                                // exactly as in
                                                // _RecalculationValueForChildrenDocuments.
                                                ObjectProperty calculatedProperty = new ObjectProperty();

                                                calculatedProperty.PropertyTag = formulaAttributes[0].Tag;

                                                if (variable.ValueType == VariableType.Int)
                                                {
                                                    if (formulaAttributes[0].Tag.Type == 2)
                                                        calculatedProperty.Value.SetiVal(Convert.ToInt16(variable.Value));

                                                    if (formulaAttributes[0].Tag.Type == 3)
                                                        calculatedProperty.Value.SetlVal(Convert.ToInt32(variable.Value));

                                                    if (formulaAttributes[0].Tag.Type == 20)
                                                        calculatedProperty.Value.SetliVal(Convert.ToInt64(variable.Value));
                                                }

                                                if (variable.ValueType == VariableType.Float)
                                                {
                                                    if (formulaAttributes[0].Tag.Type == 5)
                                                        calculatedProperty.Value.SetdblVal((double)variable.Value);

                                                    if (formulaAttributes[0].Tag.Type == 6)
                                                        calculatedProperty.Value.SetcurVal(decimal.ToOACurrency((decimal)(double)variable.Value));
                                                }

                                                using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                                                {
                                                    _Session.ObjectDataManager.SetProperties(parentObjectId, new ObjectProperty[] { calculatedProperty });
                                                }
                                            }
                                            catch
                                            {
                                                if (_Session.ObjectDataManager.GetExistance(parentObjectId) == true)
                                                {
                                                    using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                                                    {
                                                        _Session.ObjectDataManager.DeleteProperties(new OID[] { parentObjectId }, new TPropertyTag[][] { new TPropertyTag[] { formulaAttributes[0].Tag } });
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (recalculationsCount != null && recalculationsCount.Count > 0)
            {
                foreach (AttributeDescription attribute in recalculationsCount)
                {
                    // Created lazily, because a [ThreadStatic] field starts as null on every
                    // thread.
                    if (_RecalculationPath == null)
                        _RecalculationPath = new List<TPropertyTag>();

                    // A field already on the chain is skipped. Example: A depends on B and B
                    // depends on A. A change to B recalculates A, pushes A and recurses; that
                    // recalculates B, pushes B and recurses; that recalculates A again, finds A on
                    // the path and stops. A is evaluated twice and B once.
                    if (_RecalculationPath.Any(tag => tag.IsEquals(attribute.Tag)) == true)
                        continue;

                    _RecalculationPath.Add(attribute.Tag);

                    try
                    {
                        _RecalculationValueForDependenceField(parentObjectId, attribute.Tag, parentObjectCategoryOID);
                    }
                    finally
                    {
                        // Pops in finally, so the path stays a stack of the current chain even
                        // when a recursive call throws.
                        _RecalculationPath.RemoveAt(_RecalculationPath.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors OnRowsAdded for removals. A deleted DependsOn reference takes that attribute out
        /// of the field's list, and then the formulas depending on the container are recomputed.
        /// </summary>
        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                if (events[i].Info.Discriminator == EventTypeEnum.eChildRefDeleted)
                {
                    ChildRefDeleted childRefDeleted = events[i].Info.GetaChildRefDeleted();

                    if (childRefDeleted.ContainerPropertyTag.IsEquals(CalculatedField.Attributes.DependsOn.Tag) == true)
                    {
                        if (_AttributeOIDOnItsDepending.TryGetValue(childRefDeleted.ParentObjectId, out AttributeDescription[] desriptions) == true)
                        {
                            List<AttributeDescription> attributeDescriptionMemory = new List<AttributeDescription>();

                            for (int j = 0; j < desriptions.Length; j++)
                            {
                                // Every entry for the deleted attribute is dropped, matched by
                                // attribute OID.
                                if (desriptions[j].AttributeOID.IsEquals(childRefDeleted.ObjectId) == false)
                                {
                                    attributeDescriptionMemory.Add(desriptions[j]);
                                }
                            }

                            lock (_AttributeOIDOnItsDepending)
                            {
                                // When no dependency is left, the field's entry is removed and the
                                // field is no longer recalculated.
                                if(attributeDescriptionMemory.Count == 0)
                                {
                                    _AttributeOIDOnItsDepending.Remove(childRefDeleted.ParentObjectId);
                                }
                                else
                                {
									_AttributeOIDOnItsDepending[childRefDeleted.ParentObjectId] = attributeDescriptionMemory.ToArray();
                                }
                            }
                        }
                    }

                    // Runs for every deleted reference, whatever its container.
                    _RecalculationValueForChildrenDocuments(childRefDeleted.ParentObjectId, childRefDeleted.ContainerPropertyTag, childRefDeleted.ParentObjectCategory.GetValueCategory());
                }
                if (events[i].Info.Discriminator == EventTypeEnum.eChildRemoved)
                {
                    ChildRemoved childRemoved = events[i].Info.GetaChildRemoved();

                    // Removing a child changes the parent's container in the same way as creating
                    // one does.
                    _RecalculationValueForChildrenDocuments(childRemoved.ParentObjectId, childRemoved.ContainerPropertyTag, childRemoved.ParentObjectCategory.GetValueCategory());
                }
            }
        }

        /// <summary>
        /// For each modified object, finds every dependency whose contained category matches the
        /// object's category. It then looks up the parents that hold the object in that
        /// dependency's container and recomputes each parent's formulas for that container. An
        /// object that matches several dependencies causes one pass for each of them.
        /// </summary>
        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                try
                {
                    if (events[i].Info.Discriminator != EventTypeEnum.eObjectModified)
                        continue;

                    ObjectModified objectModified = events[i].Info.GetaObjectModified();

                    OID objectModifiedCategoryId = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objectModified.ObjectId);

                    foreach (KeyValuePair<OID, AttributeDescription[]> oidOnItsDepending in _AttributeOIDOnItsDepending)
                    {
                        for (int j = 0; j < oidOnItsDepending.Value.Length; j++)
                        {
                            if (oidOnItsDepending.Value[j].ContainedCategoryOID.IsEquals(objectModifiedCategoryId) == true)
                            {
                                OID[] parentIds = _Session.ObjectDataManager.GetParents(new OID[] { objectModified.ObjectId }, new TPropertyTag[] { oidOnItsDepending.Value[j].Tag }, default(TableRestriction), true, true);

                                if (parentIds != null && parentIds.Length != 0)
                                {
                                    // The loop reads categoryDescriptions[k] for parentIds[k], so
                                    // the descriptions are taken in the same order as the parents.
                                    CategoryDescriptionForObjects[] categoryDescriptions = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptionForObjects(parentIds, (CategoryDescription.Fields)1503, AttributeDescription.Fields.None, false);

                                    for (int k = 0; k < parentIds.Length; k++)
                                    {
                                        // The parent's category OID comes from its description,
                                        // because only the modified object's category was known
                                        // here.
                                        _RecalculationValueForChildrenDocuments(parentIds[k], oidOnItsDepending.Value[j].Tag, categoryDescriptions[k].CategoryDescription.CategoryOID);
                                    }
                                }
                            }
                        }
                    }
                }
                catch//protect all forms, because this events are vocational during work with objects. if we haven`t it - it forms cannot be filled normally because we can`t know is transaction completed or not.
                {
                }
            }
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
