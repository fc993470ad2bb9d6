/*
 * Serves as the COM event sink that AxDicomLog.CreateSink connects, keeping a reference to the
 * owning control.
 */
using System.Runtime.InteropServices;

namespace AxDicomObjects
{
	#region Event Multicasters

	[ClassInterface(ClassInterfaceType.None)]
	public class AxDicomLogEventMulticaster : DicomObjects.IDicomLogEvents
	{
		private AxDicomLog parent;

		public AxDicomLogEventMulticaster(AxDicomLog parent)
		{
			this.parent = parent;
		}
	}

	#endregion
}
