/*
 * Holds numerator locks for one session and hands out consecutive numbers from memory while a
 * numerator is locked. Lock records the numerator in _LockedNumerators. GetNextNumber then reads
 * the stored number once and advances a cached counter. Unlock writes that counter back before
 * releasing the lock, but only when the acting user's department is the numerator's parent.
 * IncrementalUnlock instead adds a given amount to the stored value. Dispose unlocks everything
 * still held unless the instance was created with unlockOnDispose false.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
	/// <summary>
	/// Класс упрощающий работу с нумераторами
	/// </summary>
	internal class NumeratorsLocker : IDisposable
	{
		#region private attributes

        /// <summary>
        /// Кэш заблокированных нумераторов (для ускорения доступа)
        /// </summary>
        Dictionary<OID, object>		_LockedNumerators		= new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Кэш дипазонов первого значения и последнего незаблокированного нумератоа OID
        /// </summary>
        Dictionary<OID, Range<int, int>>	_NumeratorsToDeltas	= new Dictionary<OID, Range<int, int>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Текущие пользователи
        /// </summary>
        OID				_CurrentUser			= Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

        /// <summary>
        /// Сессия
        /// </summary>
        SessionHolder	_Session;        
        
        /// <summary>
        /// Used only by Unlock, to find the acting user's department.
        /// </summary>
        IDepartmentCache _DepartmentCache;
        #endregion

		#region properties

		/// <summary>
		/// Текущие пользователи
		/// </summary>
        public OID CurrentUser
		{
			get
			{
                // Resolved on first use from the role manager's acting user and then kept for the
                // instance's lifetime.
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(_CurrentUser, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID))
				{
					_CurrentUser = Session.Session.AccessControlManager.RoleManager.ActAsUserOID;
				}
				return _CurrentUser;
			}
		}

		/// <summary>
		/// Сессия
		/// </summary>
		public SessionHolder Session
		{
			get
			{
				return _Session;
			}
		}

		/// <summary>
		/// Надо ли разлочить все заблокированные нумераторы при Dispose
		/// </summary>
		bool _UnlockOnDispose { get; set; }

		#endregion

        #region constructors
        
        /// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="session">Сессия</param>
        /// <param name="unlockOnDispose">Надо ли разлочить все заблокированные нумераторы при Dispose</param>
        public NumeratorsLocker(SessionHolder session, IDepartmentCache departmentCache, bool unlockOnDispose)        
        {
            _Session = session;
            _DepartmentCache = departmentCache;
            _UnlockOnDispose = unlockOnDispose;        
        }
        
        /// <summary>
        /// Unlocks all held numerators on Dispose by default.
        /// </summary>
        public NumeratorsLocker(SessionHolder session, IDepartmentCache departmentCache)
            : this(session, departmentCache, true)
        { }

        #endregion

        #region public methods

		/// <summary>
		/// Lock an numerator.
		/// </summary>
		/// <param name="numeratorOID"></param>
		public void Lock(OID numeratorOID)
		{
			using (ExecutionTimeTraceEx etr = new ExecutionTimeTraceEx("Registration.NumeratorsLocker.Lock"))
			{
				// Locking twice is a no-op; the dictionary serves as a set with null values.
				if (_LockedNumerators.ContainsKey(numeratorOID))
				{
					return;
				}

				bool res = false;

				// Up to 20 tries, each passing a one-minute TimeSpan to TryLockObject2, with a
				// one-second sleep after each failure, including the last. If all 20 fail, the
				// method throws.
				for (int attempt = 0; attempt < 20; attempt++)
				{
					etr.CheckPoint(string.Format("Trying to lock numerator...{0}/20", attempt));

					OID uselockOID;
					res = Session.ObjectDataManager.TryLockObject2(numeratorOID, out uselockOID, TimeSpan.FromMinutes(1.0));
					if (res)
					{
						_LockedNumerators[numeratorOID] = null;
						break;
					}
					System.Threading.Thread.Sleep(1000);
				}
				if (!res)
				{
					throw new Exception(Resources.NumeratorLockedForever);
				}
			}
		}

		/// <summary>
		/// Return the next number to be used.
		/// </summary>
		/// <param name="numeratorOID"></param>
		/// <returns></returns>
		public Int32 GetNextNumber(OID numeratorOID)
		{
			using (ExecutionTimeTraceEx etr = new ExecutionTimeTraceEx("Registration.NumeratorsLocker.GetNextNumber"))
			{
				Range<int, int> range;
				// Cached only for locked numerators: Range.First is the stored value when first
				// read, and Range.Last is the next number to hand out.
				if (!_NumeratorsToDeltas.TryGetValue(numeratorOID, out range))
				{
                    ObjectProperty[] properties = Session.ObjectDataManager.GetProperties(numeratorOID, new TPropertyTag[] { Numerator.Attributes.Number.Tag });
					if (properties == null)
						throw new ObjectNotExist();
					if (properties[0].PropertyTag.Type == DS.ptError.ConstVal)
					{
						throw new Exception(String.Format(Resources.NOT_EXIST_PROP_NUMBER, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(numeratorOID)));
					}

					int first = properties[0].Value.GetlVal();
					// An unlocked numerator is not cached, so every call returns the stored value
					// again without advancing it.
					if (!_LockedNumerators.ContainsKey(numeratorOID))
					{
						// we do not need cache
						return first;
					}

					_NumeratorsToDeltas[numeratorOID] = range = new Range<int, int>(first, first);
				}
				// Example: a locked numerator with stored value 100. The first call caches
				// 100..100, returns 100 and leaves Last at 101. The next call returns 101, and
				// Unlock would then store 102.
				int res = range.Last;
				range.Last = range.Last + 1;

				return res;
			}
		}

		/// <summary>
		/// Unlock (release) a numerator.
		/// </summary>
		/// <param name="numeratorOID"></param>
		public void Unlock(OID numeratorOID)
		{
			using (ExecutionTimeTraceEx etr = new ExecutionTimeTraceEx("Registration.NumeratorsLocker.Unlock"))
			{
			    // Joins an existing transaction or starts one. trans is non-null only when one was
			    // started here, and only then is it committed.
			    using (var trans = Session.TransactionManager.BeginTransactionIfNotExist())
			    {
			        Range<int, int> r;
			        if (_NumeratorsToDeltas.TryGetValue(numeratorOID, out r))
			        {
			            // for us it is safe to save current numerator if we had acquired it
			            var numDepartmentOid = Session.ObjectDataManager.AccessControlManager.GetParent(numeratorOID);

			            // The counter is written back only when the user's department equals the
			            // numerator's parent; otherwise the numbers handed out are not saved.
			            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(_DepartmentCache.GetUserDepartment(CurrentUser), numDepartmentOid))
			            {
			                Session.ObjectDataManager.SetProperties(numeratorOID, new DS.ObjectProperty[]
			                {
			                    ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(r.Last, Numerator.Attributes.Number.Tag)
			                });
			            }
			        }

			        // Cache removal and UnlockObject happen whether or not anything was written,
			        // and also for a numerator this instance never locked.
			        _LockedNumerators.Remove(numeratorOID);
			        _NumeratorsToDeltas.Remove(numeratorOID);
			        Session.ObjectDataManager.UnlockObject(numeratorOID);

			        if (trans != null)
			            trans.Commit();
			    }
			}
		}

        /// <summary>
        /// Unlock all locked numerators
        /// </summary>
        public void UnlockAll()
        {
			using (ExecutionTimeTraceEx etr = new ExecutionTimeTraceEx("Registration.NumeratorsLocker.UnlockAll"))
			{
                // Loops over the key array rather than the dictionary itself, because Unlock
                // removes entries as it goes.
                OID[] arr = Sets.GetKeyArray(_LockedNumerators);
                if (arr == null)
					return;

                for (int i = 0; i < arr.Length; i++)
				{
					Unlock(arr[i]);
				}
			}
        }

        /// <summary>
        /// Releases all resources used by this <see cref="NumeratorsLocker"/>.
        /// </summary>
        public void Dispose()
        {
            if (_UnlockOnDispose)
            {
                UnlockAll();
            }
        }

        public void IncrementalUnlock(OID numeratorOID, int incrementValue)
        {
            using (ExecutionTimeTraceEx etr = new ExecutionTimeTraceEx("Registration.NumeratorsLocker.IncrementalUnlock"))
            {
                using (var trans = Session.TransactionManager.BeginTransactionIfNotExist())
                {
                    // With a zero increment nothing is done: the numerator stays locked and
                    // cached.
                    if (incrementValue != 0)
                    {
                        ObjectProperty[] properties = Session.ObjectDataManager.GetProperties(numeratorOID, new TPropertyTag[] { Numerator.Attributes.Number.Tag });
                        if (properties  == null)
                            throw new ObjectNotExist();
                        if (properties[0].PropertyTag.Type == DS.ptError.ConstVal)
                        {
                            throw new Exception(String.Format(Resources.NOT_EXIST_PROP_NUMBER, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(numeratorOID)));
                        }
    
                        // Adds straight to the stored value and does not use the in-memory counter.
                        properties[0].Value.SetlVal(properties[0].Value.GetlVal() + incrementValue);

                        // Example: a stored value of 100 with increment 3 saves 103. Any cached
                        // counter is then discarded without being written.
                        Session.ObjectDataManager.SetProperties(numeratorOID, properties);
                        _LockedNumerators.Remove(numeratorOID);
                        _NumeratorsToDeltas.Remove(numeratorOID);
                        Session.ObjectDataManager.UnlockObject(numeratorOID);

                        if (trans != null)
                            trans.Commit();
                    }
                }
            }
        }
        #endregion
	}
}
