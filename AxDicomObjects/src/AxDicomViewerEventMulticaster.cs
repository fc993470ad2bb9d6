/*
 * Turns COM events from the viewer control into .NET calls on the owning AxDicomViewer. For each
 * callback, AxDicomViewerEventMulticaster packs the arguments into a matching
 * IDicomViewerEvents_*Event object, or a new EventArgs when there are none. It passes that object,
 * with the parent as sender, to the parent's RaiseOn method for that event. The argument classes
 * expose public mutable fields; for callbacks with ref parameters the multicaster copies those
 * fields back after the raise, so values changed by handlers reach the COM caller. The delegates
 * at the end give the handler signatures for these argument objects.
 */
using System;
using System.Runtime.InteropServices;

namespace AxDicomObjects
{
	#region EventParams

	/// <summary>
	/// Argument holder for InfoMessage; nothing is written back, so changes by handlers do not
	/// reach the control.
	/// </summary>
	public class IDicomViewerEvents_InfoMessageEvent
	{
		public		Int16	infoType;
		public		string	text;

		public IDicomViewerEvents_InfoMessageEvent(Int16 infoType, string text)
		{
			this.infoType = infoType;
			this.text = text;
		}
	}

	/// <summary>
	/// Carries ImageReceived arguments; isAdded and status are read back after handlers run, while
	/// changes to receivedImage or association are ignored.
	/// </summary>
	public class IDicomViewerEvents_ImageReceivedEvent
	{
		public		DicomObjects.DicomImage	receivedImage;
		public		Int32	association;
		public		bool	isAdded;
		public		Int32	status;

		public IDicomViewerEvents_ImageReceivedEvent(DicomObjects.DicomImage receivedImage, Int32 association, bool isAdded, Int32 status)
		{
			this.receivedImage = receivedImage;
			this.association = association;
			this.isAdded = isAdded;
			this.status = status;
		}
	}

	/// <summary>
	/// For KeyDown only keyCode is returned to the caller; shift is passed by value and changes to
	/// it are dropped.
	/// </summary>
	public class IDicomViewerEvents_KeyDownEvent
	{
		public		Int16	keyCode;
		public		Int16	shift;

		public IDicomViewerEvents_KeyDownEvent(Int16 keyCode, Int16 shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	/// <summary>
	/// keyAscii is copied back after the raise, so a handler may replace the value reported to the
	/// control.
	/// </summary>
	public class IDicomViewerEvents_KeyPressEvent
	{
		public		Int16	keyAscii;

		public IDicomViewerEvents_KeyPressEvent(Int16 keyAscii)
		{
			this.keyAscii = keyAscii;
		}
	}

	/// <summary>
	/// Same shape as the KeyDown arguments; again only keyCode flows back.
	/// </summary>
	public class IDicomViewerEvents_KeyUpEvent
	{
		public		Int16	keyCode;
		public		Int16	shift;

		public IDicomViewerEvents_KeyUpEvent(Int16 keyCode, Int16 shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	/// <summary>
	/// Mouse arguments are one-way: MouseDown, MouseMove and MouseUp have no ref parameters, so
	/// nothing in these fields returns to the control.
	/// </summary>
	public class IDicomViewerEvents_MouseDownEvent
	{
		public		Int16	button;
		public		Int16	shift;
		public		Int32	x;
		public		Int32	y;

		public IDicomViewerEvents_MouseDownEvent(Int16 button, Int16 shift, Int32 x, Int32 y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Identical fields to the MouseDown arguments, kept as a distinct type so each event has its
	/// own handler delegate.
	/// </summary>
	public class IDicomViewerEvents_MouseMoveEvent
	{
		public		Int16	button;
		public		Int16	shift;
		public		Int32	x;
		public		Int32	y;

		public IDicomViewerEvents_MouseMoveEvent(Int16 button, Int16 shift, Int32 x, Int32 y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public class IDicomViewerEvents_MouseUpEvent
	{
		public		Int16	button;
		public		Int16	shift;
		public		Int32	x;
		public		Int32	y;

		public IDicomViewerEvents_MouseUpEvent(Int16 button, Int16 shift, Int32 x, Int32 y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Holds only the connection, and nothing is copied back after QueryRequest.
	/// </summary>
	public class IDicomViewerEvents_QueryRequestEvent
	{
		public		DicomObjects.DicomConnection	connection;

		public IDicomViewerEvents_QueryRequestEvent(DicomObjects.DicomConnection connection)
		{
			this.connection = connection;
		}
	}

	/// <summary>
	/// Only status is written back after EventReport handlers run; changes to connection, eventID
	/// and dataset are not returned.
	/// </summary>
	public class IDicomViewerEvents_EventReportEvent
	{
		public		DicomObjects.DicomConnection	connection;
		public		Int16	eventID;
		public		DicomObjects.DicomDataSet	dataset;
		public		Int32	status;

		public IDicomViewerEvents_EventReportEvent(DicomObjects.DicomConnection connection, Int16 eventID, DicomObjects.DicomDataSet dataset, Int32 status)
		{
			this.connection = connection;
			this.eventID = eventID;
			this.dataset = dataset;
			this.status = status;
		}
	}

	/// <summary>
	/// isOK is the one field AssociationRequest copies back, so handlers can change the value
	/// returned through the ref parameter; the other five fields are input only.
	/// </summary>
	public class IDicomViewerEvents_AssociationRequestEvent
	{
		public		string	callingAE;
		public		string	calledAE;
		public		string	callingIPAddress;
		public		Int32	association;
		public		bool	isOK;
		public		DicomObjects.DicomContexts	contexts;

		public IDicomViewerEvents_AssociationRequestEvent(string callingAE, string calledAE, string callingIPAddress, Int32 association, bool isOK, DicomObjects.DicomContexts contexts)
		{
			this.callingAE = callingAE;
			this.calledAE = calledAE;
			this.callingIPAddress = callingIPAddress;
			this.association = association;
			this.isOK = isOK;
			this.contexts = contexts;
		}
	}

	/// <summary>
	/// ActionComplete passes nothing by ref, so this object only reports data to handlers.
	/// </summary>
	public class IDicomViewerEvents_ActionCompleteEvent
	{
		public		DicomObjects.DicomConnection	connection;
		public		string	action;
		public		object	tag;
		public		bool	success;
		public		string	errorMessage;

		public IDicomViewerEvents_ActionCompleteEvent(DicomObjects.DicomConnection connection, string action, object tag, bool success, string errorMessage)
		{
			this.connection = connection;
			this.action = action;
			this.tag = tag;
			this.success = success;
			this.errorMessage = errorMessage;
		}
	}

	/// <summary>
	/// As with the synchronous ImageReceived arguments, isAdded is returned to the caller after the
	/// raise.
	/// </summary>
	public class IDicomViewerEvents_ImageReceivedAsyncEvent
	{
		public		DicomObjects.DicomConnection	connection;
		public		DicomObjects.DicomImage	image;
		public		bool	isAdded;

		public IDicomViewerEvents_ImageReceivedAsyncEvent(DicomObjects.DicomConnection connection, DicomObjects.DicomImage image, bool isAdded)
		{
			this.connection = connection;
			this.image = image;
			this.isAdded = isAdded;
		}
	}

	/// <summary>
	/// Single-field holder; NormalisedReceived returns nothing to the control.
	/// </summary>
	public class IDicomViewerEvents_NormalisedReceivedEvent
	{
		public		DicomObjects.DicomConnection	connection;

		public IDicomViewerEvents_NormalisedReceivedEvent(DicomObjects.DicomConnection connection)
		{
			this.connection = connection;
		}
	}

	/// <summary>
	/// status is both input and output: its initial value comes from the control and the value left
	/// by handlers is returned.
	/// </summary>
	public class IDicomViewerEvents_VerifyReceivedEvent
	{
		public		Int32	status;

		public IDicomViewerEvents_VerifyReceivedEvent(Int32 status)
		{
			this.status = status;
		}
	}

	/// <summary>
	/// OnFrameChanging passes both values by value, so changes to imageIndex or frame are not
	/// returned to the control.
	/// </summary>
	public class IDicomViewerEvents_OnFrameChangingEvent
	{
		public		Int32	imageIndex;
		public		Int32	frame;

		public IDicomViewerEvents_OnFrameChangingEvent(Int32 imageIndex, Int32 frame)
		{
			this.imageIndex = imageIndex;
			this.frame = frame;
		}
	}

	/// <summary>
	/// Connection-based counterpart of AssociationRequest; isOK is again copied back.
	/// </summary>
	public class IDicomViewerEvents_AssociationRequest2Event
	{
		public		DicomObjects.DicomConnection	connection;
		public		bool	isOK;

		public IDicomViewerEvents_AssociationRequest2Event(DicomObjects.DicomConnection connection, bool isOK)
		{
			this.connection = connection;
			this.isOK = isOK;
		}
	}

	/// <summary>
	/// One-way holder; AssociationClosed copies nothing back.
	/// </summary>
	public class IDicomViewerEvents_AssociationClosedEvent
	{
		public		DicomObjects.DicomConnection	connection;

		public IDicomViewerEvents_AssociationClosedEvent(DicomObjects.DicomConnection connection)
		{
			this.connection = connection;
		}
	}

	/// <summary>
	/// Seven one-way values; ActionUpdate has no ref parameters.
	/// </summary>
	public class IDicomViewerEvents_ActionUpdateEvent
	{
		public		DicomObjects.DicomConnection	connection;
		public		string	action;
		public		object	tag;
		public		string	responseType;
		public		Int32	lastResponse;
		public		Int32	lastDataSet;
		public		Int32	lastImage;

		public IDicomViewerEvents_ActionUpdateEvent(DicomObjects.DicomConnection connection, string action, object tag, string responseType, Int32 lastResponse, Int32 lastDataSet, Int32 lastImage)
		{
			this.connection = connection;
			this.action = action;
			this.tag = tag;
			this.responseType = responseType;
			this.lastResponse = lastResponse;
			this.lastDataSet = lastDataSet;
			this.lastImage = lastImage;
		}
	}

	/// <summary>
	/// hDC is passed as a plain Int32 and is not copied back after DrawEnd2.
	/// </summary>
	public class IDicomViewerEvents_DrawEnd2Event
	{
		public		Int32	hDC;

		public IDicomViewerEvents_DrawEnd2Event(Int32 hDC)
		{
			this.hDC = hDC;
		}
	}

	/// <summary>
	/// Unlike the other mouse arguments, shift here is Int32, matching the Int32 parameter of
	/// MouseWheel.
	/// </summary>
	public class IDicomViewerEvents_MouseWheelEvent
	{
		public		Int32	shift;
		public		Int16	delta;
		public		Int32	x;
		public		Int32	y;

		public IDicomViewerEvents_MouseWheelEvent(Int32 shift, Int16 delta, Int32 x, Int32 y)
		{
			this.shift = shift;
			this.delta = delta;
			this.x = x;
			this.y = y;
		}
	}


	#endregion

	#region Event Multicasters

	/// <summary>
	/// ClassInterfaceType.None stops COM from generating a class interface, so callers reach the
	/// object only through IDicomViewerEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxDicomViewerEventMulticaster : DicomObjects.IDicomViewerEvents
	{
		/// <summary>
		/// Set once by the constructor; every callback raises its event on this control, which is
		/// also passed as sender.
		/// </summary>
		private AxDicomViewer parent;

		public AxDicomViewerEventMulticaster(AxDicomViewer parent)
		{
			this.parent = parent;
		}

		public virtual void InfoMessage(Int16 infoType, string text)
		{
			// One-way event: the argument object is built, raised on the parent, and discarded.
			IDicomViewerEvents_InfoMessageEvent infomessageEvent = new IDicomViewerEvents_InfoMessageEvent(infoType, text);
			parent.RaiseOnInfoMessage(parent, infomessageEvent);
		}

		public virtual void OnDataChanged()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnOnDataChanged(parent, e);
		}

		public virtual void OnDisplayChanged()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnOnDisplayChanged(parent, e);
		}

		/// <summary>
		/// Order matters: the argument object is built from the incoming values, handlers run
		/// during RaiseOnImageReceived, and only then are isAdded and status read back. Example: if
		/// isAdded arrives false and a handler sets the field to true, the control receives true.
		/// </summary>
		public virtual void ImageReceived(DicomObjects.DicomImage receivedImage, Int32 association, ref bool isAdded, ref Int32 status)
		{
			IDicomViewerEvents_ImageReceivedEvent imagereceivedEvent = new IDicomViewerEvents_ImageReceivedEvent(receivedImage, association, isAdded, status);
			parent.RaiseOnImageReceived(parent, imagereceivedEvent);
			isAdded = imagereceivedEvent.isAdded;
			status = imagereceivedEvent.status;
		}

		/// <summary>
		/// Example: a handler that sets keyCode to 0 makes the COM caller receive 0, since the
		/// field replaces the ref value on return.
		/// </summary>
		public virtual void KeyDown(ref Int16 keyCode, Int16 shift)
		{
			IDicomViewerEvents_KeyDownEvent keydownEvent = new IDicomViewerEvents_KeyDownEvent(keyCode, shift);
			parent.RaiseOnKeyDownEvent(parent, keydownEvent);
			keyCode = keydownEvent.keyCode;
		}

		/// <summary>
		/// Example: if keyAscii arrives as 65 and a handler sets the field to 0, the caller
		/// receives 0; left untouched, it gets 65 back.
		/// </summary>
		public virtual void KeyPress(ref Int16 keyAscii)
		{
			IDicomViewerEvents_KeyPressEvent keypressEvent = new IDicomViewerEvents_KeyPressEvent(keyAscii);
			parent.RaiseOnKeyPressEvent(parent, keypressEvent);
			keyAscii = keypressEvent.keyAscii;
		}

		public virtual void KeyUp(ref Int16 keyCode, Int16 shift)
		{
			IDicomViewerEvents_KeyUpEvent keyupEvent = new IDicomViewerEvents_KeyUpEvent(keyCode, shift);
			parent.RaiseOnKeyUpEvent(parent, keyupEvent);
			keyCode = keyupEvent.keyCode;
		}

		/// <summary>
		/// Click and DblClick are raised with empty EventArgs; no argument object is defined for
		/// them.
		/// </summary>
		public virtual void Click()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnClickEvent(parent, e);
		}

		public virtual void DblClick()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnDblClick(parent, e);
		}

		/// <summary>
		/// No write-back here, since all four parameters are passed by value.
		/// </summary>
		public virtual void MouseDown(Int16 button, Int16 shift, Int32 x, Int32 y)
		{
			IDicomViewerEvents_MouseDownEvent mousedownEvent = new IDicomViewerEvents_MouseDownEvent(button, shift, x, y);
			parent.RaiseOnMouseDownEvent(parent, mousedownEvent);
		}

		public virtual void MouseMove(Int16 button, Int16 shift, Int32 x, Int32 y)
		{
			IDicomViewerEvents_MouseMoveEvent mousemoveEvent = new IDicomViewerEvents_MouseMoveEvent(button, shift, x, y);
			parent.RaiseOnMouseMoveEvent(parent, mousemoveEvent);
		}

		public virtual void MouseUp(Int16 button, Int16 shift, Int32 x, Int32 y)
		{
			IDicomViewerEvents_MouseUpEvent mouseupEvent = new IDicomViewerEvents_MouseUpEvent(button, shift, x, y);
			parent.RaiseOnMouseUpEvent(parent, mouseupEvent);
		}

		public virtual void QueryRequest(DicomObjects.DicomConnection connection)
		{
			IDicomViewerEvents_QueryRequestEvent queryrequestEvent = new IDicomViewerEvents_QueryRequestEvent(connection);
			parent.RaiseOnQueryRequest(parent, queryrequestEvent);
		}

		/// <summary>
		/// status starts as the control's value, and whatever the handlers leave in the field is
		/// returned; a status of 5 comes back as 5 when no handler changes it.
		/// </summary>
		public virtual void EventReport(DicomObjects.DicomConnection connection, Int16 eventID, DicomObjects.DicomDataSet dataset, ref Int32 status)
		{
			IDicomViewerEvents_EventReportEvent eventreportEvent = new IDicomViewerEvents_EventReportEvent(connection, eventID, dataset, status);
			parent.RaiseOnEventReport(parent, eventreportEvent);
			status = eventreportEvent.status;
		}

		/// <summary>
		/// The incoming isOK seeds the field, so if no handler touches it the caller gets its own
		/// value back unchanged.
		/// </summary>
		public virtual void AssociationRequest(string callingAE, string calledAE, string callingIPAddress, Int32 association, ref bool isOK, DicomObjects.DicomContexts contexts)
		{
			IDicomViewerEvents_AssociationRequestEvent associationrequestEvent = new IDicomViewerEvents_AssociationRequestEvent(callingAE, calledAE, callingIPAddress, association, isOK, contexts);
			parent.RaiseOnAssociationRequest(parent, associationrequestEvent);
			isOK = associationrequestEvent.isOK;
		}

		/// <summary>
		/// success and errorMessage are reported to handlers only; the method returns nothing to
		/// the control.
		/// </summary>
		public virtual void ActionComplete(DicomObjects.DicomConnection connection, string action, object tag, bool success, string errorMessage)
		{
			IDicomViewerEvents_ActionCompleteEvent actioncompleteEvent = new IDicomViewerEvents_ActionCompleteEvent(connection, action, tag, success, errorMessage);
			parent.RaiseOnActionComplete(parent, actioncompleteEvent);
		}

		/// <summary>
		/// Same read-back pattern as ImageReceived, limited to isAdded.
		/// </summary>
		public virtual void ImageReceivedAsync(DicomObjects.DicomConnection connection, DicomObjects.DicomImage image, ref bool isAdded)
		{
			IDicomViewerEvents_ImageReceivedAsyncEvent imagereceivedasyncEvent = new IDicomViewerEvents_ImageReceivedAsyncEvent(connection, image, isAdded);
			parent.RaiseOnImageReceivedAsync(parent, imagereceivedasyncEvent);
			isAdded = imagereceivedasyncEvent.isAdded;
		}

		public virtual void NormalisedReceived(DicomObjects.DicomConnection connection)
		{
			IDicomViewerEvents_NormalisedReceivedEvent normalisedreceivedEvent = new IDicomViewerEvents_NormalisedReceivedEvent(connection);
			parent.RaiseOnNormalisedReceived(parent, normalisedreceivedEvent);
		}

		/// <summary>
		/// DrawStart and DrawEnd carry no data and use plain EventArgs; DrawEnd2 below passes hDC
		/// in its own argument object.
		/// </summary>
		public virtual void DrawStart()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnDrawStart(parent, e);
		}

		public virtual void DrawEnd()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnDrawEnd(parent, e);
		}

		/// <summary>
		/// Round-trips status through the event object: read in, exposed to handlers, then copied
		/// back.
		/// </summary>
		public virtual void VerifyReceived(ref Int32 status)
		{
			IDicomViewerEvents_VerifyReceivedEvent verifyreceivedEvent = new IDicomViewerEvents_VerifyReceivedEvent(status);
			parent.RaiseOnVerifyReceived(parent, verifyreceivedEvent);
			status = verifyreceivedEvent.status;
		}

		public virtual void OnFrameChanging(Int32 imageIndex, Int32 frame)
		{
			IDicomViewerEvents_OnFrameChangingEvent onframechangingEvent = new IDicomViewerEvents_OnFrameChangingEvent(imageIndex, frame);
			parent.RaiseOnOnFrameChanging(parent, onframechangingEvent);
		}

		/// <summary>
		/// Handlers decide isOK through the event object; its final value is assigned to the ref
		/// parameter.
		/// </summary>
		public virtual void AssociationRequest2(DicomObjects.DicomConnection connection, ref bool isOK)
		{
			IDicomViewerEvents_AssociationRequest2Event associationrequest2Event = new IDicomViewerEvents_AssociationRequest2Event(connection, isOK);
			parent.RaiseOnAssociationRequest2(parent, associationrequest2Event);
			isOK = associationrequest2Event.isOK;
		}

		public virtual void AssociationClosed(DicomObjects.DicomConnection connection)
		{
			IDicomViewerEvents_AssociationClosedEvent associationclosedEvent = new IDicomViewerEvents_AssociationClosedEvent(connection);
			parent.RaiseOnAssociationClosed(parent, associationclosedEvent);
		}

		/// <summary>
		/// Seven values are forwarded, but none is passed by ref, so nothing is copied back.
		/// </summary>
		public virtual void ActionUpdate(DicomObjects.DicomConnection connection, string action, object tag, string responseType, Int32 lastResponse, Int32 lastDataSet, Int32 lastImage)
		{
			IDicomViewerEvents_ActionUpdateEvent actionupdateEvent = new IDicomViewerEvents_ActionUpdateEvent(connection, action, tag, responseType, lastResponse, lastDataSet, lastImage);
			parent.RaiseOnActionUpdate(parent, actionupdateEvent);
		}

		/// <summary>
		/// hDC is wrapped unchanged and handed to handlers.
		/// </summary>
		public virtual void DrawEnd2(Int32 hDC)
		{
			IDicomViewerEvents_DrawEnd2Event drawend2Event = new IDicomViewerEvents_DrawEnd2Event(hDC);
			parent.RaiseOnDrawEnd2(parent, drawend2Event);
		}

		/// <summary>
		/// shift arrives as Int32 here, unlike the Int16 shift of the other mouse and key
		/// callbacks.
		/// </summary>
		public virtual void MouseWheel(Int32 shift, Int16 delta, Int32 x, Int32 y)
		{
			IDicomViewerEvents_MouseWheelEvent mousewheelEvent = new IDicomViewerEvents_MouseWheelEvent(shift, delta, x, y);
			parent.RaiseOnMouseWheelEvent(parent, mousewheelEvent);
		}
	}

	#endregion

	#region EventDelegates

	/// <summary>
	/// Each delegate pairs a sender, which the multicaster sets to the parent control, with one
	/// argument type defined above.
	/// </summary>
	public delegate void IDicomViewerEvents_InfoMessageEventHandler(object sender, IDicomViewerEvents_InfoMessageEvent e);
	public delegate void IDicomViewerEvents_ImageReceivedEventHandler(object sender, IDicomViewerEvents_ImageReceivedEvent e);
	public delegate void IDicomViewerEvents_KeyDownEventHandler(object sender, IDicomViewerEvents_KeyDownEvent e);
	public delegate void IDicomViewerEvents_KeyPressEventHandler(object sender, IDicomViewerEvents_KeyPressEvent e);
	public delegate void IDicomViewerEvents_KeyUpEventHandler(object sender, IDicomViewerEvents_KeyUpEvent e);
	public delegate void IDicomViewerEvents_MouseDownEventHandler(object sender, IDicomViewerEvents_MouseDownEvent e);
	public delegate void IDicomViewerEvents_MouseMoveEventHandler(object sender, IDicomViewerEvents_MouseMoveEvent e);
	public delegate void IDicomViewerEvents_MouseUpEventHandler(object sender, IDicomViewerEvents_MouseUpEvent e);
	public delegate void IDicomViewerEvents_QueryRequestEventHandler(object sender, IDicomViewerEvents_QueryRequestEvent e);
	public delegate void IDicomViewerEvents_EventReportEventHandler(object sender, IDicomViewerEvents_EventReportEvent e);
	public delegate void IDicomViewerEvents_AssociationRequestEventHandler(object sender, IDicomViewerEvents_AssociationRequestEvent e);
	public delegate void IDicomViewerEvents_ActionCompleteEventHandler(object sender, IDicomViewerEvents_ActionCompleteEvent e);
	public delegate void IDicomViewerEvents_ImageReceivedAsyncEventHandler(object sender, IDicomViewerEvents_ImageReceivedAsyncEvent e);
	public delegate void IDicomViewerEvents_NormalisedReceivedEventHandler(object sender, IDicomViewerEvents_NormalisedReceivedEvent e);
	public delegate void IDicomViewerEvents_VerifyReceivedEventHandler(object sender, IDicomViewerEvents_VerifyReceivedEvent e);
	public delegate void IDicomViewerEvents_OnFrameChangingEventHandler(object sender, IDicomViewerEvents_OnFrameChangingEvent e);
	public delegate void IDicomViewerEvents_AssociationRequest2EventHandler(object sender, IDicomViewerEvents_AssociationRequest2Event e);
	public delegate void IDicomViewerEvents_AssociationClosedEventHandler(object sender, IDicomViewerEvents_AssociationClosedEvent e);
	public delegate void IDicomViewerEvents_ActionUpdateEventHandler(object sender, IDicomViewerEvents_ActionUpdateEvent e);
	public delegate void IDicomViewerEvents_DrawEnd2EventHandler(object sender, IDicomViewerEvents_DrawEnd2Event e);
	public delegate void IDicomViewerEvents_MouseWheelEventHandler(object sender, IDicomViewerEvents_MouseWheelEvent e);

	#endregion
}
