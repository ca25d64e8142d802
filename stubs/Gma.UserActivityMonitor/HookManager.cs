// Stand-in for the Gma.UserActivityMonitor library that 002_iClass calls. Instead of a system-wide
// hook it follows WPF's InputManager, so it raises KeyDown for each key pressed and MouseMove for
// each mouse move while the program has the focus, with Windows Forms key codes and screen
// coordinates.
using System.Windows.Forms;
using System.Windows.Input;

namespace Gma.UserActivityMonitor
{
    public static class HookManager
    {
        private static System.Windows.Forms.KeyEventHandler keyDown;
        private static System.Windows.Forms.MouseEventHandler mouseMove;
        private static bool listening;

        public static event System.Windows.Forms.KeyEventHandler KeyDown
        {
            add { Listen(); keyDown += value; }
            remove { keyDown -= value; }
        }

        public static event System.Windows.Forms.MouseEventHandler MouseMove
        {
            add { Listen(); mouseMove += value; }
            remove { mouseMove -= value; }
        }

        private static void Listen()
        {
            if (!listening)
            {
                listening = true;
                InputManager.Current.PostProcessInput += OnInput;
            }
        }

        private static void OnInput(object sender, ProcessInputEventArgs e)
        {
            InputEventArgs input = e.StagingItem.Input;
            if (input.RoutedEvent == Keyboard.KeyDownEvent && input is System.Windows.Input.KeyEventArgs key)
            {
                Key pressed = key.Key == Key.System ? key.SystemKey : key.Key;
                keyDown?.Invoke(null, new System.Windows.Forms.KeyEventArgs((Keys)KeyInterop.VirtualKeyFromKey(pressed)));
            }
            else if (input.RoutedEvent == Mouse.MouseMoveEvent)
            {
                System.Drawing.Point position = Control.MousePosition;
                mouseMove?.Invoke(null, new System.Windows.Forms.MouseEventArgs(Control.MouseButtons, 0, position.X, position.Y, 0));
            }
        }
    }
}
