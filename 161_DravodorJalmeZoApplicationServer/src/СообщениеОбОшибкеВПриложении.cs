/*
 * Shows an exception to the user in a warning box with only its Message, not its type or stack
 * trace, captioned with the product name.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
    static class СообщениеОбОшибкеВПриложении
    {
        public static void Показать(Exception исключение)
        {
            MessageBox
                .Show
                    (
                    исключение.Message,
                    String.Format(Resource.MessageBoxCaption, ProductName.Name),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation
                    );
        }

    }
}
