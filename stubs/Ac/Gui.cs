// Stand-in for the maker's Ac.Gui library (not served anywhere): a small progress window and a
// link launcher, with only the members this project's code calls.
using System.Diagnostics;
using System.Windows.Forms;

namespace Ac.Gui.Forms
{
    public static class Progress
    {
        private static Form _window;
        private static ProgressBar _bar;
        private static Button _cancel;
        private static bool _cancelHidden;

        public static bool IsShown => _window != null && _window.Visible;

        public static void Show(string caption, bool topMost)
        {
            if (_window == null)
            {
                _window = new Form { Width = 320, Height = 110, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false };
                _bar = new ProgressBar { Dock = DockStyle.Top };
                _cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
                _window.Controls.Add(_bar);
                _window.Controls.Add(_cancel);
            }
            _window.Text = caption;
            _window.TopMost = topMost;
            _cancel.Visible = !_cancelHidden;
            _window.Show();
            Application.DoEvents();
        }

        public static void ProgressMargue()
        {
            if (_bar != null)
                _bar.Style = ProgressBarStyle.Marquee;
        }

        public static void Hide()
        {
            _window?.Hide();
        }

        public static void HideCancelButton()
        {
            _cancelHidden = true;
            if (_cancel != null)
                _cancel.Visible = false;
        }
    }
}

namespace Ac.Gui.Controls
{
    public static class HttpLinkLauncher
    {
        /// <summary>Hands the link to the system's default handler.</summary>
        public static void OpenLink(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
