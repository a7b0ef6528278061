/*
 * Declares a resolver that holds an IJalmeZoSession and is attached to a TextBox together with a
 * default text group OID.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts
{
    public interface ITypicalTextResolver
    {
        IJalmeZoSession Session { get; set; }
        void AppendTextBox(TextBox textBox, OID defaultTextGroupOID);        
    }
}
