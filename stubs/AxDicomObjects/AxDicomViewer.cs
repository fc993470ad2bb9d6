// Sustituye al control ActiveX del visor de DicomObjects (AxDicomObjects.AxDicomViewer), que Mono no
// puede alojar: un Control común con las imágenes del visor, el estado que fija el diseñador y un
// evento por cada evento del visor, que AxDicomViewerEventMulticaster lanza con sus métodos RaiseOn...
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxDicomObjects
{
    /// <summary>
    /// As a plain Control with no painting of its own, this stub never draws the images in Images
    /// on screen, whereas the DicomObjects viewer displays them.
    /// </summary>
    public class AxDicomViewer : Control, ISupportInitialize
    {
        public DicomObjects.DicomImages Images { get; } = new DicomObjects.DicomImages();

        // La primera imagen de Images, o null si está vacía.
        public DicomObjects.DicomImage CurrentImage => Images.Count > 0 ? Images[0] : null;

        // Se guarda tal como se fija; el diseñador puede fijar null.
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// BeginInit and EndInit do nothing here. In the real wrapper they come from AxHost, whose
        /// EndInit completes setup of the hosted ActiveX control.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // Un evento por evento del visor; los que chocan con los de Control llevan "Event" al final.
        public event IDicomViewerEvents_InfoMessageEventHandler InfoMessage;
        public event EventHandler OnDataChanged;
        public event EventHandler OnDisplayChanged;
        public event IDicomViewerEvents_ImageReceivedEventHandler ImageReceived;
        public event IDicomViewerEvents_KeyDownEventHandler KeyDownEvent;
        public event IDicomViewerEvents_KeyPressEventHandler KeyPressEvent;
        public event IDicomViewerEvents_KeyUpEventHandler KeyUpEvent;
        public event EventHandler ClickEvent;
        public event EventHandler DblClick;
        public event IDicomViewerEvents_MouseDownEventHandler MouseDownEvent;
        public event IDicomViewerEvents_MouseMoveEventHandler MouseMoveEvent;
        public event IDicomViewerEvents_MouseUpEventHandler MouseUpEvent;
        public event IDicomViewerEvents_QueryRequestEventHandler QueryRequest;
        public event IDicomViewerEvents_EventReportEventHandler EventReport;
        public event IDicomViewerEvents_AssociationRequestEventHandler AssociationRequest;
        public event IDicomViewerEvents_ActionCompleteEventHandler ActionComplete;
        public event IDicomViewerEvents_ImageReceivedAsyncEventHandler ImageReceivedAsync;
        public event IDicomViewerEvents_NormalisedReceivedEventHandler NormalisedReceived;
        public event EventHandler DrawStart;
        public event EventHandler DrawEnd;
        public event IDicomViewerEvents_VerifyReceivedEventHandler VerifyReceived;
        public event IDicomViewerEvents_OnFrameChangingEventHandler OnFrameChanging;
        public event IDicomViewerEvents_AssociationRequest2EventHandler AssociationRequest2;
        public event IDicomViewerEvents_AssociationClosedEventHandler AssociationClosed;
        public event IDicomViewerEvents_ActionUpdateEventHandler ActionUpdate;
        public event IDicomViewerEvents_DrawEnd2EventHandler DrawEnd2;
        public event IDicomViewerEvents_MouseWheelEventHandler MouseWheelEvent;

        // Los llama AxDicomViewerEventMulticaster: cada uno lanza su evento con la carga del multicaster.
        internal void RaiseOnInfoMessage(object sender, IDicomViewerEvents_InfoMessageEvent e) => InfoMessage?.Invoke(sender, e);
        internal void RaiseOnOnDataChanged(object sender, EventArgs e) => OnDataChanged?.Invoke(sender, e);
        internal void RaiseOnOnDisplayChanged(object sender, EventArgs e) => OnDisplayChanged?.Invoke(sender, e);
        internal void RaiseOnImageReceived(object sender, IDicomViewerEvents_ImageReceivedEvent e) => ImageReceived?.Invoke(sender, e);
        internal void RaiseOnKeyDownEvent(object sender, IDicomViewerEvents_KeyDownEvent e) => KeyDownEvent?.Invoke(sender, e);
        internal void RaiseOnKeyPressEvent(object sender, IDicomViewerEvents_KeyPressEvent e) => KeyPressEvent?.Invoke(sender, e);
        internal void RaiseOnKeyUpEvent(object sender, IDicomViewerEvents_KeyUpEvent e) => KeyUpEvent?.Invoke(sender, e);
        internal void RaiseOnClickEvent(object sender, EventArgs e) => ClickEvent?.Invoke(sender, e);
        internal void RaiseOnDblClick(object sender, EventArgs e) => DblClick?.Invoke(sender, e);
        internal void RaiseOnMouseDownEvent(object sender, IDicomViewerEvents_MouseDownEvent e) => MouseDownEvent?.Invoke(sender, e);
        internal void RaiseOnMouseMoveEvent(object sender, IDicomViewerEvents_MouseMoveEvent e) => MouseMoveEvent?.Invoke(sender, e);
        internal void RaiseOnMouseUpEvent(object sender, IDicomViewerEvents_MouseUpEvent e) => MouseUpEvent?.Invoke(sender, e);
        internal void RaiseOnQueryRequest(object sender, IDicomViewerEvents_QueryRequestEvent e) => QueryRequest?.Invoke(sender, e);
        internal void RaiseOnEventReport(object sender, IDicomViewerEvents_EventReportEvent e) => EventReport?.Invoke(sender, e);
        internal void RaiseOnAssociationRequest(object sender, IDicomViewerEvents_AssociationRequestEvent e) => AssociationRequest?.Invoke(sender, e);
        internal void RaiseOnActionComplete(object sender, IDicomViewerEvents_ActionCompleteEvent e) => ActionComplete?.Invoke(sender, e);
        internal void RaiseOnImageReceivedAsync(object sender, IDicomViewerEvents_ImageReceivedAsyncEvent e) => ImageReceivedAsync?.Invoke(sender, e);
        internal void RaiseOnNormalisedReceived(object sender, IDicomViewerEvents_NormalisedReceivedEvent e) => NormalisedReceived?.Invoke(sender, e);
        internal void RaiseOnDrawStart(object sender, EventArgs e) => DrawStart?.Invoke(sender, e);
        internal void RaiseOnDrawEnd(object sender, EventArgs e) => DrawEnd?.Invoke(sender, e);
        internal void RaiseOnVerifyReceived(object sender, IDicomViewerEvents_VerifyReceivedEvent e) => VerifyReceived?.Invoke(sender, e);
        internal void RaiseOnOnFrameChanging(object sender, IDicomViewerEvents_OnFrameChangingEvent e) => OnFrameChanging?.Invoke(sender, e);
        internal void RaiseOnAssociationRequest2(object sender, IDicomViewerEvents_AssociationRequest2Event e) => AssociationRequest2?.Invoke(sender, e);
        internal void RaiseOnAssociationClosed(object sender, IDicomViewerEvents_AssociationClosedEvent e) => AssociationClosed?.Invoke(sender, e);
        internal void RaiseOnActionUpdate(object sender, IDicomViewerEvents_ActionUpdateEvent e) => ActionUpdate?.Invoke(sender, e);
        internal void RaiseOnDrawEnd2(object sender, IDicomViewerEvents_DrawEnd2Event e) => DrawEnd2?.Invoke(sender, e);
        internal void RaiseOnMouseWheelEvent(object sender, IDicomViewerEvents_MouseWheelEvent e) => MouseWheelEvent?.Invoke(sender, e);
    }
}
