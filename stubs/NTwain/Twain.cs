// Stand-in for the TWAIN library NTwain (vendor build) and the scanner: the session, its one
// data source and the events of a scan, written from the program's call sites.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using NTwain.Data;
using NTwain.Triplets;

namespace NTwain
{
    public enum SourceEnableMode
    {
        NoUI = 0,
        ShowUI = 1
    }

    public abstract class MessageLoopHook
    {
        internal IntPtr Handle { get; set; }
    }

    public class WindowsFormsMessageLoopHook : MessageLoopHook
    {
        public WindowsFormsMessageLoopHook(IntPtr hwnd)
        {
            Handle = hwnd;
        }
    }

    public class TwainException : Exception
    {
        public TwainException(string message) : base(message)
        {
        }
    }

    public class TransferReadyEventArgs : EventArgs
    {
        internal TransferReadyEventArgs()
        {
        }

        public bool CancelAll { get; set; }
    }

    public class TransferErrorEventArgs : EventArgs
    {
        internal TransferErrorEventArgs(ReturnCode code)
        {
            ReturnCode = code;
        }

        public ReturnCode ReturnCode { get; private set; }
    }

    /// <summary>
    /// One page. NativeData is a packed DIB (BITMAPINFOHEADER, palette, bits) in unmanaged memory
    /// that the session frees as soon as the DataTransferred handlers return.
    /// </summary>
    public class DataTransferredEventArgs : EventArgs
    {
        readonly byte[] dib;

        internal DataTransferredEventArgs(IntPtr nativeData, byte[] dib)
        {
            NativeData = nativeData;
            this.dib = dib;
        }

        public IntPtr NativeData { get; private set; }

        /// <summary>The same image as a BMP file stream.</summary>
        public Stream GetNativeImageStream()
        {
            return new MemoryStream(Scanner.ToBmp(dib));
        }
    }

    public class CapabilityReader
    {
        public ContainerType ContainerType { get; private set; }
        public TWOneValue OneValue { get; private set; }

        public static CapabilityReader ReadValue(TWCapability capability)
        {
            CapabilityReader reader = new CapabilityReader();
            if (capability != null && capability.Value != null)
            {
                reader.ContainerType = ContainerType.OneValue;
                reader.OneValue = capability.Value;
            }
            return reader;
        }
    }

    /// <summary>
    /// A TWAIN session following the TWAIN state numbers: 2 created, 3 open, 4 source open,
    /// 5 enabled, 6 transfer ready, 7 transferring. Scan events are raised on the window's
    /// thread after Enable has returned; the state is back at 4 before SourceDisabled.
    /// </summary>
    public class TwainSession
    {
        readonly TWIdentity appId;
        DataSource source;
        IntPtr handle;
        SynchronizationContext context;
        int state = 2;
        int generation;

        public TwainSession(TWIdentity appId)
        {
            this.appId = appId;
        }

        public event EventHandler StateChanged;
        public event EventHandler<DataTransferredEventArgs> DataTransferred;
        public event EventHandler SourceDisabled;
        public event EventHandler<TransferReadyEventArgs> TransferReady;
        public event EventHandler<TransferErrorEventArgs> TransferError;

        public int State
        {
            get { return state; }
            private set
            {
                if (state == value)
                    return;
                state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public DataSource DefaultSource { get; set; }
        public DataSource CurrentSource { get; internal set; }

        public ReturnCode Open(MessageLoopHook hook)
        {
            if (State != 2)
                return ReturnCode.Failure;
            handle = hook == null ? IntPtr.Zero : hook.Handle;
            context = SynchronizationContext.Current;
            source = new DataSource(this);
            DefaultSource = source;
            State = 3;
            return ReturnCode.Success;
        }

        public ReturnCode Close()
        {
            if (State != 3)
                return ReturnCode.Failure;
            State = 2;
            return ReturnCode.Success;
        }

        public IEnumerable<DataSource> GetSources()
        {
            if (State >= 3)
                yield return source;
        }

        /// <summary>Drops to the given state at once; a scan in progress ends without events.</summary>
        public void ForceStepDown(int targetState)
        {
            if (targetState >= State)
                return;
            if (State >= 5)
                generation++;
            State = Math.Max(2, targetState);
        }

        internal void SetState(int value)
        {
            State = value;
        }

        void Post(IntPtr hwnd, Action action)
        {
            Control control = Control.FromHandle(hwnd != IntPtr.Zero ? hwnd : handle);
            if (control != null && control.IsHandleCreated)
                control.BeginInvoke(action);
            else if (context != null)
                context.Post(o => action(), null);
            else
                ThreadPool.QueueUserWorkItem(o => action());
        }

        /// <summary>
        /// The time the scanner takes to feed the next page. Each page is posted to the window only
        /// when it is over, from another thread, so the window's queue runs empty between pages and
        /// its message loop reads keys and clicks and paints there, as it does with a real scanner.
        /// </summary>
        const int FeedMilliseconds = 40;

        /// <summary>Posts the batch's next step once the next page has been fed.</summary>
        void PostNext(Batch b)
        {
            System.Threading.Tasks.Task.Delay(FeedMilliseconds).ContinueWith(t => Post(b.Hwnd, () => Step(b)));
        }

        /// <summary>ShowUI: the driver's dialog is its settings file; it ends with no transfer.</summary>
        internal void ShowUI(Scanner scanner, IntPtr hwnd)
        {
            scanner.ApplySettings();
            State = 5;
            int batch = generation;
            Post(hwnd, () =>
            {
                if (batch == generation)
                    Disable();
            });
        }

        internal void StartBatch(Scanner scanner, List<string> pages, IntPtr hwnd)
        {
            int value;
            Batch batch = new Batch
            {
                Scanner = scanner,
                Pages = pages,
                Generation = generation,
                Hwnd = hwnd,
                BitDepth = scanner.TryGet(CapabilityId.ICapBitDepth, out value) ? value : 24,
                XDpi = scanner.TryGet(CapabilityId.ICapXResolution, out value) ? value : 200,
                YDpi = scanner.TryGet(CapabilityId.ICapYResolution, out value) ? value : 200,
                Limit = scanner.TryGet(CapabilityId.CapXferCount, out value) ? value : -1
            };
            // The transfer count holds for one pass only.
            scanner.Set(CapabilityId.CapXferCount, -1);
            scanner.Report(Scanner.BlankCountId, scanner.BlankPageCount);
            State = 5;
            PostNext(batch);
        }

        void Step(Batch b)
        {
            if (b.Generation != generation)
                return;
            if (b.Next >= b.Pages.Count || (b.Limit > 0 && b.Delivered >= b.Limit))
            {
                Disable();
                return;
            }
            int pageNumber = ++b.Next;
            byte[] dib = null;
            bool blank = false;
            bool failed = false;
            try
            {
                dib = Scanner.ScanPage(b.Pages[pageNumber - 1], b.BitDepth, b.XDpi, b.YDpi, ref b.LastSize, out blank);
            }
            catch (Exception)
            {
                failed = true;
            }
            if (!failed && blank && b.Scanner.RemoveBlankPages)
            {
                b.Blanks++;
                b.Scanner.Report(Scanner.BlankCountId, b.Scanner.BlankPageCount + b.Blanks);
                PostNext(b);
                return;
            }

            State = 6;
            TransferReadyEventArgs ready = new TransferReadyEventArgs();
            TransferReady?.Invoke(this, ready);
            if (b.Generation != generation)
                return;
            if (ready.CancelAll)
            {
                Disable();
                return;
            }

            ReturnCode error = failed ? ReturnCode.Failure : ReturnCode.Success;
            if (b.Scanner.TransferError != ReturnCode.Success && pageNumber == Math.Max(1, b.Scanner.TransferErrorPage))
                error = b.Scanner.TransferError;
            if (error != ReturnCode.Success)
            {
                // A failure ends the pass here; a cancel still closes the source normally.
                State = 4;
                TransferError?.Invoke(this, new TransferErrorEventArgs(error));
                if (error == ReturnCode.Cancel && b.Generation == generation && State == 4)
                    SourceDisabled?.Invoke(this, EventArgs.Empty);
                return;
            }

            State = 7;
            IntPtr native = Marshal.AllocHGlobal(dib.Length);
            try
            {
                Marshal.Copy(dib, 0, native, dib.Length);
                b.Delivered++;
                DataTransferred?.Invoke(this, new DataTransferredEventArgs(native, dib));
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
            if (b.Generation != generation)
                return;
            State = 6;
            PostNext(b);
        }

        void Disable()
        {
            State = 4;
            SourceDisabled?.Invoke(this, EventArgs.Empty);
        }

        class Batch
        {
            internal Scanner Scanner;
            internal List<string> Pages;
            internal int Generation;
            internal IntPtr Hwnd;
            internal int BitDepth;
            internal int XDpi;
            internal int YDpi;
            internal int Limit;
            internal int Next;
            internal int Delivered;
            internal int Blanks;
            internal Size LastSize = new Size(1700, 2200);
        }
    }

    /// <summary>The one source: the scanner "Torviza ScanWizard DI (TWAIN)".</summary>
    public class DataSource
    {
        readonly TwainSession session;
        Scanner scanner;

        internal DataSource(TwainSession session)
        {
            this.session = session;
            DGControl = new DGControl(this);
            Capabilities = new Capabilities(this);
        }

        public string Name
        {
            get { return "Torviza ScanWizard DI (TWAIN)"; }
        }

        public DGControl DGControl { get; private set; }
        public Capabilities Capabilities { get; private set; }

        /// <summary>The scanner while the source is open (state 4 and up), else null.</summary>
        internal Scanner Device
        {
            get { return session.State >= 4 ? scanner : null; }
        }

        /// <summary>The scanner while it can be negotiated with: open and not enabled (state 4).</summary>
        internal Scanner Idle
        {
            get { return session.State == 4 ? scanner : null; }
        }

        public ReturnCode Open()
        {
            if (session.State != 3)
                return ReturnCode.Failure;
            if (scanner == null)
                scanner = new Scanner();
            session.CurrentSource = this;
            session.SetState(4);
            return ReturnCode.Success;
        }

        public ReturnCode Close()
        {
            if (session.State != 4)
                return ReturnCode.Failure;
            session.SetState(3);
            return ReturnCode.Success;
        }

        /// <summary>
        /// NoUI scans the feeder: Failure when it holds no image (no paper), TwainException when
        /// the scanner's folder is missing. ShowUI re-reads the settings file and ends.
        /// </summary>
        public ReturnCode Enable(SourceEnableMode mode, bool modal, IntPtr windowHandle)
        {
            if (Idle == null)
                return ReturnCode.Failure;
            if (mode == SourceEnableMode.ShowUI)
            {
                session.ShowUI(scanner, windowHandle);
                return ReturnCode.Success;
            }
            List<string> pages = scanner.LoadPages();
            if (pages == null)
                throw new TwainException("Scanner folder not found: set GARTAVAN_SCANNER_DIR or the driver's InstallPath, with a Feeder folder in it.");
            if (pages.Count == 0)
                return ReturnCode.Failure;
            session.StartBatch(scanner, pages, windowHandle);
            return ReturnCode.Success;
        }
    }
}

namespace NTwain.Triplets
{
    public class DGControl
    {
        internal DGControl(DataSource source)
        {
            Capability = new Capability(source);
        }

        public Capability Capability { get; private set; }
    }

    /// <summary>Capability get/set; the vendor Mii* calls reach the same store.</summary>
    public class Capability
    {
        readonly DataSource source;

        internal Capability(DataSource source)
        {
            this.source = source;
        }

        public ReturnCode GetCurrent(TWCapability capability)
        {
            int value;
            if (source.Device == null || !source.Device.TryGet(capability.Capability, out value))
                return ReturnCode.Failure;
            capability.Value = TWOneValue.FromInt32(value);
            return ReturnCode.Success;
        }

        public ReturnCode MiiGet(TWCapability capability)
        {
            return GetCurrent(capability);
        }

        public ReturnCode MiiGetCurrent(TWCapability capability)
        {
            return GetCurrent(capability);
        }

        public ReturnCode Set(TWCapability capability)
        {
            if (source.Idle == null || capability.Value == null)
                return ReturnCode.Failure;
            return source.Idle.Set(capability.Capability, capability.Value.ToInt32());
        }

        public ReturnCode MiiSetCurrent(TWCapability capability)
        {
            return Set(capability);
        }
    }

    public class Capabilities
    {
        internal Capabilities(DataSource source)
        {
            ICapXResolution = new CapWrapper(source, CapabilityId.ICapXResolution);
            ICapYResolution = new CapWrapper(source, CapabilityId.ICapYResolution);
        }

        public CapWrapper ICapXResolution { get; private set; }
        public CapWrapper ICapYResolution { get; private set; }
    }

    public class CapWrapper
    {
        readonly DataSource source;
        readonly CapabilityId id;

        internal CapWrapper(DataSource source, CapabilityId id)
        {
            this.source = source;
            this.id = id;
        }

        public ReturnCode SetValue(TWFix32 value)
        {
            return source.Idle == null ? ReturnCode.Failure : source.Idle.Set(id, value.Whole);
        }
    }
}

namespace NTwain.Values
{
    // The program imports this namespace but uses nothing from it.
    internal static class Unused
    {
    }
}
