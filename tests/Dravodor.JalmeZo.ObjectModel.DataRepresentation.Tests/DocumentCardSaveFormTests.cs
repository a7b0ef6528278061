using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class DocumentCardSaveFormTests
    {
        [Fact]
        public void AnsweringNoToTheSaveQuestionDiscardsTheChanges()
        {
            using (var form = new DocumentCardInplaceForm())
            using (var timer = new Timer { Interval = 200 })
            {
                typeof(BasePropertiesControl).GetField("_ObjectHolder", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(form, Stub.Create<IObjectHolder>());
                form.ModifiedProperties["Display name"] = "Edited";
                // The user answers No to the save question.
                timer.Tick += delegate
                {
                    foreach (Form question in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        question.DialogResult = DialogResult.No;
                };
                timer.Start();

                Assert.True(form.SaveForm());
                Assert.False(form.Dirty);
            }
        }

        /// <summary>An object with no attributes: its category lists none.</summary>
        private class Stub : RealProxy
        {
            private Stub(System.Type type) : base(type) { }

            public static T Create<T>() { return (T)new Stub(typeof(T)).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                switch (call.MethodName)
                {
                    case "get_Category": result = Create<ICategoryDescriptionHolder>(); break;
                    case "get_Attributes": result = new IAttributeDescriptionHolder[0]; break;
                    case "get_DisplayName": result = "Card"; break;
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
