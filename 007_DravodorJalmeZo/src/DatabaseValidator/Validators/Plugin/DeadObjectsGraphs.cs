using System.Collections.Generic;
using Resources = Dravodor.JalmeZo.DatabaseValidator.Plugin.Resources;

namespace Dravodor.JalmeZo.DatabaseValidator.Validators.Plugin
{
    /// <summary>
    /// Класс - валидатор. Ищет объекты, не входящие в граф объектов
    /// </summary>
    class DeadObjectsGraphs : Dravodor.JalmeZo.DatabaseValidator.Plugin.IValidator
    {
        /// <summary>
        /// завшенные объекты
        /// </summary>
        string[] _Errors;

        /// <summary>
        /// Результат выполнения валидатора
        /// </summary>
        bool _Result = false;

        /// <summary>
        /// Сессия с сервером
        /// </summary>
        private ObjectModel.Data.IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// Объекты, не входящие в граф объектов
        /// </summary>
        private Dictionary<DS.OID, object> _AllObjectOIDsDictionary;

        #region IValidator Members

        /// <summary>    
        /// Имя валидатора, что будет показываться пользователю
        /// </summary>    
        public string Name
        {
            get { return Resources.DeadObjectsGraphValidatorName; }
        }

        /// <summary>
        /// Описание валидатора
        /// </summary>
        public string Description
        {
            get { return Resources.DeadObjectsGraphValidatorDescription; }
        }

        /// <summary>
        /// Иконка валидатора
        /// </summary>
        public System.Drawing.Image Icon
        {
            get { return Resources.avatar; }
        }

        /// <summary>
        /// Страница визарда, содержащая опции валидатора
        /// Должна возвращать null, если опции отсутствуют
        /// </summary>
        public Dravodor.FUIS.Wizard.Page SettingsPage
        {
            get { return null; }
        }

        /// <summary>
        /// Страница визарда, результат отображаемя в этой странице
        /// </summary>
        public Dravodor.FUIS.Wizard.Page ResultPage
        {
            get { return null; }
        }

        /// <summary>
        /// Массив строк предупреждений, выданных после валидации
        /// </summary>
        public string[] Warnings
        {
            get { return null; }
        }

        /// <summary>
        /// Массив строк ошибок, выданных после валидации
        /// </summary>
        public string[] Errors
        {
            get
            {
                return _Errors;
            }
        }

        /// <summary>
        /// Результат выполнения валидатора
        /// </summary>
        public bool Result
        {
            get { return _Result; }
        }

        /// <summary>
        /// Поле при истинности значения которого выполняется метод Repair
        /// </summary>
        public bool CanRepair
        {
            get
            {
                // Repair is offered only when the last Validate reported at least one object;
                // before any Validate the errors array is null, so this yields false.
                return _Errors != null && _Errors.Length != 0;
            }
        }

        /// <summary>
        /// Метод, для возможной корректировки БД. Выполняется, если предыдущая проверка выдала ошибки
        /// При отсутствии проверяем поле CanRepair
        /// Метод вызывается перед извлечением информации о проверках, поэтому результат его выполнения также может быть записан методом Validate.
        /// </summary>
        public void Repair()
        {
            JalmeZo.ObjectModel.DataRepresentation.IDeleterForm deleterForm = _JalmeZoSession.ViewSite.CreateDeleterForm();
            // Hands the deleter every object left after subtraction, the same set that Validate
            // turned into error lines, so the dialog lists exactly what was reported.
            deleterForm.Initialize(TemplateLibrary.Sets.GetKeyArray(_AllObjectOIDsDictionary), _JalmeZoSession);
            // Any outcome other than Cancel counts as success; a cancelled dialog sets the result
            // to false even though nothing was deleted.
            _Result = deleterForm.ShowDialog() != System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Ключевой метод
        /// </summary>
        /// <param name="session"></param>
        public void Validate(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session)
        {
            _JalmeZoSession = session;
            _Result = true;
            // Requests parent links for the whole hierarchy; the result is read as pairs of a
            // parent OID and its children, and only the first child list of each entry is used.
            var grafs = session.Session.ObjectDataManager.GetParentObjectsWithDeepLevel(new DS.OID[1],
                                                                       new[] {ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID}, true, new DS.TableRestriction(), 0);
            // Both sets use the server OID comparer so that OIDs decoded separately compare by
            // value; with the default comparer every lookup could miss and every object would
            // count as dead.
            Dictionary<DS.OID, object> existingObjects = new Dictionary<DS.OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < grafs.Length; i++)
            {
                // The value is never read, so the dictionary serves only as a set; assigning by
                // index keeps repeated OIDs from throwing.
                existingObjects[grafs[i].ParentOID] = null;
                for (int k = 0; k < grafs[i].Children[0].OIDs.Length; k++)
                    existingObjects[grafs[i].Children[0].OIDs[k]] = null;
            }

            // A null container is passed to fetch every stored object, which gives the full set
            // the reachable objects are subtracted from.
            DS.OID[] allObjects = session.Session.ObjectDataManager.GetObjectsInContainers(null, new DS.TableRestriction(), new DS.SortOrderSet());

            _AllObjectOIDsDictionary = TemplateLibrary.Sets.CreateDictionary(allObjects, ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Removes every reachable OID in place, so afterwards the field holds only objects
            // with no place in the hierarchy. Example: 10 stored and 8 reachable leave 2 errors.
            TemplateLibrary.Sets.SubtractInto(_AllObjectOIDsDictionary, existingObjects);

            List<string> badObjects = new List<string>();
            foreach (var possiblyBadObjectOID in _AllObjectOIDsDictionary)
                badObjects.Add(string.Format(Resources.GRAFBADOBJECT, ApplicationServer.Converters.OID.ToString(possiblyBadObjectOID.Key)));

            _Errors = badObjects.ToArray();
            // Passes only when nothing is left after subtraction; the result set to true at the
            // start only matters if a call above throws partway.
            _Result = _AllObjectOIDsDictionary.Count == 0;
        }

        #endregion
    }
}
