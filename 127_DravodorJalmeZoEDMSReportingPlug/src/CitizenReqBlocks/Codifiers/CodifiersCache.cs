/*
 * Maps codifier object IDs to their trimmed code strings and keeps every resolved code in a
 * per-instance dictionary, so each ID is read from the object manager at most once per instance.
 * GetCodes returns codes in the same order as the given IDs. It throws if an object is missing,
 * has no code property, or has a blank code. A failure is never cached, but codes resolved before
 * it in the same call stay cached.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenReqBlocks.Codifiers
{
    /// <summary>
    /// Класс осуществляющий доступ к кодам кодифікаторів, с кешированием.
    /// </summary>
    class CodifiersCache : ICodifiersCache
    {
        #region members

        /// <summary>
        /// Key equality is decided by the OID comparer passed in, not by OID's own Equals. Entries
        /// are never removed.
        /// </summary>
        private Dictionary<OID, string> _CodifierToCode
            = new Dictionary<OID, string>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

        private IObjectDataManager _Obj;

        #endregion
        #region Constructor

        /// <summary>
        /// Новый экземпляр класса кодифікаторів 
        /// </summary>
        /// <param name="obj">Об'єктний менеджер для отримання структурованих атрибутів</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="obj"/> дорівнює null.</exception>
        public CodifiersCache(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }



        #endregion
        #region Methods

        /// <summary>
        /// Возвращает коды кодифікаторов по их объектному идентификатору
        /// </summary>
        /// <param name="codifierIDs">перечень идентификаторов кодифікаторов</param>
        public string[] GetCodes(params OID[] codifierIDs)
        {
            // Result has the same length and order as the input, so an empty argument yields an
            // empty array. A duplicate ID is resolved once: for (a, b, a), a and b are fetched and
            // the third slot is served from the cache stored for a.
            string[] result = new string[codifierIDs.Length];

            for (int i = 0; i < codifierIDs.Length; i++)
            {
                OID codifierID = codifierIDs[i];

                string codData;
                if (!_CodifierToCode.TryGetValue(codifierID, out codData))
                {
                    ObjectProperty[] pCodifier = _Obj.GetProperties(codifierID, new TPropertyTag[]{
                        Schema.PropertyTags.CitizensRequests_Codifier.Codifier});

                    if (pCodifier == null)
                        throw new ApplicationServer.ObjectDataManagment.ObjectNotExists(string.Format("Кодифікатор {0} не існує", codifierID.ToStringRepresentation()));

                    // The returned property carries a different tag when the code attribute is not
                    // set on the object. That case is treated as a data error.
                    if (!pCodifier[0].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Codifier.Codifier))
                        throw new ApplicationException(string.Format("Кодифікатор {0} не містить коду, виправте його", codifierID.ToStringRepresentation()));

                    // Surrounding whitespace is trimmed before the blank check, and the trimmed
                    // value is what gets cached and returned.
                    codData = pCodifier[0].Value.GetstrVal().Trim();

                    if (String.IsNullOrWhiteSpace(codData))
                        throw new ApplicationException(string.Format("Кодифікатор {0} має пустий код, виправте його", codifierID.ToStringRepresentation()));

                    _CodifierToCode[codifierID] = codData;
                }

                result[i] = codData;
            }
            return result;
        }

        #endregion
    }
}
