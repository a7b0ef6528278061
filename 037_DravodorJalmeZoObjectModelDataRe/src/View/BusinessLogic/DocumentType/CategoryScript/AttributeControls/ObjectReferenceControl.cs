using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    /// <summary>
    /// Default value editor of a dictionary field: an object of the dictionary, or the check box
    /// whose meaning the form sets (link to the parent document, current user or current
    /// department).
    /// </summary>
    public class ObjectReferenceControl : BaseDefaultControl
    {
        public readonly ObjectReferenceValueEditorControl ObjectReferenceAttribute;
        public readonly CheckBox CheckBoxLinkOrCurrentUser;

        public ObjectReferenceControl(Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> categoryOnHisAttributes, DS.TPropertyTag parentFieldTag)
            : base(categoryOnHisAttributes, parentFieldTag)
        {
            var panel = new Panel { Height = 52 };
            ObjectReferenceAttribute = new ObjectReferenceValueEditorControl
            {
                Location = new Point(0, 0),
                Width = panel.Width,
                Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right
            };
            CheckBoxLinkOrCurrentUser = new CheckBox { Location = new Point(0, 28), AutoSize = true };
            panel.Controls.AddRange(new Control[] { ObjectReferenceAttribute, CheckBoxLinkOrCurrentUser });
            InsertValueArea(panel);
        }

        /// <summary>
        /// True while the check box means "link to the parent document".
        /// </summary>
        public bool IsLinkToTheParentDocument { get; set; }
    }
}
