// Sustituye a las interfaces, delegados y al receptor (sink helper) de los eventos del visor de la
// biblioteca COM DicomObjects, con las firmas que usan AxDicomObjects
// (AxDicomViewerEventMulticaster) y DicomObjects (IDicomViewerEvents_EventProvider).
namespace DicomObjects
{
    // Los eventos del visor tal como los llama el control.
    public interface IDicomViewerEvents
    {
        /// <summary>
        /// Unlike the tlbimp-generated interop, where this is a COM dispinterface marked ComImport
        /// with a Guid and a DispId on each method, this stub declares none of these attributes, so
        /// it is only an ordinary .NET interface.
        /// </summary>
        void InfoMessage(short infoType, string text);
        void OnDataChanged();
        void OnDisplayChanged();
        void ImageReceived(DicomImage receivedImage, int association, ref bool isAdded, ref int status);
        void KeyDown(ref short keyCode, short shift);
        void KeyPress(ref short keyAscii);
        void KeyUp(ref short keyCode, short shift);
        void Click();
        void DblClick();
        void MouseDown(short button, short shift, int x, int y);
        void MouseMove(short button, short shift, int x, int y);
        void MouseUp(short button, short shift, int x, int y);
        void QueryRequest(DicomConnection connection);
        void EventReport(DicomConnection connection, short eventID, DicomDataSet dataset, ref int status);
        void AssociationRequest(string callingAE, string calledAE, string callingIPAddress, int association, ref bool isOK, DicomContexts contexts);
        void ActionComplete(DicomConnection connection, string action, object tag, bool success, string errorMessage);
        void ImageReceivedAsync(DicomConnection connection, DicomImage image, ref bool isAdded);
        void NormalisedReceived(DicomConnection connection);
        void DrawStart();
        void DrawEnd();
        void VerifyReceived(ref int status);
        void OnFrameChanging(int imageIndex, int frame);
        void AssociationRequest2(DicomConnection connection, ref bool isOK);
        void AssociationClosed(DicomConnection connection);
        void ActionUpdate(DicomConnection connection, string action, object tag, string responseType, int lastResponse, int lastDataSet, int lastImage);
        void DrawEnd2(int hDC);
        void MouseWheel(int shift, short delta, int x, int y);
    }

    /// <summary>
    /// The interop version carries ComEventInterface, which ties these events to the dispinterface
    /// and its event provider; this stub has no attribute, so its events are plain .NET events.
    /// </summary>
    public interface IDicomViewerEvents_Event
    {
        event IDicomViewerEvents_InfoMessageEventHandler InfoMessage;
        event IDicomViewerEvents_OnDataChangedEventHandler OnDataChanged;
        event IDicomViewerEvents_OnDisplayChangedEventHandler OnDisplayChanged;
        event IDicomViewerEvents_ImageReceivedEventHandler ImageReceived;
        event IDicomViewerEvents_KeyDownEventHandler KeyDown;
        event IDicomViewerEvents_KeyPressEventHandler KeyPress;
        event IDicomViewerEvents_KeyUpEventHandler KeyUp;
        event IDicomViewerEvents_ClickEventHandler Click;
        event IDicomViewerEvents_DblClickEventHandler DblClick;
        event IDicomViewerEvents_MouseDownEventHandler MouseDown;
        event IDicomViewerEvents_MouseMoveEventHandler MouseMove;
        event IDicomViewerEvents_MouseUpEventHandler MouseUp;
        event IDicomViewerEvents_QueryRequestEventHandler QueryRequest;
        event IDicomViewerEvents_EventReportEventHandler EventReport;
        event IDicomViewerEvents_AssociationRequestEventHandler AssociationRequest;
        event IDicomViewerEvents_ActionCompleteEventHandler ActionComplete;
        event IDicomViewerEvents_ImageReceivedAsyncEventHandler ImageReceivedAsync;
        event IDicomViewerEvents_NormalisedReceivedEventHandler NormalisedReceived;
        event IDicomViewerEvents_DrawStartEventHandler DrawStart;
        event IDicomViewerEvents_DrawEndEventHandler DrawEnd;
        event IDicomViewerEvents_VerifyReceivedEventHandler VerifyReceived;
        event IDicomViewerEvents_OnFrameChangingEventHandler OnFrameChanging;
        event IDicomViewerEvents_AssociationRequest2EventHandler AssociationRequest2;
        event IDicomViewerEvents_AssociationClosedEventHandler AssociationClosed;
        event IDicomViewerEvents_ActionUpdateEventHandler ActionUpdate;
        event IDicomViewerEvents_DrawEnd2EventHandler DrawEnd2;
        event IDicomViewerEvents_MouseWheelEventHandler MouseWheel;
    }

    public delegate void IDicomViewerEvents_InfoMessageEventHandler(short infoType, string text);
    public delegate void IDicomViewerEvents_OnDataChangedEventHandler();
    public delegate void IDicomViewerEvents_OnDisplayChangedEventHandler();
    public delegate void IDicomViewerEvents_ImageReceivedEventHandler(DicomImage receivedImage, int association, ref bool isAdded, ref int status);
    public delegate void IDicomViewerEvents_KeyDownEventHandler(ref short keyCode, short shift);
    public delegate void IDicomViewerEvents_KeyPressEventHandler(ref short keyAscii);
    public delegate void IDicomViewerEvents_KeyUpEventHandler(ref short keyCode, short shift);
    public delegate void IDicomViewerEvents_ClickEventHandler();
    public delegate void IDicomViewerEvents_DblClickEventHandler();
    public delegate void IDicomViewerEvents_MouseDownEventHandler(short button, short shift, int x, int y);
    public delegate void IDicomViewerEvents_MouseMoveEventHandler(short button, short shift, int x, int y);
    public delegate void IDicomViewerEvents_MouseUpEventHandler(short button, short shift, int x, int y);
    public delegate void IDicomViewerEvents_QueryRequestEventHandler(DicomConnection connection);
    public delegate void IDicomViewerEvents_EventReportEventHandler(DicomConnection connection, short eventID, DicomDataSet dataset, ref int status);
    public delegate void IDicomViewerEvents_AssociationRequestEventHandler(string callingAE, string calledAE, string callingIPAddress, int association, ref bool isOK, DicomContexts contexts);
    public delegate void IDicomViewerEvents_ActionCompleteEventHandler(DicomConnection connection, string action, object tag, bool success, string errorMessage);
    public delegate void IDicomViewerEvents_ImageReceivedAsyncEventHandler(DicomConnection connection, DicomImage image, ref bool isAdded);
    public delegate void IDicomViewerEvents_NormalisedReceivedEventHandler(DicomConnection connection);
    public delegate void IDicomViewerEvents_DrawStartEventHandler();
    public delegate void IDicomViewerEvents_DrawEndEventHandler();
    public delegate void IDicomViewerEvents_VerifyReceivedEventHandler(ref int status);
    public delegate void IDicomViewerEvents_OnFrameChangingEventHandler(int imageIndex, int frame);
    public delegate void IDicomViewerEvents_AssociationRequest2EventHandler(DicomConnection connection, ref bool isOK);
    public delegate void IDicomViewerEvents_AssociationClosedEventHandler(DicomConnection connection);
    public delegate void IDicomViewerEvents_ActionUpdateEventHandler(DicomConnection connection, string action, object tag, string responseType, int lastResponse, int lastDataSet, int lastImage);
    public delegate void IDicomViewerEvents_DrawEnd2EventHandler(int hDC);
    public delegate void IDicomViewerEvents_MouseWheelEventHandler(int shift, short delta, int x, int y);

    // Un receptor por suscripción: m_dwCookie es su cookie de Advise y cada método llama al delegado
    // de su evento si está puesto.
    public sealed class IDicomViewerEvents_SinkHelper : IDicomViewerEvents
    {
        public int m_dwCookie;
        public IDicomViewerEvents_InfoMessageEventHandler m_InfoMessageDelegate;
        public IDicomViewerEvents_OnDataChangedEventHandler m_OnDataChangedDelegate;
        public IDicomViewerEvents_OnDisplayChangedEventHandler m_OnDisplayChangedDelegate;
        public IDicomViewerEvents_ImageReceivedEventHandler m_ImageReceivedDelegate;
        public IDicomViewerEvents_KeyDownEventHandler m_KeyDownDelegate;
        public IDicomViewerEvents_KeyPressEventHandler m_KeyPressDelegate;
        public IDicomViewerEvents_KeyUpEventHandler m_KeyUpDelegate;
        public IDicomViewerEvents_ClickEventHandler m_ClickDelegate;
        public IDicomViewerEvents_DblClickEventHandler m_DblClickDelegate;
        public IDicomViewerEvents_MouseDownEventHandler m_MouseDownDelegate;
        public IDicomViewerEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public IDicomViewerEvents_MouseUpEventHandler m_MouseUpDelegate;
        public IDicomViewerEvents_QueryRequestEventHandler m_QueryRequestDelegate;
        public IDicomViewerEvents_EventReportEventHandler m_EventReportDelegate;
        public IDicomViewerEvents_AssociationRequestEventHandler m_AssociationRequestDelegate;
        public IDicomViewerEvents_ActionCompleteEventHandler m_ActionCompleteDelegate;
        public IDicomViewerEvents_ImageReceivedAsyncEventHandler m_ImageReceivedAsyncDelegate;
        public IDicomViewerEvents_NormalisedReceivedEventHandler m_NormalisedReceivedDelegate;
        public IDicomViewerEvents_DrawStartEventHandler m_DrawStartDelegate;
        public IDicomViewerEvents_DrawEndEventHandler m_DrawEndDelegate;
        public IDicomViewerEvents_VerifyReceivedEventHandler m_VerifyReceivedDelegate;
        public IDicomViewerEvents_OnFrameChangingEventHandler m_OnFrameChangingDelegate;
        public IDicomViewerEvents_AssociationRequest2EventHandler m_AssociationRequest2Delegate;
        public IDicomViewerEvents_AssociationClosedEventHandler m_AssociationClosedDelegate;
        public IDicomViewerEvents_ActionUpdateEventHandler m_ActionUpdateDelegate;
        public IDicomViewerEvents_DrawEnd2EventHandler m_DrawEnd2Delegate;
        public IDicomViewerEvents_MouseWheelEventHandler m_MouseWheelDelegate;

        public void InfoMessage(short infoType, string text) => m_InfoMessageDelegate?.Invoke(infoType, text);
        public void OnDataChanged() => m_OnDataChangedDelegate?.Invoke();
        public void OnDisplayChanged() => m_OnDisplayChangedDelegate?.Invoke();
        public void ImageReceived(DicomImage receivedImage, int association, ref bool isAdded, ref int status) => m_ImageReceivedDelegate?.Invoke(receivedImage, association, ref isAdded, ref status);
        public void KeyDown(ref short keyCode, short shift) => m_KeyDownDelegate?.Invoke(ref keyCode, shift);
        public void KeyPress(ref short keyAscii) => m_KeyPressDelegate?.Invoke(ref keyAscii);
        public void KeyUp(ref short keyCode, short shift) => m_KeyUpDelegate?.Invoke(ref keyCode, shift);
        public void Click() => m_ClickDelegate?.Invoke();
        public void DblClick() => m_DblClickDelegate?.Invoke();
        public void MouseDown(short button, short shift, int x, int y) => m_MouseDownDelegate?.Invoke(button, shift, x, y);
        public void MouseMove(short button, short shift, int x, int y) => m_MouseMoveDelegate?.Invoke(button, shift, x, y);
        public void MouseUp(short button, short shift, int x, int y) => m_MouseUpDelegate?.Invoke(button, shift, x, y);
        public void QueryRequest(DicomConnection connection) => m_QueryRequestDelegate?.Invoke(connection);
        public void EventReport(DicomConnection connection, short eventID, DicomDataSet dataset, ref int status) => m_EventReportDelegate?.Invoke(connection, eventID, dataset, ref status);
        public void AssociationRequest(string callingAE, string calledAE, string callingIPAddress, int association, ref bool isOK, DicomContexts contexts) => m_AssociationRequestDelegate?.Invoke(callingAE, calledAE, callingIPAddress, association, ref isOK, contexts);
        public void ActionComplete(DicomConnection connection, string action, object tag, bool success, string errorMessage) => m_ActionCompleteDelegate?.Invoke(connection, action, tag, success, errorMessage);
        public void ImageReceivedAsync(DicomConnection connection, DicomImage image, ref bool isAdded) => m_ImageReceivedAsyncDelegate?.Invoke(connection, image, ref isAdded);
        public void NormalisedReceived(DicomConnection connection) => m_NormalisedReceivedDelegate?.Invoke(connection);
        public void DrawStart() => m_DrawStartDelegate?.Invoke();
        public void DrawEnd() => m_DrawEndDelegate?.Invoke();
        public void VerifyReceived(ref int status) => m_VerifyReceivedDelegate?.Invoke(ref status);
        public void OnFrameChanging(int imageIndex, int frame) => m_OnFrameChangingDelegate?.Invoke(imageIndex, frame);
        public void AssociationRequest2(DicomConnection connection, ref bool isOK) => m_AssociationRequest2Delegate?.Invoke(connection, ref isOK);
        public void AssociationClosed(DicomConnection connection) => m_AssociationClosedDelegate?.Invoke(connection);
        public void ActionUpdate(DicomConnection connection, string action, object tag, string responseType, int lastResponse, int lastDataSet, int lastImage) => m_ActionUpdateDelegate?.Invoke(connection, action, tag, responseType, lastResponse, lastDataSet, lastImage);
        public void DrawEnd2(int hDC) => m_DrawEnd2Delegate?.Invoke(hDC);
        public void MouseWheel(int shift, short delta, int x, int y) => m_MouseWheelDelegate?.Invoke(shift, delta, x, y);
    }
}
