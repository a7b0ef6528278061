/*
 * Contract for a control showing an object container's signatures. It exposes the underlying
 * control, container view and selection, takes a replaceable state calculator, loads a container
 * and shuts down.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
    public interface IDigitalSignatureVerificationControl
    {
        System.Windows.Forms.Control Control { get; }
        IObjectContainerView ContainerView { get; }
        ISelectionProvider3 Selection { get; }
        ISignatureStateCalculator SignatureStateCalculator { get; set; }
        void LoadObjectContainer(Data.IObjectContainer objectContainer);
        void Shutdown();
    }
}
