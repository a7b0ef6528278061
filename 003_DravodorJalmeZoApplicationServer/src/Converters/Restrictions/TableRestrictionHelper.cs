/*
 * Combines child IRestrictionHelper objects under one restriction type into a DS.TableRestriction,
 * and can also turn a single raw restriction into one. Children are appended to an array that
 * grows on demand. GetRestriction calls each child's GetRestriction in insertion order, so one
 * TableRestrictionHelper can nest inside another. Only the OR and AND types may hold any number of
 * children; every other type needs exactly one.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

    /// <summary>
    /// Класс описывает ограничения при выборке.
    /// </summary>
    public class TableRestrictionHelper : IRestrictionHelper
    {
        public int RestrictionType;
        /// <summary>
        /// The capacity can exceed the count; slots past _RestrictionCount are ignored.
        /// </summary>
        private IRestrictionHelper[] _Restrictions;
        private int _RestrictionCount;

        /// <param name="restrictionType">Тип ограницения.</param>
		public TableRestrictionHelper(int restrictionType)
        {
            RestrictionType = restrictionType;
            _Restrictions = new IRestrictionHelper[0];
        }

        /// <param name="restrictionType">Тип ограницения.</param>
		public TableRestrictionHelper(int restrictionType, int restrictionsCapacity)
        {
            RestrictionType = restrictionType;
            // Pre-sizes the array only; Count stays 0 until Add is called.
            _Restrictions = new IRestrictionHelper[restrictionsCapacity];
        }

        /// <param name="restrictionType">Тип ограницения.</param>
		public TableRestrictionHelper(int restrictionType, params IRestrictionHelper[] restrictions)
        {
            RestrictionType = restrictionType;
            _Restrictions = new IRestrictionHelper[restrictions.Length];
            // The array is sized exactly, so the params Add copies without resizing.
            this.Add(restrictions);
        }

        public IRestrictionHelper Add(IRestrictionHelper restriction)
        {
            // Grows by a single slot when full; for example, starting from the empty-array
            // constructor, successive Adds resize the array from 0 to 1 to 2.
            if (_RestrictionCount == _Restrictions.Length)
                Array.Resize(ref _Restrictions, _Restrictions.Length + 1);

            return _Restrictions[_RestrictionCount++] = restriction;
        }
        /// <summary>
        /// Resizes to exactly the needed length, then copies at an offset. For example, with 2
        /// stored, length 2 and 3 added, the array becomes length 5 and slots 2 to 4 receive
        /// restrictions[0] to restrictions[2].
        /// </summary>
        public void Add(params IRestrictionHelper[] restrictions)
        {
            if (_RestrictionCount + restrictions.Length > _Restrictions.Length)
                Array.Resize(ref _Restrictions, _RestrictionCount + restrictions.Length);

            for (int i = _RestrictionCount; i < _RestrictionCount + restrictions.Length; i++)
                _Restrictions[i] = restrictions[i-_RestrictionCount];

            _RestrictionCount += restrictions.Length;
        }
        public object GetRestriction()
        {
            int resCount = Math.Min(_RestrictionCount, _Restrictions.Length);

            // Zero children or two children under a type other than OR or AND both throw here.
            if (RestrictionType != DS.resOR.ConstVal &&
                RestrictionType != DS.resAND.ConstVal &&
                resCount != 1)
            {
                throw new InvalidOperationException(Resource.TypeNotSupportSeveralRestrictions);
            }

            DS.TableRestriction tr = new DS.TableRestriction();
            tr.RestrictionType = RestrictionType;
            // An OR or AND with no children yields a null Restriction rather than an empty array.
            if (resCount != 0)
            {
                // Each slot holds the child's own GetRestriction result, so nested
                // TableRestrictionHelper children become nested DS.TableRestriction objects; a
                // null child throws NullReferenceException when it is reached.
                tr.Restriction = new object[resCount];
                for (int i = 0; i < resCount; ++i)
                    ((object[])tr.Restriction)[i] = _Restrictions[i].GetRestriction();
            }
            else
                tr.Restriction = null;
            return tr;
        }
        public DS.TableRestriction GetTableRestriction()
        {
            return (DS.TableRestriction)GetRestriction();
        }
        /// <summary>
        /// Lets a helper be passed wherever a DS.TableRestriction is expected, for example to
        /// SubRestrictionHelper; it throws the same exceptions as GetRestriction.
        /// </summary>
        public static implicit operator DS.TableRestriction(TableRestrictionHelper trh)
        {
            return trh.GetTableRestriction();
        }
        /// <summary>
        /// Resets only the count: the array keeps its length and old references, later Adds
        /// overwrite them, and RestrictionType is unchanged.
        /// </summary>
        public void Clear( bool clearRestrictionType )
        {
            _RestrictionCount = 0;
        }
        public int Count
        {
            get { return _RestrictionCount; }
        }

        /// <summary>
        /// Wraps one restriction as a one-element TableRestriction whose type follows the
        /// restriction's runtime type; a DS.TableRestriction is returned as the same object, not
        /// wrapped.
        /// </summary>
        public static DS.TableRestriction ToTableRestriction(object restriction)
        {
            DS.TableRestriction tr = new DS.TableRestriction();

            if (restriction is DS.CommentRestriction)
            {
                tr.RestrictionType = DS.resComment.ConstVal;
            }
            else if (restriction is DS.ContentRestriction)
            {
                tr.RestrictionType = DS.resContent.ConstVal;
            }
            else if (restriction is DS.PropertyRestriction)
            {
                tr.RestrictionType = DS.resProperty.ConstVal;
            }
            else if (restriction is DS.ComparePropertiesRestriction)
            {
                tr.RestrictionType = DS.resCompareProperties.ConstVal;
            }
            else if (restriction is DS.ExistRestriction)
            {
                tr.RestrictionType = DS.resExist.ConstVal;
            }
            else if (restriction is DS.SubRestriction)
            {
                tr.RestrictionType = DS.resSubRestriction.ConstVal;
            }
            else if (restriction is DS.SizeRestriction)
            {
                tr.RestrictionType = DS.resSize.ConstVal;
            }
            else if (restriction is DS.BitMaskRestriction)
            {
                tr.RestrictionType = DS.resBitMask.ConstVal;
            }
            else if (restriction is UserPropertyRestriction)
            {
                // A user wrapper takes the type of the restriction inside it through recursion,
                // but the wrapper itself, not the inner restriction, is what goes into the array.
                DS.TableRestriction tr_ = ToTableRestriction(((UserPropertyRestriction)restriction).Restriction);
                tr.RestrictionType = tr_.RestrictionType;
            }
            else if (restriction is UserPropertyRestriction2)
            {
                DS.TableRestriction tr_ = ToTableRestriction(((UserPropertyRestriction2)restriction).Restriction);
                tr.RestrictionType = tr_.RestrictionType;
            }
            else if (restriction is DS.TableRestriction)
            {
                return (DS.TableRestriction)restriction;
            }
            else
            {
                // Unknown types fail here; a null argument matches no is test, reaches this
                // branch, and throws NullReferenceException at GetType().
                throw new ApplicationException(string.Format(Resource.UnknownRestriction, restriction.GetType().ToString()));
            }
            tr.Restriction = new object[] { restriction };
            return tr;
        }
    }
}
