namespace Dravodor.JalmeZo.EDMS.Plugins.Approval {
    using System.ComponentModel;
    using Dravodor.JalmeZo.DigitalSignature.Plugin;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// Проверка валидности подписи в точке маршрута
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    internal class RoutePointSignatureCheck : Disposable
    {
        private IDigitalSignatureInplaceForm _SignatureInplaceFormMainDocument;
        private IDigitalSignatureInplaceForm _SignatureInplaceFormRoutePoint;
        
        private IViewSite _ViewSite;
        private IInplaceFormCollectionContainer _InplaceFormCollectionContainer;

        /// <summary>
        /// Конструктор
        /// </summary>
        public RoutePointSignatureCheck(IViewSite viewSite, IInplaceFormCollectionContainer inplaceFormCollectionContainer)
        {
            _ViewSite = viewSite;
            _InplaceFormCollectionContainer = inplaceFormCollectionContainer;
            _SignatureInplaceFormMainDocument = _GetDigitalSignature_MainDocument();
            _SignatureInplaceFormRoutePoint = _GetDigitalSignature_RoutePoint();
            _AdviseSignatureEvents();
        }

        #region Свойства и методы

        /// <summary>
        /// Выполнена проверка подписей
        /// </summary>
        public event SignaturesVerified OnSignaturesVerified;

        /// <summary>
        /// Выполнена проверка подписей
        /// </summary>
        private void _FireSignaturesVerified(SignaturesVerifyEventArgs e)
        {
            if (OnSignaturesVerified != null)
                OnSignaturesVerified(this, e);
        }

        /// <summary>
        /// Подписи обработанного документа верны
        /// </summary>
        public bool SignaturesValid
        {
            get
            {
                return _AllSignaturesValid;
            }
        }

        #endregion
        
        private IDigitalSignatureInplaceForm _GetDigitalSignatureForm(IViewSite viewSite, out BasePropertiesControl basePropControl)
        {
            IDigitalSignatureInplaceForm result = null;
            basePropControl = null;

            if (viewSite != null && viewSite.ContextForm != null)
            {
                basePropControl = viewSite.ContextForm as BasePropertiesControl;
                if (basePropControl != null)
                {
                    IInplaceFormCollectionContainer inplaceFormCollectionContainer = basePropControl.InplaceFormCollectionContainer;
                    if (inplaceFormCollectionContainer != null)
                    {
                        IInplaceFormView inplaceFormView = inplaceFormCollectionContainer.GetFormView("Dravodor.JalmeZo.DigitalSignature.Plugin.DigitalSignatureInplaceForm");
                        if (inplaceFormView != null)
                        {
                            result = (IDigitalSignatureInplaceForm)inplaceFormView.InplaceForm;
                        }
                    }
                }
            }

            return result;
        }

        private IDigitalSignatureInplaceForm _GetDigitalSignature_MainDocument()
        {
            IDigitalSignatureInplaceForm result = null;

            BasePropertiesControl basePropControl_Parent_1;
            result = _GetDigitalSignatureForm(_ViewSite, out basePropControl_Parent_1);
            if (result == null && basePropControl_Parent_1 != null)
            {
                BasePropertiesControl basePropControl_Parent_2;
                result = _GetDigitalSignatureForm(basePropControl_Parent_1.ViewSite, out basePropControl_Parent_2);
                if (result == null && basePropControl_Parent_2 != null)
                {
                    BasePropertiesControl basePropControl_Parent_3;
                    result = _GetDigitalSignatureForm(basePropControl_Parent_2.ViewSite, out basePropControl_Parent_3);
                    if (result == null && basePropControl_Parent_3 != null)
                    {
                        BasePropertiesControl basePropControl_Parent_4;
                        result = _GetDigitalSignatureForm(basePropControl_Parent_3.ViewSite, out basePropControl_Parent_4);
                    }
                }
            }

            return result;
        }

        private IDigitalSignatureInplaceForm _GetDigitalSignature_RoutePoint()
        {
            IDigitalSignatureInplaceForm result = null;

            IInplaceFormCollectionContainer inplaceFormCollectionContainer = _InplaceFormCollectionContainer;
            if (inplaceFormCollectionContainer != null)
            {
                IInplaceFormView inplaceFormView = inplaceFormCollectionContainer.GetFormView("Dravodor.JalmeZo.DigitalSignature.Plugin.DigitalSignatureInplaceForm");
                if (inplaceFormView != null)
                {
                    result = (IDigitalSignatureInplaceForm)inplaceFormView.InplaceForm;
                }
            }

            return result;
        }

        private void _AdviseSignatureEvents()
        {
            if (_SignatureInplaceFormMainDocument != null)
            {
                _SignatureInplaceFormMainDocument.OnSignaturesVerified += _signatureInplaceFormMainDocument_OnSignaturesVerified;
            }

            if (_SignatureInplaceFormRoutePoint != null)
            {
                _SignatureInplaceFormRoutePoint.OnSignaturesVerified += _signatureInplaceFormRoutePoint_OnSignaturesVerified;
            }
        }

        private void _UnAdviseSignatureEvents()
        {
            if (_SignatureInplaceFormMainDocument != null)
            {
                _SignatureInplaceFormMainDocument.OnSignaturesVerified -= _signatureInplaceFormMainDocument_OnSignaturesVerified;
            }

            if (_SignatureInplaceFormRoutePoint != null)
            {
                _SignatureInplaceFormRoutePoint.OnSignaturesVerified -= _signatureInplaceFormRoutePoint_OnSignaturesVerified;
            }
        }

        /// <summary>
        /// Выполняет определяемые приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.
        /// </summary>
        /// <param name="disposing">Признак деструкции управляемых ресурсов</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _UnAdviseSignatureEvents();
            }
        }

        private void _signatureInplaceFormRoutePoint_OnSignaturesVerified(object sender, SignaturesVerifyEventArgs e)
        {
            _FireSignaturesVerified(e);
        }

        private void _signatureInplaceFormMainDocument_OnSignaturesVerified(object sender, SignaturesVerifyEventArgs e)
        {
            _FireSignaturesVerified(e);
        }

        /// <summary>
        /// Подписи обработанного документа верны
        /// </summary>
        private bool _AllSignaturesValid
        {
            get
            {
                bool result = true;

                if (_SignatureInplaceFormMainDocument != null)
                {
                    bool signatureValid = _SignatureInplaceFormMainDocument.SignaturesValid;
                    result = result & signatureValid;
                }

                if (_SignatureInplaceFormRoutePoint != null)
                {
                    bool signatureValid = _SignatureInplaceFormRoutePoint.SignaturesValid;
                    result = result & signatureValid;
                }

                return result;
            }
        }

        /// <summary>
        /// Состояние подписи в точке маршрута
        /// </summary>
        public Dravodor.JalmeZo.DigitalSignature.SignatureState SignaturesState
        {
            get
            {
                Dravodor.JalmeZo.DigitalSignature.SignatureState result = Dravodor.JalmeZo.DigitalSignature.SignatureState.Valid;

                if (_SignatureInplaceFormMainDocument != null && _SignatureInplaceFormMainDocument.CheckState == Dravodor.JalmeZo.DigitalSignature.SignatureState.Invalid)
                {
                    result = Dravodor.JalmeZo.DigitalSignature.SignatureState.Invalid;
                }
                else if (_SignatureInplaceFormRoutePoint != null && _SignatureInplaceFormRoutePoint.CheckState == Dravodor.JalmeZo.DigitalSignature.SignatureState.Invalid)
                {
                    result = Dravodor.JalmeZo.DigitalSignature.SignatureState.Invalid;
                }

                return result;
            }
        }
    }
}
