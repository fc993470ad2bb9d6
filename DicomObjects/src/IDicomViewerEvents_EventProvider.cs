/*
 * Turns the COM connection-point protocol into .NET events for a source object's viewer events.
 * The constructor keeps the source as an IConnectionPointContainer, and the first handler added to
 * any event runs Init, which looks up the one connection point for the events interface and starts
 * a shared helper list. Each add wraps its handler in a sink helper of its own, advises that
 * helper on the connection point and records the returned cookie. Each remove finds the matching
 * helper, unlists it and unadvises it by cookie; when the last helper of any event goes, it
 * releases the connection point so the next add starts over. Every accessor and the teardown take
 * a monitor held on the provider itself, and Dispose runs the same teardown as the finalizer.
 */
namespace DicomObjects
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;
    
    internal sealed partial class IDicomViewerEvents_EventProvider : IDicomViewerEvents_Event, IDisposable
    {
        
        /// <summary>
        /// The source seen as a connection point container; set once in the constructor and read
        /// only by Init, which can run again after each full release.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Helpers for all events together, each carrying one delegate and the cookie of its
        /// Advise; it is null whenever the connection point is null.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// The single connection point shared by every event; Init sets it, and it is nulled when
        /// the last helper is removed or at teardown.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// No connection is made here; the source is only asked for its connection point when the
        /// first handler is added.
        /// </summary>
        public IDicomViewerEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException when the object does not support
            // IConnectionPointContainer, so an unsuitable source is rejected here; a null
            // container passes and fails only at the first add.
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Called only from add accessors while the lock is held and the connection point is null;
        /// it opens the one connection point all events share and starts an empty helper list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tempConnectionPoint = null;
            // The events interface identifier, built from 16 bytes in the layout the Guid(byte[])
            // constructor expects; the source must offer a connection point for this interface.
            Guid tempDicomViewerEventsGUID = new Guid(new byte[] {
                        (byte)150,
                        (byte)175,
                        (byte)58,
                        (byte)133,
                        (byte)156,
                        (byte)228,
                        (byte)208,
                        (byte)17,
                        (byte)163,
                        (byte)3,
                        (byte)0,
                        (byte)64,
                        (byte)199,
                        (byte)17,
                        (byte)6,
                        (byte)108}) ;
            // Asks the container for the connection point of that interface; the result comes back
            // through the out parameter, and a failing call leaves the fields untouched.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tempDicomViewerEventsGUID, out tempConnectionPoint);
            this.m_ConnectionPoint = ((IConnectionPoint)(tempConnectionPoint));
            // Created after the lookup, so a failed lookup leaves the list null together with the
            // connection point and the next add simply tries again.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Each handler added here gets a sink helper of its own with only m_InfoMessageDelegate
        /// set; that helper is what the source calls through the connection point, so the class
        /// keeps no backing delegate for the event.
        /// </summary>
        public event IDicomViewerEvents_InfoMessageEventHandler InfoMessage
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    // A null connection point means nothing is connected yet, either before the
                    // first add to any event or after a remove or teardown released it; Init then
                    // looks the connection point up again and starts an empty list.
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    // Advise hands the new helper to the source and writes back the cookie the
                    // source assigned; that cookie is the only key Unadvise accepts later, so it
                    // is stored on the helper.
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_InfoMessageDelegate = value;
                    // The helper joins the list only after Advise has returned, so every listed
                    // helper is one the source holds; if Advise throws, the finally still releases
                    // the lock and nothing is listed.
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    // The list is null before any add and after the last helper is removed, so a
                    // remove with nothing subscribed falls through without touching the connection
                    // point.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Only helpers made by this event's add have m_InfoMessageDelegate
                            // set, so the null test skips helpers of the other events in the
                            // shared list; delegate Equals compares method and target, so a new
                            // delegate to the same method matches too.
                            if (((tempSinkHelper.m_InfoMessageDelegate != null) 
                                        && tempSinkHelper.m_InfoMessageDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                // cnt was read before RemoveAt and counts helpers of all events
                                // together. Example: a single InfoMessage handler and nothing else
                                // gives cnt 1, so its removal releases the connection point and
                                // nulls both fields; with cnt 3 the other two helpers stay
                                // advised.
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Leaving after the first match removes one subscription per call,
                                // and also stops the loop before it reads past the end, since the
                                // list is now one shorter than cnt.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscriptions to this event share the connection point, the list and the lock with every
        /// other event of the provider; what is stored per handler is one helper carrying
        /// m_OnDataChangedDelegate.
        /// </summary>
        public event IDicomViewerEvents_OnDataChangedEventHandler OnDataChanged
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                // The lock is taken on the provider object itself and before the try, so the
                // finally releases it only once it is held; every add, remove and the teardown
                // contend for this one monitor.
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    // Zero is only the starting value; Advise writes the real cookie through its
                    // out parameter before it is copied onto the helper.
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_OnDataChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // The count is taken once; looping on it is sound because the body breaks
                        // right after the only RemoveAt it performs.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_OnDataChangedDelegate != null) 
                                        && tempSinkHelper.m_OnDataChangedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // The helper is already out of the list when Unadvise runs; if
                                // Unadvise throws, the release branch is skipped, the connection
                                // point stays set, and the finally still frees the lock.
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adding the same delegate twice creates two helpers with two cookies, so the source calls
        /// it twice per event; each remove then takes out one of them, the earlier one in list
        /// order first.
        /// </summary>
        public event IDicomViewerEvents_OnDisplayChangedEventHandler OnDisplayChanged
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Init is reached only under the lock, so two threads adding their first
                        // handlers at once cannot both look up the connection point and replace
                        // each other's list.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // The delegate goes into m_OnDisplayChangedDelegate alone; the helper's other
                    // delegate fields stay at their defaults, which is what lets remove tell this
                    // event's helpers apart.
                    tempSinkHelper.m_OnDisplayChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            // Every entry in the list was added as a sink helper, so the cast back
                            // from ArrayList's object slots holds.
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_OnDisplayChangedDelegate != null) 
                                        && tempSinkHelper.m_OnDisplayChangedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    // Reached only once the list holds no helpers of any event, so
                                    // no sink of this provider is left advised on the connection
                                    // point when the wrapper's reference is dropped.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// A remove that matches nothing, for example a delegate never added or already removed,
        /// leaves the list, the connection point and every cookie unchanged and raises no error.
        /// </summary>
        public event IDicomViewerEvents_ImageReceivedEventHandler ImageReceived
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    // One helper per subscription rather than one shared sink, so each handler has
                    // its own cookie and can be unadvised without affecting the rest.
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Written while the lock is still held, so no remove on another thread can see
                    // this helper before both its cookie and its delegate are set.
                    tempSinkHelper.m_ImageReceivedDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    // Testing the list rather than the connection point works because the two are
                    // set together by Init and nulled together on release.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_ImageReceivedDelegate != null) 
                                        && tempSinkHelper.m_ImageReceivedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // Nulling the field is what sends the next add to any event
                                    // through Init again, rather than advising on a released
                                    // wrapper.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The key events, this one included, use the same add and remove scheme as every other
        /// event; only the helper field that receives the delegate, m_KeyDownDelegate here,
        /// differs.
        /// </summary>
        public event IDicomViewerEvents_KeyDownEventHandler KeyDown
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Init is the only place the list is created, so it must run before the
                        // list Add further down; a non-null connection point means the list
                        // already exists.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_KeyDownDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // This count includes helpers of all events, not only KeyDown ones, which
                        // is why a value of one means the last subscription of any kind is going
                        // away.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_KeyDownDelegate != null) 
                                        && tempSinkHelper.m_KeyDownDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // Unadvise takes the cookie recorded at add time; the source uses
                                // it to drop this one helper among the sinks it holds.
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Nulled along with the connection point so the state returns
                                    // to what it was before the first add.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Nothing stops a handler from being added many times; N adds produce N helpers and N
        /// Advise calls, and N removes are needed to unadvise them all.
        /// </summary>
        public event IDicomViewerEvents_KeyPressEventHandler KeyPress
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                // All subscription changes for KeyPress and every other event wait on this
                // monitor, so an add here blocks while another thread is removing, say, a Click
                // handler.
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Assigned only to m_KeyPressDelegate; the KeyPress remove looks at that field
                    // alone.
                    tempSinkHelper.m_KeyPressDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            // Reading by index i is valid because nothing has been removed yet in
                            // this pass; the single RemoveAt is followed by break.
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_KeyPressDelegate != null) 
                                        && tempSinkHelper.m_KeyPressDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                // Example: one KeyPress and one KeyUp handler give cnt 2 when the
                                // KeyPress handler is removed, so the connection point stays,
                                // since the KeyUp helper is still advised on it.
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The steps keep the same order as the other events: look up the connection point if
        /// needed, advise, record cookie and delegate, list the helper; remove reverses this by
        /// unlisting, unadvising and possibly releasing.
        /// </summary>
        public event IDicomViewerEvents_KeyUpEventHandler KeyUp
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // If the lookup inside Init throws, the connection point and list both
                        // stay null, the exception leaves this add, and the next add tries the
                        // lookup again.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_KeyUpDelegate = value;
                    // Listing the helper is what later lets remove and the teardown find its
                    // cookie; a helper advised but not listed could not be unadvised by this
                    // class.
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    // After Dispose has run the list is null as well, so removing a handler then
                    // does nothing.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_KeyUpDelegate != null) 
                                        && tempSinkHelper.m_KeyUpDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The search ends at the first helper whose KeyUp delegate equals
                                // value, so further equal entries stay subscribed.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Each Click subscription costs one Advise call on the source and one helper object kept
        /// alive by the list until it is removed or torn down.
        /// </summary>
        public event IDicomViewerEvents_ClickEventHandler Click
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Reached on the first subscription to any event, not only Click; after
                        // that every event's add reuses the same connection point.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Holding the delegate in a listed helper keeps it reachable, so the handler
                    // stays alive for as long as it is subscribed.
                    tempSinkHelper.m_ClickDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    // Read under the lock, so another thread's remove cannot null the list between
                    // this test and the loop.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Equals, not reference identity: any delegate equal to the one added,
                            // same method and target, is enough to remove it.
                            if (((tempSinkHelper.m_ClickDelegate != null) 
                                        && tempSinkHelper.m_ClickDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    // Runs at most once per connection point, because the fields
                                    // are nulled right after and the next add looks up a fresh
                                    // one.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removing a DblClick handler can end the connection entirely when it is the last helper
        /// of any event, so later subscriptions to other events go through Init again.
        /// </summary>
        public event IDicomViewerEvents_DblClickEventHandler DblClick
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    // Init is the only way a null connection point becomes set again, so every add
                    // carries this test.
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    // Advise runs under the lock, so a slow call into the source here delays every
                    // other add or remove on this provider.
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_DblClickDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Example: a list holding a Click, a DblClick and a MouseUp helper gives
                        // cnt 3; the DblClick match at index 1 is unlisted and unadvised, the list
                        // drops to two entries, and the connection point stays.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_DblClickDelegate != null) 
                                        && tempSinkHelper.m_DblClickDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Leaves the list null rather than empty, which is what the
                                    // null checks in remove and the teardown rely on.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// As set up by this add, a helper carries one delegate, m_MouseDownDelegate here, so each
        /// helper serves one event and one handler.
        /// </summary>
        public event IDicomViewerEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // After the last handler of any event was removed, this is where a fresh
                        // connection point is looked up through the container kept since
                        // construction.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    // The cookie goes straight onto the helper so sink and cookie travel together
                    // in the list.
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_MouseDownDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Taken under the lock, so the count matches the list the loop reads.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_MouseDownDelegate != null) 
                                        && tempSinkHelper.m_MouseDownDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    // Comes after Unadvise because a released wrapper can no
                                    // longer be called; swapping the two would leave the last sink
                                    // advised on the source.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// A MouseMove remove never touches helpers of other events even if they hold the same
        /// delegate object, because only m_MouseMoveDelegate is compared.
        /// </summary>
        public event IDicomViewerEvents_MouseMoveEventHandler MouseMove
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Init also replaces the list with a new empty one; that loses nothing
                        // because a null connection point only occurs together with a null list.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // This is the field the MouseMove remove compares later; a handler stored in
                    // any other field could not be removed through this event.
                    tempSinkHelper.m_MouseMoveDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // The null test keeps Equals from being called on a missing delegate
                            // for helpers of other events.
                            if (((tempSinkHelper.m_MouseMoveDelegate != null) 
                                        && tempSinkHelper.m_MouseMoveDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // With both fields null, a later remove for any event sees the
                                    // null list and returns at once.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// When other handlers exist, adding a MouseUp handler reuses the open connection point, so
        /// only Advise and the list change.
        /// </summary>
        public event IDicomViewerEvents_MouseUpEventHandler MouseUp
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    // Checked under the lock, so the test and Init act as one step with respect to
                    // other threads.
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    // Until this returns the helper is not listed, so no remove can read its
                    // cookie before it is set.
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_MouseUpDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // A null list means the connection was never opened or has been closed;
                        // neither case needs any work.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_MouseUpDelegate != null) 
                                        && tempSinkHelper.m_MouseUpDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                // cnt is one only when this MouseUp helper was the sole entry, so
                                // no other event is still subscribed when the connection point
                                // goes.
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Add and remove never look inside the handler beyond Equals; its delegate type only
        /// decides which helper field holds it.
        /// </summary>
        public event IDicomViewerEvents_QueryRequestEventHandler QueryRequest
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // The first subscription of any kind on this provider triggers the
                        // connection point lookup here.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Kept on the helper, the object that was advised to the source; the provider
                    // itself holds no QueryRequest delegate.
                    tempSinkHelper.m_QueryRequestDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // The loop walks the shared list, so helpers of other events are visited
                        // and passed over by the null test below.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_QueryRequestDelegate != null) 
                                        && tempSinkHelper.m_QueryRequestDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Releasing the connection point ends every event's connection
                                    // at once; any later add, for QueryRequest or another event,
                                    // finds both fields null and re-runs Init.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Handlers added here run when the source calls the helper advised for them; the accessors
        /// below only manage that registration.
        /// </summary>
        public event IDicomViewerEvents_EventReportEventHandler EventReport
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Init uses the container cast at construction; a null container fails
                        // here, at the first add, rather than in the constructor.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // The helper now pairs the EventReport delegate with its cookie, the two
                    // pieces remove needs.
                    tempSinkHelper.m_EventReportDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    // A missing list makes this remove a no-op, as for every other event.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Delegate Equals compares whole invocation lists, so a multicast
                            // delegate matches only an equal multicast delegate, not one of its
                            // parts.
                            if (((tempSinkHelper.m_EventReportDelegate != null) 
                                        && tempSinkHelper.m_EventReportDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Needed here: continuing after RemoveAt would skip the entry that
                                // moved into index i and read past the shortened list.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Handlers of this event and of AssociationRequest2 sit in separate helper fields, so
        /// removing one never unsubscribes the other.
        /// </summary>
        public event IDicomViewerEvents_AssociationRequestEventHandler AssociationRequest
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // The connection opens lazily; until some handler is added, the source is
                        // not asked for its connection point at all.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Set after the cookie and both before the list add, so a listed helper always
                    // has its delegate and cookie in place.
                    tempSinkHelper.m_AssociationRequestDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // One count serves as both the loop bound and the last-helper test below.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_AssociationRequestDelegate != null) 
                                        && tempSinkHelper.m_AssociationRequestDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // Passes the cookie of the helper just unlisted, so the source
                                // drops exactly that sink and keeps the others.
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same subscription scheme as the other events, with the handler kept in
        /// m_ActionCompleteDelegate.
        /// </summary>
        public event IDicomViewerEvents_ActionCompleteEventHandler ActionComplete
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Without this, the Advise below would run on a null connection point
                        // after a full release.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    // A failing HRESULT from Advise surfaces as an exception; the finally still
                    // releases the lock, and the unlisted helper is simply dropped.
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_ActionCompleteDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Read while locked, so no add can grow the list during the scan.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_ActionCompleteDelegate != null) 
                                        && tempSinkHelper.m_ActionCompleteDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    // Only the removal of the very last helper gets here; earlier
                                    // removals leave the connection point in place.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Independent of ImageReceived: each has its own helper field, and a handler for one is
        /// not matched by a remove for the other.
        /// </summary>
        public event IDicomViewerEvents_ImageReceivedAsyncEventHandler ImageReceivedAsync
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Skipped when handlers of any event are already subscribed, since the
                        // connection point is then set.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Written into m_ImageReceivedAsyncDelegate, the field the remove below
                    // compares.
                    tempSinkHelper.m_ImageReceivedAsyncDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // A helper holding a different ImageReceivedAsync delegate fails
                            // Equals and is passed over, so the search goes on to later entries.
                            if (((tempSinkHelper.m_ImageReceivedAsyncDelegate != null) 
                                        && tempSinkHelper.m_ImageReceivedAsyncDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // From here on a remove for any event returns early and an add
                                    // starts afresh through Init.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// One helper and one Advise per subscription, as for every event of the provider.
        /// </summary>
        public event IDicomViewerEvents_NormalisedReceivedEventHandler NormalisedReceived
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Runs under the monitor this add holds, so it never overlaps with a
                        // remove or the teardown.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // The helper keeps the handler reachable for as long as it stays listed.
                    tempSinkHelper.m_NormalisedReceivedDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // The count covers helpers of all events; a value of one means this
                        // removal empties the list.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_NormalisedReceivedDelegate != null) 
                                        && tempSinkHelper.m_NormalisedReceivedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // Unlisting and Unadvise both happen before the lock is released,
                                // so other threads never see a listed helper the source has
                                // already dropped.
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// DrawStart, DrawEnd and DrawEnd2 are separate events with separate helper fields; each
        /// add and remove pair touches only its own.
        /// </summary>
        public event IDicomViewerEvents_DrawStartEventHandler DrawStart
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Reached on the first add of any event, or the first after a release.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // The new helper's other delegate fields stay unset, so no other event's
                    // remove will match it.
                    tempSinkHelper.m_DrawStartDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Read once before the loop; RemoveAt below changes the list's count, but
                        // break ends the loop at once.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_DrawStartDelegate != null) 
                                        && tempSinkHelper.m_DrawStartDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    // Released under the lock, so a concurrent add waits, then
                                    // finds the connection point null and re-initializes.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adding and then removing the same DrawEnd delegate restores the earlier state; if it was
        /// the only subscription, the connection point is released as well.
        /// </summary>
        public event IDicomViewerEvents_DrawEndEventHandler DrawEnd
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // The same null test as every add, so Init never runs while a connection
                        // is open.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Stored in m_DrawEndDelegate; DrawEnd2 handlers go in a different field and
                    // are not matched here.
                    tempSinkHelper.m_DrawEndDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // The first equal delegate in list order wins, so helpers added
                            // earlier are found first.
                            if (((tempSinkHelper.m_DrawEndDelegate != null) 
                                        && tempSinkHelper.m_DrawEndDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One removal per call, matching the one helper created per add.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Follows the shared scheme, with m_VerifyReceivedDelegate holding the handler.
        /// </summary>
        public event IDicomViewerEvents_VerifyReceivedEventHandler VerifyReceived
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Also recreates the shared list, so nothing from an earlier connection
                        // carries over.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Paired with the cookie just stored, this is the value the VerifyReceived
                    // remove compares against.
                    tempSinkHelper.m_VerifyReceivedDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // A null VerifyReceived field marks a helper of another event, which
                            // is skipped.
                            if (((tempSinkHelper.m_VerifyReceivedDelegate != null) 
                                        && tempSinkHelper.m_VerifyReceivedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Exits after unadvising one helper; repeated removes are needed
                                // to drop further equal subscriptions.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Each OnFrameChanging handler is advised separately and stays in the shared list until
        /// removed or torn down by Dispose or the finalizer.
        /// </summary>
        public event IDicomViewerEvents_OnFrameChangingEventHandler OnFrameChanging
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Looked up only when needed, so building the provider costs no call on
                        // the source until a handler is added.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // A field specific to this event, read only by this event's remove.
                    tempSinkHelper.m_OnFrameChangingDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // cnt goes stale once RemoveAt runs; after that it is used only for the
                        // last-helper test, where the pre-removal value is the one wanted.
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((tempSinkHelper.m_OnFrameChangingDelegate != null) 
                                        && tempSinkHelper.m_OnFrameChangingDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    // When this was the final helper, the wrapper is released and
                                    // the fields reset, returning the provider to its unconnected
                                    // state.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Kept apart from AssociationRequest by its own helper field,
        /// m_AssociationRequest2Delegate.
        /// </summary>
        public event IDicomViewerEvents_AssociationRequest2EventHandler AssociationRequest2
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Makes sure a connection point and list exist before the helper is
                        // advised and listed.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // The remove for this event compares this field and no other.
                    tempSinkHelper.m_AssociationRequest2Delegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // A null field means the helper belongs to another event,
                            // AssociationRequest included.
                            if (((tempSinkHelper.m_AssociationRequest2Delegate != null) 
                                        && tempSinkHelper.m_AssociationRequest2Delegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Stops at the first matching helper, so one AssociationRequest2
                                // subscription is undone per call.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Handlers here are added and removed independently of AssociationRequest and
        /// AssociationRequest2, though all three share one connection point.
        /// </summary>
        public event IDicomViewerEvents_AssociationClosedEventHandler AssociationClosed
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // A failure inside Init leaves both fields null, so a later add simply
                        // tries again.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Set before listing, so removes and the teardown never meet a listed helper
                    // without its delegate.
                    tempSinkHelper.m_AssociationClosedDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // The delegate field is tested first so Equals is never invoked on
                            // null.
                            if (((tempSinkHelper.m_AssociationClosedDelegate != null) 
                                        && tempSinkHelper.m_AssociationClosedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Setting the list to null, not just clearing it, keeps the
                                    // rule that list and connection point are both null or both
                                    // set.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The same advise-per-handler scheme, with the handler kept in m_ActionUpdateDelegate.
        /// </summary>
        public event IDicomViewerEvents_ActionUpdateEventHandler ActionUpdate
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Init runs only when no connection point is open.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // The ActionUpdate remove matches on this field later.
                    tempSinkHelper.m_ActionUpdateDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Helpers made for ActionComplete carry a different field and are
                            // skipped.
                            if (((tempSinkHelper.m_ActionUpdateDelegate != null) 
                                        && tempSinkHelper.m_ActionUpdateDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Keeps removal to one subscription and avoids indexing past the
                                // shrunken list.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Separate from DrawEnd; each has its own helper field and its own remove scan.
        /// </summary>
        public event IDicomViewerEvents_DrawEnd2EventHandler DrawEnd2
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Reopens the connection after a release, using the container held since
                        // construction.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Only m_DrawEnd2Delegate is set on this helper.
                    tempSinkHelper.m_DrawEnd2Delegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // The Equals match looks at the DrawEnd2 field alone.
                            if (((tempSinkHelper.m_DrawEnd2Delegate != null) 
                                        && tempSinkHelper.m_DrawEnd2Delegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Done after one removal.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same scheme as the other mouse events, with the handler kept in m_MouseWheelDelegate.
        /// </summary>
        public event IDicomViewerEvents_MouseWheelEventHandler MouseWheel
        {
            add
            {
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // The first handler of any kind triggers the lookup here.
                        this.Init();
                    }
                    tempSinkHelper = new IDicomViewerEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(((object)(tempSinkHelper)), out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // The MouseWheel remove compares this field.
                    tempSinkHelper.m_MouseWheelDelegate = value;
                    this.m_aEventSinkHelpers.Add(((object)(tempSinkHelper)));
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                int i;
                int cnt;
                IDicomViewerEvents_SinkHelper tempSinkHelper;
                Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        cnt = this.m_aEventSinkHelpers.Count;
                        for (i = 0; (i < cnt); i = (i + 1))
                        {
                            tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // The null test skips helpers of other events.
                            if (((tempSinkHelper.m_MouseWheelDelegate != null) 
                                        && tempSinkHelper.m_MouseWheelDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((cnt == 1))
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One subscription removed per call.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The shared teardown: under the same lock as add and remove, every helper still in the
        /// list is unadvised and the connection point is released, leaving both fields null.
        /// Errors are swallowed, since the source may already be gone when this runs.
        /// </summary>
        ~IDicomViewerEvents_EventProvider()
        {
            int i;
            int cnt;
            IDicomViewerEvents_SinkHelper tempSinkHelper;
            Monitor.Enter(this);
            try
            {
                // A null connection point means nothing is advised, because no handler was ever
                // added, all were removed, or Dispose already ran this; then there is nothing to
                // do.
                if ((this.m_ConnectionPoint != null))
                {
                    // The count serves as the loop bound; nothing is removed inside this loop, so
                    // indexing stays valid.
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < cnt); i = (i + 1))
                    {
                        tempSinkHelper = ((IDicomViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Cookies of helpers from every event go back to the source here,
                        // whichever accessor created them.
                        this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                    }
                    // Comes after all Unadvise calls, which still need the connection point.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception )
            {
            }
            finally
            {
                // Reached on every path, including after a caught exception.
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Runs the teardown now rather than waiting for the garbage collector; adding a handler
        /// afterwards opens a new connection through Init, since the teardown leaves the connection
        /// point null.
        /// </summary>
        public void Dispose()
        {
            // The destructor is the non-public instance method Finalize, so reflection with
            // NonPublic and Instance flags finds it; invoking it runs the lock, unadvise and
            // release on the calling thread.
            typeof(IDicomViewerEvents_EventProvider)
                .GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(this, null);
            // Stops the collector from running the finalizer later; a second Dispose still invokes
            // the teardown, which finds the connection point null and does nothing.
            System.GC.SuppressFinalize(this);
        }
    }
}
