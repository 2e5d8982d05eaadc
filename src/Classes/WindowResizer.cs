/*
 * Lets a window without system chrome be resized and moved using thin handle elements. Both
 * switches key on the sender's Name, so the handles must be named right, bottom or bottomRight.
 * Any other sender gets a four-way cursor and no resize. A resize is a WM_SYSCOMMAND sent to the
 * window's handle, after which Windows runs its own sizing loop.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Fallout4ConfigTool.Classes
{
    /// <summary>
    /// Moves and resizes a window that has no system chrome, from handles named after the edge they sit on.
    /// </summary>
    public class WindowResizer
    {
        private const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// The sizing direction is added to this value, e.g. bottom-right gives 0xF000 + 8 =
        /// 0xF008.
        /// </summary>
        private const int SC_SIZE = 0xF000;
        private const int WMSZ_RIGHT = 2;
        private const int WMSZ_BOTTOM = 6;
        private const int WMSZ_BOTTOMRIGHT = 8;

        private readonly Window window;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public WindowResizer(Window window)
        {
            this.window = window;
        }

        public void displayResizeCursor(object sender)
        {
            switch (((FrameworkElement)sender).Name)
            {
                case "right":
                    window.Cursor = Cursors.SizeWE;
                    break;
                case "bottom":
                    window.Cursor = Cursors.SizeNS;
                    break;
                case "bottomRight":
                    window.Cursor = Cursors.SizeNWSE;
                    break;
                default:
                    window.Cursor = Cursors.SizeAll;
                    break;
            }
        }

        public void resetCursor()
        {
            // A null Cursor lets the element under the mouse pick its own cursor again.
            window.Cursor = null;
        }

        /// <summary>
        /// Hands the resize to Windows' own sizing loop, which returns once the mouse button is released.
        /// </summary>
        public void resizeWindow(object sender)
        {
            int edge;
            switch (((FrameworkElement)sender).Name)
            {
                case "right":
                    edge = WMSZ_RIGHT;
                    break;
                case "bottom":
                    edge = WMSZ_BOTTOM;
                    break;
                case "bottomRight":
                    edge = WMSZ_BOTTOMRIGHT;
                    break;
                default:
                    // Unknown senders return before any message is sent.
                    return;
            }
            SendMessage(new WindowInteropHelper(window).Handle, WM_SYSCOMMAND, (IntPtr)(SC_SIZE + edge), IntPtr.Zero);
        }

        public void dragWindow()
        {
            // DragMove throws unless the left mouse button is down, so call it from a press
            // handler.
            window.DragMove();
        }
    }
}
