using System;
using System.Windows.Forms;

namespace TalviZo
{
    public partial class MainForm : Form
    {
        private MainController _controller;

        public MainForm()
        {
            InitializeComponent();
            _controller = new MainController(this);
        }

        private void installButton_Click(object sender, EventArgs e)
        {
            _controller.FromMain_StartInstall();
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _controller.FromMain_Closing();
        }

        /// <summary>
        /// The controller calls in from a pool thread, so each change is marshalled to the UI
        /// thread.
        /// </summary>
        private void OnUiThread(Action action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        internal void FromController_ShowMainText(string message)
        {
            OnUiThread(() => mainTextLabel.Text = message);
        }

        internal void FromController_ShowInfoText(string message)
        {
            OnUiThread(() => infoTextLabel.Text = message);
        }

        internal void FromController_ShowStatusText(string message)
        {
            OnUiThread(() => statusTextLabel.Text = message);
        }

        internal void FromController_ShowProgress(int progress)
        {
            OnUiThread(() => progressBar.Value = progress);
        }

        internal void FromController_ExitButtonEnabled(bool enabled)
        {
            OnUiThread(() => exitButton.Enabled = enabled);
        }

        internal void FromController_InstallButtonEnabled(bool enabled)
        {
            OnUiThread(() => installButton.Enabled = enabled);
        }

        internal void FromController_ShowWorking()
        {
            OnUiThread(() => UseWaitCursor = true);
        }

        internal void FromController_HideWorking()
        {
            OnUiThread(() => UseWaitCursor = false);
        }
    }
}
