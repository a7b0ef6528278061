using System;
using System.Diagnostics;


namespace Dravodor.JalmeZo.ApplicationServer.VersionControl
{
	using Converters;
	using String = System.String;
	using static Converters.Properties;
	using VersionControl.Schema;
	using LocalizationSettings = Localization.Schema.LocalizationSettings;

    /// <summary>
    /// <example>
    /// public class MyVersionUpdaterCallback : IVersionUpdaterCallback
    /// {
    ///     public DS.OID ObjectOIDWithVersion { get { return _CurrentOID; } }
    /// 
    ///     public IVersionUpdater _CurrentVersionUpdater;
    /// 
    ///     public void Update(IVersionUpdater updater)
    ///     {
    /// 		switch ((Version)updater.CurrentVersion)
    /// 		{
    /// 			case Version.Set1:
    /// 				_CurrentVersionUpdater = updater;
    ///                 SetValue1();
    /// 				break;
    /// 			case Version.Set2:
    ///                 if (IsNew2)
    ///                   updater.CurrentVersion = (int)Version.Set3;
    ///                 else
    ///                   SetValue2();
    /// 				break;
    /// 			case Version.Set3:
    /// 				SetValue3();
    /// 				break;
    ///         }
    ///     }
    /// 
    ///     public void SetValue1(DS.OID oid)
    ///     {
    ///     }
    /// 
    ///     public void SetValue2(TSeq[] seqs)
    ///     {
    ///     }
    /// 
    ///     public void SetValue3()
    ///     {
    /// 		new Thread(Async).Start();
    /// 		throw new DefferedExecutionExeception();
    ///     }
    /// 
    /// 	public void Async()
    /// 	{
    /// 		try
    /// 		{
    /// 		}
    /// 		finally
    /// 		{
    /// 			_CurrentVersionUpdater.Session.Close();
    /// 			_CurrentVersionUpdater.StartUpdate();
    /// 		}
    /// 	}
    /// }
    /// </example>
    /// </summary>
	public class VersionUpdater: IVersionUpdaterContext
	{
        #region Properties

        /// <summary>
        /// Setting this from inside a callback skips steps: the loop in StartUpdate keeps whatever
        /// value the callback set and only adds one when the value was left unchanged.
        /// </summary>
        public int CurrentVersion { get { return _CurrentVersion; } set { _CurrentVersion = value; } }
        public int FinalVersion { get { return _Callback.FinalVersion; } }
        public ISession Session { get { return _Session; } }

        #endregion

        #region Fields

		private ISession _Session;
        private IVersionUpdaterCallback _Callback;
        private Int32 _CurrentVersion;

        #endregion


        #region Constructors

        /// <summary>
        /// Both arguments are required. The session supplies ObjectDataManager for every read and
        /// write, and the callback supplies the tags, the target version and the steps.
        /// </summary>
        public VersionUpdater(ISession session, IVersionUpdaterCallback callback)
        {
			if (session == null) throw new ArgumentNullException("session");
			if (callback == null) throw new ArgumentNullException("callback");

			_Session = session;
			_Callback = callback;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Order of work: reset the version if the solution culture changed, migrate an old-tag
        /// version to the new tag, read the start version, run the steps, then store the result. A
        /// DefferedExecutionExeception from a step ends the run quietly without storing anything,
        /// so a later StartUpdate call starts again from the stored version.
        /// </summary>
        public virtual void StartUpdate()
        {
            try
            {
				Int32 sourceCurrentVersion;
				Boolean isUpdateVersionTag = false;

				// если культура решения отличается от последней примененной, то удаляем тег версии, чтобы обновления применились заново
				DS.OID objectOIDWithVersion = _Callback.ObjectOIDWithVersion;
				DS.TPropertyTag versionTag = _Callback.VersionTag;
				var objectDataManager = _Session.ObjectDataManager;
				DS.ObjectProperty[] solAndLastAppliedSolPTags
                    = _Session.ObjectDataManager.GetProperties(LocalizationSettings.Category.ObjectOID, 
                    LocalizationSettings.Attributes.SolutionCultureTag, LocalizationSettings.Attributes.LastAppliedSolutionCultureTag);
               
                // Acts only when both culture tags come back with the types requested, in the
                // order requested. A missing or error-typed property leaves the version untouched.
                if(solAndLastAppliedSolPTags != null && PropertyTag.Equals(solAndLastAppliedSolPTags[0].PropertyTag, LocalizationSettings.Attributes.SolutionCultureTag)
                    && PropertyTag.Equals(solAndLastAppliedSolPTags[1].PropertyTag, LocalizationSettings.Attributes.LastAppliedSolutionCultureTag))
                {
                    String solutionCultureInfo = solAndLastAppliedSolPTags[0].Value.GetstrVal();
                    String appliedSolutionCultureInfo = solAndLastAppliedSolPTags[1].Value.GetstrVal();
                    // The comparison ignores case. If the cultures differ, the version tag is
                    // deleted, the start version reads as 0, and every step runs again.
                    if (String.Compare(solutionCultureInfo, appliedSolutionCultureInfo, true) != 0)
                    {
                        if (PropertyTag.Equals(_Session.ObjectDataManager.GetProperties(objectOIDWithVersion, versionTag)[0].PropertyTag, versionTag))
                        {
                            var deletedTags = new DS.TPropertyTag[][] { new DS.TPropertyTag[] { versionTag } };
                            _Session.ObjectDataManager.DeleteProperties(new DS.OID[] { objectOIDWithVersion }, deletedTags);
                        }
                    }
                }

				DS.ObjectProperty[] currentVersionProperties = objectDataManager.GetProperties(objectOIDWithVersion, versionTag);
				// A null result becomes a default property, whose discriminator never matches the
				// tag type, so the code falls through to the old-tag check.
				DS.ObjectProperty currentVersionPropertyValue = currentVersionProperties != null ? currentVersionProperties[0] : new DS.ObjectProperty();

				// если CurrentVersionTag не тот тип, который юужно, то ищем там тег с версией и меняем его на новый
				if (currentVersionPropertyValue.Value.Discriminator != versionTag.Type)
				{
					// An empty old tag means there is nothing to migrate.
					DS.TPropertyTag versionOldTag = _Callback.VersionOldTag;
					if (!PropertyTag.IsEmpty(versionOldTag))
					{
						currentVersionPropertyValue = objectDataManager.GetProperties(objectOIDWithVersion, versionOldTag)[0];
						if (currentVersionPropertyValue.Value.Discriminator == versionOldTag.Type)
						{
							Trace.WriteLine(String.Format(Resource.VersionTagWillBeChanged, OID.ToString(objectOIDWithVersion), 
								PropertyTag.ToString(versionOldTag), PropertyTag.ToString(versionTag)));

							objectDataManager.DeleteProperties(new DS.OID[] { objectOIDWithVersion }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { versionOldTag } });
							// The old tag has just been deleted, so the version must be written
							// under the new tag even if no step advances it.
							isUpdateVersionTag = true; // если нужно поменять версию, то отмечаем это
						}
					}
				}

				// извлекаем текущую версию
				switch(currentVersionPropertyValue.Value.Discriminator)
				{
					// Only PT_I4 and PT_I2 values are read as a version. Any other type, including
					// an error, starts from 0.
					case DS.ptLong.ConstVal:
						sourceCurrentVersion = currentVersionPropertyValue.Value.GetlVal();
						break;
					case DS.ptI2.ConstVal:
						sourceCurrentVersion = currentVersionPropertyValue.Value.GetiVal();
						break;
					default:
						sourceCurrentVersion = 0;
						break;
				}

				// обновляем версии
                CurrentVersion = Math.Min(Math.Max(sourceCurrentVersion, 0), FinalVersion);
				// The start value is clamped to the range 0 to FinalVersion. For example, a stored
				// 7 with a final version of 5 gives 5 and runs no steps, and -2 gives 0.
				while(CurrentVersion < FinalVersion)
				{
					Int32 prevCurrentVersion = CurrentVersion;
                    _Callback.Update(this);
					// If the callback changed CurrentVersion, its value stands. For example, at 2
					// a callback that sets 3 leaves 3, while a callback that does nothing moves
					// the version to 3 through this increment.
					if (prevCurrentVersion == CurrentVersion) CurrentVersion++; // это значит, что CurrentVersion не было перезадано,
																				// что влечет за собой изменение ситуации,
																				// когда на входе CurrentVersion == FinalVersion.
				}

				// ставим актуальную версию
				if (CurrentVersion > sourceCurrentVersion || isUpdateVersionTag)
				{
					// Writes only when the version advanced or the tag was migrated. The value is
					// always written under the new tag type.
					objectDataManager.SetProperties(objectOIDWithVersion, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(CurrentVersion, versionTag) });
				}
			}
            catch (DefferedExecutionExeception)
            {
                // глотание исключения
            }
        }

        #endregion
	}
}
