/*
 * Hosts an ActiveX log control in Windows Forms by deriving from AxHost and forwarding each
 * property and method to the COM interface held in ocx. AxHost calls AttachInterfaces to fill ocx
 * from GetOcx, and calls CreateSink and DetachSink to connect and disconnect an
 * AxDicomLogEventMulticaster as the IDicomLogEvents sink. Until ocx is set, or if the cast failed,
 * every wrapper member except BackColor throws InvalidActiveXStateException instead.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxDicomObjects
{
	[AxHost.ClsidAttribute("{be3650df-e240-4fb1-b4cf-a694587b97f8}")]
	[DesignTimeVisible(true)]
	public class AxDicomLog : AxHost
	{
		/// <summary>
		/// Null until AttachInterfaces succeeds; each guarded member checks it before forwarding.
		/// </summary>
		private DicomObjects.IDicomLog		ocx;
		private AxDicomLogEventMulticaster	eventMulticaster;
		/// <summary>
		/// Set only when CreateSink completes; DetachSink uses it to disconnect the event sink.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;

		/// <summary>
		/// Passes the CLSID from the ClsidAttribute to AxHost, which creates the ActiveX instance.
		/// </summary>
		public AxDicomLog() : base("be3650df-e240-4fb1-b4cf-a694587b97f8")
		{
		}

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-504)]
		public virtual Int16 BorderStyle
		{
			get
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("BorderStyle", ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BorderStyle;
			}
			set
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("BorderStyle", ActiveXInvokeKind.PropertySet);
				}
				ocx.BorderStyle = value;
			}
		}

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-501)]
		[ComAliasName("System.UInt32")]
		public override Color BackColor
		{
			get
			{
				// When ocx is missing or AxHost reports its property state invalid, the managed
				// base color is returned instead.
				if (ocx != null && PropsValid())
				{
					return GetColorFromOleColor(ocx.BackColor);
				}
				return base.BackColor;
			}
			set
			{
				// Stored on the base control first so the color is kept while ocx is unattached;
				// it is forwarded only when ocx exists.
				base.BackColor = value;
				if(ocx != null) {
					ocx.BackColor = GetOleColorFromColor(value);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(1)]
		public virtual Int32 LogLevel
		{
			get
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("LogLevel", ActiveXInvokeKind.PropertyGet);
				}
				return ocx.LogLevel;
			}
			set
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("LogLevel", ActiveXInvokeKind.PropertySet);
				}
				ocx.LogLevel = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(2)]
		public virtual Int32 LogLength
		{
			get
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("LogLength", ActiveXInvokeKind.PropertyGet);
				}
				return ocx.LogLength;
			}
			set
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("LogLength", ActiveXInvokeKind.PropertySet);
				}
				ocx.LogLength = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(4)]
		public virtual Int32 MessageCount
		{
			get
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("MessageCount", ActiveXInvokeKind.PropertyGet);
				}
				return ocx.MessageCount;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(3)]
		public virtual Int32 UpdateInterval
		{
			get
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("UpdateInterval", ActiveXInvokeKind.PropertyGet);
				}
				return ocx.UpdateInterval;
			}
			set
			{
				if(ocx == null) {
					throw new AxHost.InvalidActiveXStateException("UpdateInterval", ActiveXInvokeKind.PropertySet);
				}
				ocx.UpdateInterval = value;
			}
		}

		#endregion
		#region Methods

		public virtual void Clear()
		{
			if(ocx == null) {
				throw new AxHost.InvalidActiveXStateException("Clear", ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Clear();
		}

		public virtual void FileOpen(System.String fileName)
		{
			if(ocx == null) {
				throw new AxHost.InvalidActiveXStateException("FileOpen", ActiveXInvokeKind.MethodInvoke);
			}
			ocx.FileOpen(fileName);
		}

		public virtual void FileClose()
		{
			if(ocx == null) {
				throw new AxHost.InvalidActiveXStateException("FileClose", ActiveXInvokeKind.MethodInvoke);
			}
			ocx.FileClose();
		}

		/// <summary>
		/// No range check on items here; the value goes straight to the control.
		/// </summary>
		public virtual System.String get_Messages(System.Int32 items)
		{
			if(ocx == null) {
				throw new AxHost.InvalidActiveXStateException("get_Messages", ActiveXInvokeKind.MethodInvoke);
			}
			System.String retVal = ocx.get_Messages(items);
			return retVal;
		}
		#endregion
		#region Control Implementation

		protected override void CreateSink()
		{
			// Any failure is written to debug output and swallowed, so no sink is connected.
			try {
				eventMulticaster = new AxDicomLogEventMulticaster(this);
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(DicomObjects.IDicomLogEvents));
			} catch(Exception ex) {
				System.Diagnostics.Debug.WriteLine(ex);
			}
		}

		protected override void DetachSink()
		{
			// If CreateSink failed, cookie is null and the resulting exception is caught and
			// logged.
			try {
				cookie.Disconnect();
			} catch(Exception ex) {
				System.Diagnostics.Debug.WriteLine(ex);
			}
		}

		protected override void AttachInterfaces()
		{
			try {
				// If the created object lacks IDicomLog, the cast throws, the exception is logged
				// and ocx stays null.
				ocx = (DicomObjects.IDicomLog) this.GetOcx();
			} catch(Exception ex) {
				System.Diagnostics.Debug.WriteLine(ex);
			}
		}
		#endregion
	}
}
