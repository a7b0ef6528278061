/*
 * Removes one attribute from the attributes container of one schema category. Nothing happens when
 * the category does not exist or the attribute is not among its children.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using System;
using DS;
using System.Collections.Generic;
using System.Linq;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Versioning
{
    class FixInvalidSchema
    {
        private IObjectDataManager _Obj;
        DS.OID _CATEGORY_EDI_SETTINGS = OID.FromString("000000045E569326D5084907852B28B385D527BC");
        DS.OID _ATTRIB_TO_REMOVE = OID.FromString("00000004AB91AB4360664402A5655B6CE76D7617");

        public FixInvalidSchema(IObjectDataManager obj)
        {
            // A null object data manager fails at construction instead of when Process runs.
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        public void Process()
        {
            // Because the existence check and the membership check come before removal, calling
            // Process again after the attribute is gone does nothing. Children are compared with
            // OID.EqualityComparer, not by reference.
            if (_Obj.GetExistance(_CATEGORY_EDI_SETTINGS))
            {
                var children = _Obj.GetChildren(_CATEGORY_EDI_SETTINGS, Categories.Schema.PropertyTags.AttributesContainer);
                if (children != null && children.Length > 0 && children.Contains(_ATTRIB_TO_REMOVE, OID.EqualityComparer.Instance))
                {
                    _Obj.RemoveChild(_CATEGORY_EDI_SETTINGS, Categories.Schema.PropertyTags.AttributesContainer, _ATTRIB_TO_REMOVE);
                }
            }
        }
    }
}
