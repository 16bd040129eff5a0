// Replacement for the GlassLib library, which no package registry serves: only the members that
// GlassNotes calls, Dwm.Glass[window].Enabled and .Margins, doing the work through dwmapi.dll.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace GlassLib
{
    /// <summary>
    /// Desktop Window Manager effects for WPF windows.
    /// </summary>
    public static class Dwm
    {
        /// <summary>
        /// The glass frame of each window, looked up by the window.
        /// </summary>
        public static readonly GlassFrames Glass = new GlassFrames();

        [StructLayout(LayoutKind.Sequential)]
        internal struct MARGINS
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        [DllImport("dwmapi.dll", PreserveSig = false)]
        internal static extern void DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins);

        [DllImport("dwmapi.dll", PreserveSig = false)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DwmIsCompositionEnabled();
    }

    /// <summary>
    /// Hands out one glass frame per window, so that separate look-ups of a window share its state.
    /// </summary>
    public sealed class GlassFrames
    {
        private readonly ConditionalWeakTable<Window, GlassFrame> frames = new ConditionalWeakTable<Window, GlassFrame>();

        public GlassFrame this[Window window]
        {
            get { return frames.GetValue(window, w => new GlassFrame(w)); }
        }
    }

    /// <summary>
    /// The glass frame of one window: while Enabled, the frame extends into the window by Margins.
    /// </summary>
    public sealed class GlassFrame
    {
        private readonly Window window;
        private bool enabled;
        private Thickness margins;

        internal GlassFrame(Window window)
        {
            this.window = window;
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Apply(); }
        }

        /// <summary>
        /// In device-independent units; -1 on every side extends the glass over the whole window.
        /// </summary>
        public Thickness Margins
        {
            get { return margins; }
            set { margins = value; Apply(); }
        }

        private void Apply()
        {
            if (!enabled || !Dwm.DwmIsCompositionEnabled())
                return;

            IntPtr handle = new WindowInteropHelper(window).Handle;
            HwndSource source = HwndSource.FromHwnd(handle);
            if (source == null)
                return;

            // The Win32 background must be transparent for the glass behind it to show.
            source.CompositionTarget.BackgroundColor = Colors.Transparent;

            Matrix toDevice = source.CompositionTarget.TransformToDevice;
            Dwm.MARGINS pixels = new Dwm.MARGINS
            {
                Left = (int)Math.Round(margins.Left * toDevice.M11),
                Right = (int)Math.Round(margins.Right * toDevice.M11),
                Top = (int)Math.Round(margins.Top * toDevice.M22),
                Bottom = (int)Math.Round(margins.Bottom * toDevice.M22)
            };
            Dwm.DwmExtendFrameIntoClientArea(handle, ref pixels);
        }
    }
}
