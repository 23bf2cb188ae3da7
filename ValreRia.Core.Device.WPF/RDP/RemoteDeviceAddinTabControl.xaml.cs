using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Navigation;
using ValreRia.Core.Device.Localization;
using ValreRia.Core.Device.RDP;

namespace ValreRia.Core.Device.RDP
{
    /// <summary>
    /// Simple UserControl that shows version and status information for NorroRa;
    /// Intended as extension-tab for DCTXClient
    /// </summary>
    public partial class RemoteDeviceAddinTabControl : UserControl
    {
        /// <summary>
        /// Invoked when user asked for showing logfile. Bool parameter indicates wether logfile
        /// should be opened in a text editor or folder should be loaded in explorer.
        /// </summary>
        public event EventHandler<bool> ShowLogFile;

        /// <summary>
        /// Invoked when user wants update installation immediately.
        /// </summary>
        public event EventHandler StartUpdate;

        /// <summary>
        /// Default constructor with no arguments is required for XAML construction
        /// </summary>
        public RemoteDeviceAddinTabControl() : base()
        {
            // The parameterized constructor chains here, so the named elements exist before it
            // sets their text.
            InitializeComponent();
        }

        /// <summary>
        /// Creates user control with information about current running version
        /// </summary>
        /// <param name="norroRaVersionString">version number from RemoteDeviceVersionString() of this dll.</param>
        /// <param name="norroRaDllLocation">file location of this dll to show in control</param>
        public RemoteDeviceAddinTabControl(string norroRaVersionString, string norroRaDllLocation = null) : this()
        {
            string filename = "NorroRa";
            try
            {
                // GetCallingAssembly is evaluated only when no location is passed, and it returns
                // the assembly that called this constructor. If GetFileName throws, for example on
                // invalid path characters, the "NorroRa" default is kept.
                filename = System.IO.Path.GetFileName(norroRaDllLocation ?? Assembly.GetCallingAssembly().Location);
            }
            catch { }

            // A null version shows the "unknown" text instead of formatting null into the message.
            tblVersion.Text = filename + " " + (norroRaVersionString == null ?
                RemoteDeviceAddin.AddinTabVersionUnknown : String.Format(RemoteDeviceAddin.AddinTabVersion_1Param, norroRaVersionString));
        }

        /// <summary>
        /// Updates the control to show device name and icon if a device is currently opened.
        /// </summary>
        /// <param name="deviceName">
        /// Name of connected remote device, e.g. "workstation01". If null control will be locked to "no device open"
        /// </param>
        /// <param name="deviceImage">
        /// Image of currently running device, or null if no image is available
        /// </param>
        public void SetOpenDevice(string deviceName, ImageSource deviceImage = null)
        {
            if (deviceName == null)
            {
                tblUsedDevice.Visibility = Visibility.Collapsed;
                tblNoDeviceOpen.Visibility = Visibility.Visible;
                imgDevice.Source = null;
            }
            else
            {
                tblNoDeviceOpen.Visibility = Visibility.Collapsed;
                runUsedDevice.Text = deviceName;
                tblUsedDevice.Visibility = Visibility.Visible;
                try { imgDevice.Source = deviceImage; }
                catch { imgDevice.Source = null; }
            }
        }

        /// <summary>
        /// Sets update progress to "completed" in the user control
        /// </summary>
        public void ShowUpdateCompleted()
        {
            // Other update messages stay as they are; this only adds the completed line.
            tblUpdateCompleted.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Updates the control to indicate ongoing update 
        /// </summary>
        /// <param name="toVersionString">version number the RemoteDevice gets updated to</param>
        public void SetUpdateInProgress(string toVersionString)
        {
            // A null version is ignored and the current update display stays unchanged. The same
            // rule applies to the other update setters.
            if (toVersionString == null) return;
            tblUpdateRunning.Text = String.Format(RemoteDeviceAddin.AddinTabUpdateRunning_1Param, toVersionString);
            SetVisibleUpdateControl(tblUpdateRunning);
        }

        /// <summary>
        /// Updates the control to indicate that a restart is required to continue downloading an update
        /// </summary>
        /// <param name="newVersionString">version number the RemoteDevice gets updated to</param>
        public void SetUpdateNeedsRestart(string newVersionString)
        {
            if (newVersionString == null) return;
            tblUpdateNeedsRestart.Text = String.Format(RemoteDeviceAddin.AddinTabUpdateNeedsRestart_1Param, newVersionString);
            SetVisibleUpdateControl(tblUpdateNeedsRestart);
        }

        /// <summary>
        /// Updates the control to indicate an error occured during update download
        /// </summary>
        /// <param name="newVersionString">version number the RemoteDevice gets updated to</param>
        public void SetUpdateErrorOccured(string newVersionString)
        {
            if (newVersionString == null) return;
            runUpdateError.Text = String.Format(RemoteDeviceAddin.AddinTabUpdateError_1Param, newVersionString);
            SetVisibleUpdateControl(tblUpdateError);
        }

        /// <summary>
        /// Updates the control to indicate that an update will be installed when device is closed
        /// </summary>
        /// <param name="toVersionString">version number the RemoteDevice gets updated to</param>
        public void ShowUpdateReady(string toVersionString)
        {
            if (toVersionString == null) return;
            tblUpdateReady.Text = String.Format(RemoteDeviceAddin.AddinTabUpdateReady_1Param, toVersionString);
            // This does not go through SetVisibleUpdateControl, so the ready row can appear
            // alongside a running, restart or error message.
            grdUpdateReady.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Cancels any ongoing message about the installation or download of an update.
        /// Usually done when a new update has become available.
        /// </summary>
        public void HideOngoingUpdateInfo()
        {
            // tblUpdateCompleted is left out here, so a "completed" message stays visible after
            // this call.
            foreach (UIElement elem in new UIElement[] { grdUpdateReady, tblUpdateError, tblUpdateNeedsRestart, tblUpdateRunning })
                elem.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Show visibleControl and makes all other update hint controls invisible.
        /// </summary>
        private void SetVisibleUpdateControl(UIElement visibleControl)
        {
            // If visibleControl is not one of these five elements, all of them end up collapsed
            // and nothing is shown.
            bool insertPassed = false;
            // Unlike HideOngoingUpdateInfo, this list includes tblUpdateCompleted, so any new
            // running, restart or error state replaces a "completed" message.
            foreach (UIElement elem in new UIElement[] { grdUpdateReady, tblUpdateError, tblUpdateNeedsRestart, tblUpdateRunning, tblUpdateCompleted })
                if (elem != visibleControl) elem.Visibility = Visibility.Collapsed;
                else insertPassed = true;
            if (insertPassed) visibleControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The XAML Loaded attribute refers to this handler, so it must stay while that attribute
        /// does.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void SeeLogFile_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // A plain click passes true, which opens the log file. Holding Shift passes false,
            // which opens the folder.
            OnShowLogFile(!(Keyboard.Modifiers == ModifierKeys.Shift));
        }

        private void btnUpdateNow_Click(object sender, RoutedEventArgs e)
        {
            // The ready row, and with it the button, is hidden before the event is raised, so the
            // same update cannot be started twice from this control.
            grdUpdateReady.Visibility = Visibility.Collapsed;
            OnStartUpdate();
        }

        protected void OnShowLogFile(bool openLogFile = true)
        {
            ShowLogFile?.Invoke(this, openLogFile);
        }

        protected void OnStartUpdate()
        {
            StartUpdate?.Invoke(this, new EventArgs());
        }
    }
}
