using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GartaVan.Tests
{
    /// <summary>
    /// Starts the program's main window once, as Program.Main does, on a UI thread of its own, with the
    /// scanner stand-in's folder (Feeder/ and scanner.ini) in a temporary directory. Tests act on the
    /// window through Ui (runs on the UI thread and waits) or Post (does not wait, for calls that open a
    /// modal dialog), and wait for results with WaitFor.
    /// </summary>
    public static class App
    {
        public static readonly string ScannerDir = Path.Combine(Path.GetTempPath(), "GartaVanTests", "Scanner");
        public static readonly string FeederDir = Path.Combine(ScannerDir, "Feeder");
        static mainForm window;

        public static mainForm Window
        {
            get
            {
                if (window == null)
                {
                    Directory.CreateDirectory(FeederDir);
                    Environment.SetEnvironmentVariable("GARTAVAN_SCANNER_DIR", ScannerDir);
                    var started = new ManualResetEvent(false);
                    Exception failure = null;
                    var ui = new Thread(() =>
                    {
                        try
                        {
                            window = new mainForm(new string[0]);
                            window.Shown += (s, e) => started.Set();
                            Application.Run(window);
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                            started.Set();
                        }
                    });
                    ui.SetApartmentState(ApartmentState.STA);
                    ui.IsBackground = true;
                    ui.Start();
                    Assert.True(started.WaitOne(60000), "the main window did not open");
                    Assert.Null(failure);
                }
                return window;
            }
        }

        public static T Ui<T>(Func<mainForm, T> action)
        {
            return (T)Window.Invoke(new Func<T>(() => action(window)));
        }

        public static void Ui(Action<mainForm> action)
        {
            Window.Invoke(new Action(() => action(window)));
        }

        public static void Post(Action<mainForm> action)
        {
            Window.BeginInvoke(new Action(() => action(window)));
        }

        public static void WaitFor(Func<mainForm, bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Clicks the control as the mouse does: a button-down and a button-up message through the
        /// window system's queue, so the message loop (and a modal dialog's loop) sees them as it
        /// sees a user's click. A click run through Invoke never returns to Mono's modal loop, which
        /// then misses that its dialog was hidden.
        /// </summary>
        public static void Click(Control control)
        {
            Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            System.Reflection.MethodInfo post = xplatUI.GetMethod("PostMessage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic,
                null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            Ui(w =>
            {
                IntPtr handle = control.Handle, point = (IntPtr)(2 << 16 | 2);
                post.Invoke(null, new object[] { handle, Enum.ToObject(msg, 0x201), (IntPtr)1, point });
                post.Invoke(null, new object[] { handle, Enum.ToObject(msg, 0x202), IntPtr.Zero, point });
            });
        }

        [System.Runtime.InteropServices.DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(IntPtr name);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")]
        static extern int XCloseDisplay(IntPtr display);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")]
        static extern IntPtr XDefaultRootWindow(IntPtr display);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")]
        static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")]
        static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr eventMask, ref XKeyEvent keyEvent);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")]
        static extern int XFlush(IntPtr display);

        /// <summary>Xlib's XKeyEvent, padded to the size of the XEvent union (24 longs).</summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24 * 8)]
        struct XKeyEvent
        {
            public int type;
            public IntPtr serial;
            public int send_event;
            public IntPtr display;
            public IntPtr window;
            public IntPtr root;
            public IntPtr subwindow;
            public IntPtr time;
            public int x, y, x_root, y_root;
            public uint state;
            public uint keycode;
            public int same_screen;
        }

        /// <summary>
        /// Presses and releases the key as the keyboard does: the X server queues a key press and a
        /// key release for the main window, which the message loop reads, as it reads a user's key,
        /// only when it has nothing else to run, and gives to the focused control; the form sees the
        /// key first (KeyPreview). A message posted through Mono's own queue would instead be run
        /// in turn with the calls posted to the window. When no control of the main window has the
        /// keyboard focus (Mono leaves none after some dialogs close), the window is given it first,
        /// as a user clicks into it.
        /// </summary>
        public static void Press(Keys key)
        {
            long keysym;
            switch (key)
            {
                case Keys.Escape: keysym = 0xff1b; break;
                case Keys.Space: keysym = 0x20; break;
                default: throw new ArgumentException("no keysym for " + key);
            }
            System.Reflection.MethodInfo getFocus = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
                .GetMethod("GetFocus", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            IntPtr window = Ui(w =>
            {
                Control focused = Control.FromHandle((IntPtr)getFocus.Invoke(null, null));
                if (focused == null || focused.FindForm() != w)
                {
                    w.Activate();
                    w.Focus();
                }
                return w.Handle;
            });
            Assert.True(Ui(w => (IntPtr)getFocus.Invoke(null, null)) != IntPtr.Zero, "no window has the keyboard focus");
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            Assert.True(display != IntPtr.Zero, "no X display");
            try
            {
                XKeyEvent e = new XKeyEvent
                {
                    display = display,
                    window = window,
                    root = XDefaultRootWindow(display),
                    x = 2, y = 2, x_root = 2, y_root = 2,
                    keycode = XKeysymToKeycode(display, (IntPtr)keysym),
                    same_screen = 1
                };
                // With no event mask, the event goes to the client that made the window: the program.
                e.type = 2;
                Assert.True(XSendEvent(display, window, false, IntPtr.Zero, ref e) != 0, "the key press was not sent");
                e.type = 3;
                Assert.True(XSendEvent(display, window, false, IntPtr.Zero, ref e) != 0, "the key release was not sent");
                XFlush(display);
            }
            finally
            {
                XCloseDisplay(display);
            }
        }

        /// <summary>Normal Scan with no advanced item (auto, repeat, sensors), chosen through the menus.</summary>
        public static void NormalMode()
        {
            Ui(w =>
            {
                Field<ToolStripMenuItem>("normalScanMenuItem").PerformClick();
                foreach (string name in new[] { "autoScanMenuItem", "repeatScanMenuItem", "HallSensorMenuItem", "AutoCoverSensorMenuItem" })
                    if (Field<ToolStripMenuItem>(name).Checked)
                        Field<ToolStripMenuItem>(name).PerformClick();
            });
        }

        /// <summary>A control or other private field of the main window (the designer's fields are private).</summary>
        public static T Field<T>(string name)
        {
            return (T)typeof(mainForm).GetField(name, System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(Window);
        }

        /// <summary>The open form of type T (a dialog the program showed), or null.</summary>
        public static T OpenForm<T>() where T : Form
        {
            return Ui(w =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T)
                        return (T)f;
                return null;
            });
        }

        /// <summary>Applies scanner.ini as the user does, through Scan Setup (the stand-in's driver dialog).</summary>
        public static void ScanSetup()
        {
            Ui(w => typeof(mainForm).GetMethod("scanSetupButton_Click", System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic).Invoke(w, new object[] { null, EventArgs.Empty }));
            WaitFor(w => Field<ToolStripSplitButton>("scanButton").Enabled);
        }

        /// <summary>Puts the pages into the scanner's feeder (and nothing else) and writes scanner.ini.</summary>
        public static void LoadFeeder(string ini, params System.Drawing.Bitmap[] pages)
        {
            Directory.CreateDirectory(FeederDir);
            foreach (string f in Directory.GetFiles(FeederDir))
                File.Delete(f);
            for (int i = 0; i < pages.Length; i++)
                pages[i].Save(Path.Combine(FeederDir, string.Format("page{0:D3}.png", i)));
            File.WriteAllText(Path.Combine(ScannerDir, "scanner.ini"), ini);
        }
    }
}
