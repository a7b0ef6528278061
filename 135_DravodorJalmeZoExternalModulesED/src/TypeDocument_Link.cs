using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Обращение гражданина (или ошибочно связанный документ) - "Информация об обращении" - таблица 13.
    /// </summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public class TypeDocument_Link : BaseDocument
    {
    }
}
