// Stand-in for the Windows global mouse and keyboard hook the program used to watch for user activity
// (auto away, auto logout). Here it sees only the input the program itself receives: a message filter
// on the program's message loop raises OnMouseActivity and KeyDown for mouse moves, button downs and key downs.
using System.Windows.Forms;

namespace PelsaRel
{
    public class UserActivityHook : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_RBUTTONDOWN = 0x204;
        private const int WM_MBUTTONDOWN = 0x207;

        public event MouseEventHandler OnMouseActivity;
        public event KeyEventHandler KeyDown;

        public UserActivityHook()
        {
            Application.AddMessageFilter(this);
        }

        public void Stop()
        {
            Application.RemoveMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN)
            {
                if (KeyDown != null)
                {
                    KeyDown(this, new KeyEventArgs((Keys)(int)m.WParam | Control.ModifierKeys));
                }
            }
            else if (m.Msg == WM_MOUSEMOVE || m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN)
            {
                if (OnMouseActivity != null)
                {
                    int intClicks = m.Msg == WM_MOUSEMOVE ? 0 : 1;
                    OnMouseActivity(this, new MouseEventArgs(Control.MouseButtons, intClicks, Control.MousePosition.X, Control.MousePosition.Y, 0));
                }
            }
            return false;
        }
    }
}
