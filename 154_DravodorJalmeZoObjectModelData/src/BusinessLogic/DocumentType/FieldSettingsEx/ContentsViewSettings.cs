/*
 * Serializes as its own ContentsViewSettings element under the root while keeping the base class's
 * members; the constructor sets the same CLSID and Version 2.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    #region class ContentsViewSettings
    
    public class ContentsViewSettings: PersistXMLObjectState
    {
        public ContentsViewSettings()
        {
            CLSID = "{358472D1-DF7B-430B-8C55-2D7BDFAAA14A}";
            Version = 2;
        }
    }

    #endregion
}
