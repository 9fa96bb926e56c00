/*
 * Runs the main window of a camera capture application. It opens a camera taken from the camera
 * controller's list, shows preview frames from a processing worker on the live-view surface, and
 * hands each capture to that worker, either for saving or for a TWAIN host. A camera connects
 * through ReconnectToOldCamera or SelectCameraClick into SetCamera, which hooks the camera's
 * events, restores saved parameters and reopens the settings and info tool windows;
 * CameraOnDisposed and DisposeCamera undo this. The camera field is the shared state that most
 * handlers check for null, and handlers for events raised off the UI thread re-post themselves
 * with BeginInvoke before touching it. The lock state is kept in core settings and also as a
 * marker prefix inside the encrypted stored password, and settings are written to disk when the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Controls;
using Mars.Common.Exeptions;
using Mars.Common.Logging;
using Mars.Common.Tools;
using Mars.inPhoto.Core;
using Mars.inPhoto.Core.Controls;
using Mars.inPhoto.Core.Interfaces;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.Core.Processors;
using Mars.inPhoto.Core.Protection;
using Mars.inPhoto.PS3;
using Mars.inPhoto.PSShared;

namespace Mars.inPhoto.PS.Gui {
	/// <summary>
	/// Implements IMainForm and ICommonStatusBarForm, so MainFormController, which is constructed
	/// with this form, can query its sizes, button states and status labels through those
	/// interfaces.
	/// </summary>
	public class FormMain : Form, IMainForm, ICommonStatusBarForm
	{
		/// <summary>
		/// Static images are loaded once from resources embedded in the assembly of
		/// WindowsVistaRenderer and shared by every instance; the status image and the gradient
		/// become backgrounds in the constructor.
		/// </summary>
		private static readonly Image loadingImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.loading.png");
		private static readonly Image statusBarImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.status_image.png");
		private static readonly Image separatorImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.vertical_gradient.png");

		/// <summary>
		/// Controller of the main form
		/// </summary>
		private readonly MainFormController mainFormController;
		/// <summary>
		/// Window size minus the live-view surface size, measured right after InitializeComponent,
		/// so it reflects the designer layout before FormMain_Load applies the saved size.
		/// </summary>
		private readonly int widthWithoutPlayer;
		private readonly int heightWithoutPlayer;

		/// <summary>
		/// Currently open camera, or null when none. It is assigned only in SetCamera and cleared
		/// in SetCamera, ReconnectClick and CameraOnDisposed.
		/// </summary>
		private AbstractCamera camera;

		/// <summary>
		/// Current mode; capture buttons and CaptureToTwainClick use it.
		/// </summary>
		private ApplicationMode appMode;
		/// <summary>
		/// Mode the form started in. ChangeAppMode compares it with appMode to close a
		/// TWAIN-started session once the mode goes back to Standalone.
		/// </summary>
		private ApplicationMode startedMode;
		/// <summary>
		/// Holds the mode passed to CaptureImage until the asynchronous completion hands it to the
		/// worker.
		/// </summary>
		private ApplicationMode captureMode;
		private readonly WindowsVistaRenderer renderer = new WindowsVistaRenderer();
		private readonly Core.Properties.Settings coreSettings = Core.Properties.Settings.Default;
		private readonly Properties.Settings slrSettings = Properties.Settings.Default;
		/// <summary>
		/// Backing field for LockedMode. Assign through the property so the menus, the tool
		/// windows, the password marker and the core settings stay in step.
		/// </summary>
		private bool lockedMode;

		private ParametersForm cameraSettingsForm;

		/// <summary>
		/// Tells UpdateInterface which explanation to show in the status bar when no camera is
		/// open. CameraOnDisposed sets it when the user declines to retry, and each SetCamera call
		/// resets it to NO.
		/// </summary>
		private enum SHOW_CAMERA_ERROR
		{
			NO,
			INCORRECT_MODE,
			NOT_ENOUGH_DISK_SPACE
		}


		private SHOW_CAMERA_ERROR showCameraError = SHOW_CAMERA_ERROR.NO;

		private CameraInfoForm cameraInfoForm;
		/// <summary>
		/// Size of the last preview frame that arrived with image info; it stays empty until the
		/// first such frame.
		/// </summary>
		private System.Drawing.Size previewFrameSize;

		private readonly PS3.CameraController cameraController = new PS3.CameraController();

		/// <summary>
		/// Runs the processor chain built in ConfigureWorker. Its SyncRoot is locked while the
		/// rotation handlers change processor state.
		/// </summary>
		private readonly Core.Worker<AbstractCameraInfo, ImageInfo> worker = new Core.Worker<AbstractCameraInfo, ImageInfo>();

		/// <summary>
		/// Face detector
		/// </summary>
		private readonly FaceDetector<ImageInfo> faceDetector = new FaceDetector<ImageInfo>();

		private readonly RotateProcessor<ImageInfo> rotateProcessor = new RotateProcessor<ImageInfo>();

		private readonly DemoTextProcessor<ImageInfo> demoTextProcessor = new DemoTextProcessor<ImageInfo>();

		/// <summary>
		/// Recomputed in FormMain_Load and used there to derive MinimumSize.
		/// </summary>
		private System.Drawing.Size sizeWithoutPlayer;

		/// <summary>
		/// Backing delegate for FormActivated, raised from OnActivated.
		/// </summary>
		private EventHandler formActivated;

		/// <summary>
		/// Возвращеает true, если мы запущены из-под TWAIN
		/// </summary>
		private bool IsTwainMode { get { return appMode == ApplicationMode.Twain; } }

		/// <summary>
		/// For MainFormController only
		/// </summary>
		public event EventHandler FormActivated
		{
			// MethodImplOptions.Synchronized makes add and remove lock on this instance, so
			// concurrent subscribe and unsubscribe calls do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { formActivated += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { formActivated -= value; }
		}

		/// <summary>
		/// Order matters here. The controls must exist before their sizes and header texts are
		/// read, and the camera controller's events are hooked last, after mainFormController
		/// exists, because their handlers lead to UpdateInterface, which calls into the controller.
		/// </summary>
		public FormMain()
		{
			InitializeComponent();

			widthWithoutPlayer = Width - liveViewSurface.Width;
			heightWithoutPlayer = Height - liveViewSurface.Height;

			Icon = Properties.Resources.inphotoid;
			trayIcon.Icon = Icon;

			// When the core FaceDetectionHelper setting is on, a separate FaceDetectorConfigure
			// window is shown modelessly next to the main form.
			if (Core.Properties.Settings.Default.FaceDetectionHelper)
			{
				Core.FaceDetectionConfigure.FaceDetectorConfigure fdConfigureForm = new Core.FaceDetectionConfigure.FaceDetectorConfigure();
				fdConfigureForm.Show();
			}


			slrSettings.PropertyChanged += SettingsOnPropertyChanged;

			btnCaptureTWAIN.HeaderText = Properties.Resources.Main_btnCaptureTWAIN;
			btnCaptureFile.HeaderText = Properties.Resources.Main_btnCaptureFile;

			btnRotateRight.HeaderText = Properties.Resources.Main_btnRotateRight;

			btnRotateLeft.HeaderText = Properties.Resources.Main_btnRotateLeft;

			btnCameraSettings.HeaderText = Properties.Resources.Main_btnCameraSettings;

			btnProcessingSettings.HeaderText = Properties.Resources.Main_btnFaceSettings;

			btnUpdateAeAf.HeaderText = Properties.Resources.Main_btnUpdateAeAf;

			// The initial lock state is inferred from whether the decrypted password contains the
			// locked-mode marker. FormMain_Load later overwrites it from coreSettings.LockedMode.
			string storedPassword = CryptServices.Decrypt(LockData.Password);
			LockedMode = storedPassword.Contains("[inPhoto_LOCKED_MODE]");

			mainMenu.Renderer = renderer;

			gradientPanel.BackgroundImage = separatorImage;
			statusStrip.BackgroundImage = statusBarImage;

			// Standalone until a TWAIN host calls SetTWAINStartedMode. startedMode copies it so
			// that later mode changes can be told apart from the start mode.
			appMode = ApplicationMode.Standalone;
			startedMode = appMode;

			mainFormController = new MainFormController(this);
			cameraController.NewCameraConnected += cameraController_NewCameraConnected;
			cameraController.NewCameraInit += cameraController_NewCameraInit;
			cameraController.NewOldCameraConnected += cameraController_NewOldCameraConnected;
			Resize += OnResize;
		}

		/// <summary>
		/// Caption and buttons follow the icon: Error gives OK with the error caption, Question
		/// gives Yes/No with the warning caption, and any other icon gives OK with the info
		/// caption. Callers that ask a question should compare the result with DialogResult.Yes.
		/// </summary>
		internal static DialogResult ShowMessage(string message, MessageBoxIcon type)
		{
			MessageBoxButtons buttons;
			string caption;

			switch (type)
			{
				case MessageBoxIcon.Error:
					buttons = MessageBoxButtons.OK;
					caption = Properties.Resources.Common_Error;
					break;

				case MessageBoxIcon.Question:
					caption = Properties.Resources.Common_Warning;
					buttons = MessageBoxButtons.YesNo;
					break;

				default:
					buttons = MessageBoxButtons.OK;
					caption = Properties.Resources.Common_Info;
					break;
			}
			return MessageBox.Show(message, caption, buttons, type);
		}

		/// <summary>
		/// TWAIN capture is enabled only in TWAIN mode with an open camera. A session started from
		/// TWAIN closes the window as soon as the mode returns to Standalone; a standalone start is
		/// never closed here.
		/// </summary>
		public void ChangeAppMode(ApplicationMode newMode)
		{
			appMode = newMode;
			btnCaptureTWAIN.Enabled = IsTwainMode && camera != null;
			mnuCameraCaptureToTWAIN.Enabled = btnCaptureTWAIN.Enabled;

			if ((startedMode == ApplicationMode.Twain) && (appMode == ApplicationMode.Standalone))
			{
				Close();
			}
		}

		/// <summary>
		/// The controller reads the settings of this application, not the core settings, through
		/// this interface member.
		/// </summary>
		IMainFormSettings IMainForm.Settings
		{
			get { return Properties.Settings.Default; }
		}

		/// <summary>
		/// Off the UI thread this only posts itself with BeginInvoke and returns before any control
		/// changes. enable=false disables everything. enable=true still keeps rotation off without
		/// a camera and TWAIN capture off outside TWAIN mode. With no camera, the status text is
		/// chosen from showCameraError and AE/AF update is forced off even when enable is true.
		/// </summary>
		public void UpdateInterface(bool enable)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<bool>(UpdateInterface), new object[] { enable });
				return;
			}
			SuspendLayout();

			var isConnected = camera != null;
			btnCameraSettings.Enabled = enable;
			btnCaptureTWAIN.Enabled = enable && IsTwainMode;
			btnCaptureFile.Enabled = enable;
			btnUpdateAeAf.Enabled = enable;
			btnRotateLeft.Enabled = enable && isConnected;
			btnRotateRight.Enabled = btnRotateLeft.Enabled;

			mnuCameraSettings.Enabled = enable;
			mnuCameraInfo.Enabled = enable;
			mnuCaptureTWAIN.Enabled = enable;
			// The rotation menu items copy btnRotateLeft, which already combines enable with the
			// camera being connected.
			mnuRotateLeft.Enabled = btnRotateLeft.Enabled;
			mnuRotateRight.Enabled = btnRotateLeft.Enabled;
			mnuRotationReset.Enabled = btnRotateLeft.Enabled;
			mnuCameraCaptureToTWAIN.Enabled = btnCaptureTWAIN.Enabled;

			if (!enable)
			{
				lblBattery.Text = string.Empty;
			}
			if (camera == null)
			{
				lblBattery.Text = string.Empty;

				 if (showCameraError == SHOW_CAMERA_ERROR.INCORRECT_MODE)
				{
					SetStatusText(Properties.Resources.Main_StatusIncorrectMode);
				}
				else if (showCameraError == SHOW_CAMERA_ERROR.NOT_ENOUGH_DISK_SPACE)
				{
					SetStatusText(Properties.Resources.Main_StatusNoFreeSpace);
				}
				else
				{
					SetStatusText(Properties.Resources.Main_NoCameraToolTip);
				}
				btnUpdateAeAf.Enabled = false;
			}
			else if (enable)
			{
				AfModeChanged(null, EventArgs.Empty);
			}

			// The common status bar is refreshed on every call, whether enabling or disabling.
			mainFormController.UpdateCommonStatusBar();

			ResumeLayout();
		}

		/// <summary>
		/// Marks both the start mode and the current mode as TWAIN; this is what later lets
		/// ChangeAppMode close the form on a switch to Standalone.
		/// </summary>
		public void SetTWAINStartedMode()
		{
			startedMode = ApplicationMode.Twain;
			appMode = ApplicationMode.Twain;
		}

		/// <summary>
		/// Toggles the info window and records the choice in InfoVisible. When closing, the
		/// location is saved before Close, and CameraInfoFormOnDisposed saves it again.
		/// </summary>
		private void CameraInfoClick(object sender, EventArgs e)
		{
			if (cameraInfoForm == null)
			{
				Properties.Settings.Default.InfoVisible = true;
				ShowCameraInfo();
			}
			else
			{
				Properties.Settings.Default.CameraInfoLocation = cameraInfoForm.Location;
				Properties.Settings.Default.InfoVisible = false;
				CloseCameraInfo();
			}
		}

		/// <summary>
		/// Toggles the settings window. SettingsVisible is set to true before ShowCameraSettings
		/// because that method refuses to open while the flag is false.
		/// </summary>
		private void CameraSettingsClick(object sender, EventArgs e)
		{
			if (cameraSettingsForm == null)
			{
				Properties.Settings.Default.SettingsVisible = true;
				ShowCameraSettings();
			}
			else
			{
				Properties.Settings.Default.CameraControlsLocation = cameraSettingsForm.Location;
				Properties.Settings.Default.SettingsVisible = false;
				CloseCameraSettings();
			}
		}

		/// <summary>
		/// For a modeless form shown with Show, Close leads to disposal, where
		/// CameraSettingsFormOnDisposed clears the field. A null field makes this a no-op.
		/// </summary>
		private void CloseCameraSettings()
		{
			if (cameraSettingsForm == null)
			{
				return;
			}
			cameraSettingsForm.Close();
		}

		/// <summary>
		/// Does nothing if the window already exists or SettingsVisible is false. The new form is
		/// owned by this window and receives the lock state and the current camera, which may be
		/// null.
		/// </summary>
		private void ShowCameraSettings()
		{
			if (cameraSettingsForm != null)
			{
				return;
			}

			if (!Properties.Settings.Default.SettingsVisible)
			{
				return;
			}
			cameraSettingsForm = new ParametersForm();

			cameraSettingsForm.Disposed += CameraSettingsFormOnDisposed;
			cameraSettingsForm.FormClosed += CameraSettingsFormOnFormClosed;

			cameraSettingsForm.Location = Properties.Settings.Default.CameraControlsLocation;
			cameraSettingsForm.SetLocked(LockedMode);
			cameraSettingsForm.SetCamera(camera);
			cameraSettingsForm.Show(this);
			mnuCameraSettings.Checked = true;
			btnCameraSettings.Checked = true;
		}

		/// <summary>
		/// A close by the user clears SettingsVisible so the window stays closed at the next
		/// connect. Any other close reason keeps the flag set so the window reopens.
		/// </summary>
		private static void CameraSettingsFormOnFormClosed(object sender, FormClosedEventArgs e)
		{
			Properties.Settings.Default.SettingsVisible = e.CloseReason != CloseReason.UserClosing;
		}

		/// <summary>
		/// Final cleanup for the settings window. It unhooks both handlers, remembers the window
		/// position, unchecks both toggles and clears the field so ShowCameraSettings can build a
		/// fresh form.
		/// </summary>
		private void CameraSettingsFormOnDisposed(object sender, EventArgs eventArgs)
		{
			if (cameraSettingsForm != null)
			{
				cameraSettingsForm.Disposed -= CameraSettingsFormOnDisposed;
				cameraSettingsForm.FormClosed -= CameraSettingsFormOnFormClosed;
				// A closed form must not get the camera's events any more.
				cameraSettingsForm.SetCamera(null);

				Properties.Settings.Default.CameraControlsLocation = cameraSettingsForm.Location;
			}
			mnuCameraSettings.Checked = false;
			btnCameraSettings.Checked = false;
			cameraSettingsForm = null;
		}

		private void CloseCameraInfo()
		{
			if (cameraInfoForm == null)
			{
				return;
			}
			cameraInfoForm.Close();
		}

		/// <summary>
		/// Unlike ShowCameraSettings, this does not consult InfoVisible; the callers check it
		/// themselves.
		/// </summary>
		private void ShowCameraInfo()
		{
			if (cameraInfoForm != null)
			{
				return;
			}

			cameraInfoForm = new CameraInfoForm();

			cameraInfoForm.Disposed += CameraInfoFormOnDisposed;
			cameraInfoForm.FormClosing += CameraInfoFormOnFormClosing;

			cameraInfoForm.Location = Properties.Settings.Default.CameraInfoLocation;
			cameraInfoForm.SetCamera(camera);
			cameraInfoForm.Show(this);
			mnuCameraInfo.Checked = true;
		}

		/// <summary>
		/// Same rule as for the settings window, but applied in FormClosing: only a close by the
		/// user clears InfoVisible.
		/// </summary>
		private static void CameraInfoFormOnFormClosing(object sender, FormClosingEventArgs e)
		{
			Properties.Settings.Default.InfoVisible = e.CloseReason != CloseReason.UserClosing;
		}

		/// <summary>
		/// Mirrors CameraSettingsFormOnDisposed for the info window: it unhooks the handlers, keeps
		/// the position, unchecks the menu item and clears the field.
		/// </summary>
		private void CameraInfoFormOnDisposed(object sender, EventArgs eventArgs)
		{
			if (cameraInfoForm != null)
			{
				cameraInfoForm.Disposed -= CameraInfoFormOnDisposed;
				cameraInfoForm.FormClosing -= CameraInfoFormOnFormClosing;

				Properties.Settings.Default.CameraInfoLocation = cameraInfoForm.Location;
			}
			mnuCameraInfo.Checked = false;

			cameraInfoForm = null;
		}

		/// <summary>
		/// Setting Exit before Close stops MainForm_FormClosing from turning this close into hiding
		/// in the tray.
		/// </summary>
		private void ExitClick(object sender, EventArgs e)
		{
			appMode = ApplicationMode.Exit;
			Close();
		}

		/// <summary>
		/// Поворот по часовой стрелке
		/// </summary>
		private void RotateRightClick(object sender, EventArgs e)
		{
			// The lock keeps the processors from changing while the worker uses them. The previous
			// face result is reset with every rotation change, so no detection from the old
			// orientation carries over.
			lock (worker.SyncRoot)
			{
				faceDetector.ResetResult();
				rotateProcessor.RotateRight();

				// сохранение настроек
				Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
			}
		}

		/// <summary>
		/// Поворот против часовой стрелки
		/// </summary>
		private void RotateLeftClick(object sender, EventArgs e)
		{
			// Same locking and reset as RotateRightClick, rotating the other way.
			lock (worker.SyncRoot)
			{
				faceDetector.ResetResult();
				rotateProcessor.RotateLeft();

				// сохранение настроек
				Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
			}
		}

		/// <summary>
		/// Возвращение вращения камеры в None
		/// </summary>
		private void RotationResetClick(object sender, EventArgs e)
		{
			// Returns the rotation to none under the same lock and stores the result as
			// LastRotation.
			lock (worker.SyncRoot)
			{
				faceDetector.ResetResult();
				rotateProcessor.ResetRotation();

				// сохранение настроек
				Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
			}
		}

		/// <summary>
		/// Only an OK result reapplies the detector options from core settings; Cancel leaves the
		/// face detector unchanged.
		/// </summary>
		private void OptionsClick(object sender, EventArgs e)
		{
			OptionPage pages = OptionPage.VoiceSettings | OptionPage.General | OptionPage.Processing |
							   OptionPage.LiveView | OptionPage.CaptureToFile | OptionPage.TWAIN;

			using (OptionsForm optionsForm = new OptionsForm(pages))
			{
				if (optionsForm.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				SetDetectorOptions();
			}
		}

		/// <summary>
		/// Forces the previous camera: ReconnectToOldCamera(true) looks for the camera saved in
		/// LastCamera when several are connected.
		/// </summary>
		private void ReconnectClick(object sender, EventArgs e)
		{
			DisposeCamera();
			// Cleared so that SetCamera opens the released camera again.
			camera = null;
			ReconnectToOldCamera(true);
		}

		private void AboutClick(object sender, EventArgs e)
		{
			using (AboutForm aboutForm = new AboutForm())
			{
				aboutForm.ShowDialog();
			}
		}

		/// <summary>
		/// When unlocked, this returns and the Admin dropdown opens normally. When locked, the
		/// dropdown is hidden until the entered password matches the stored one with its marker
		/// removed. A match unlocks and reopens the dropdown, a mismatch stays locked and shows an
		/// error, and Cancel changes nothing.
		/// </summary>
		private void AdminClick(object sender, EventArgs e)
		{
			if (!LockedMode)
			{
				return;
			}
			mnuAdmin.HideDropDown();
			using (FormPassword passwordForm = new FormPassword())
			{
				passwordForm.SetPasswordMode(false, CryptServices.Decrypt(LockData.Password));
				if (passwordForm.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				string storedPassword = CryptServices.Decrypt(LockData.Password);
				if (storedPassword.Contains("[inPhoto_LOCKED_MODE]"))
				{
					// The marker is removed from the front of the text, which is where the
					// LockedMode setter puts it.
					storedPassword = storedPassword.Substring("[inPhoto_LOCKED_MODE]".Length);
				}

				LockedMode = storedPassword != passwordForm.Password;
				if (LockedMode)
				{
					ShowMessage(Properties.Resources.Main_WrongPassword, MessageBoxIcon.Error);
				}
				else
				{
					mnuAdmin.ShowDropDown();
				}


			}
		}

		/// <summary>
		/// Stores the new password encrypted, then sets LockedMode to false. The setter decrypts it
		/// again, finds no marker and re-encrypts it, so the stored password stays unmarked.
		/// </summary>
		private void AdminPasswordClick(object sender, EventArgs e)
		{
			using (FormPassword passwordForm = new FormPassword())
			{
				passwordForm.SetPasswordMode(true, CryptServices.Decrypt(LockData.Password));
				if (passwordForm.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				LockData.Password = CryptServices.Encrypt(passwordForm.Password);
				LockedMode = false;
			}
		}

		/// <summary>
		/// If a non-empty password already exists, locking needs no dialog. Otherwise the user must
		/// set a non-empty password; on OK it is stored unlocked, then the recheck below finds it
		/// non-empty and locks. A cancelled dialog returns before the recheck.
		/// </summary>
		private void LockSettingsClick(object sender, EventArgs e)
		{
			string storedPassword = CryptServices.Decrypt(LockData.Password);

			if (storedPassword.Contains("[inPhoto_LOCKED_MODE]"))
			{
				storedPassword = storedPassword.Substring("[inPhoto_LOCKED_MODE]".Length);
			}

			if (!string.IsNullOrEmpty(storedPassword))
			{
				LockedMode = true;
				return;
			}
			using (FormPassword passwordForm = new FormPassword())
			{
				passwordForm.SetPasswordMode(true, CryptServices.Decrypt(LockData.Password));

				passwordForm.AllowEmptyPassword = false;
				if (passwordForm.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				LockData.Password = CryptServices.Encrypt(passwordForm.Password);
				LockedMode = false;
			}

			// повторная проверка - после установки пароля был нажат Cancel
			storedPassword = CryptServices.Decrypt(LockData.Password);
			if (storedPassword.Contains("[inPhoto_LOCKED_MODE]"))
			{
				storedPassword = storedPassword.Substring("[inPhoto_LOCKED_MODE]".Length);
			}

			if (!string.IsNullOrEmpty(storedPassword))
			{
				LockedMode = true;
			}
		}

		/// <summary>
		/// Restore is enabled only while the form is hidden (see MainForm_VisibleChanged), so
		/// double-clicking the tray icon of a visible window does nothing.
		/// </summary>
		private void RestoreToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (restoreToolStripMenuItem.Enabled)
			{
				Show();
			}
		}

		/// <summary>
		/// Builds the path from the product name with spaces removed, an underscore and the
		/// selected language id, in the executable's folder. For example, a product named Foo Bar
		/// with language en gives FooBar_en.chm. A missing file is reported with its full path.
		/// </summary>
		private void HelpContentClick(object sender, EventArgs e)
		{
			string helpFileName = AppInfo.ProductName.Replace(" ", string.Empty);
			helpFileName = helpFileName + '_' + Languages.SelectedLanguage.Id;
			helpFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + helpFileName + ".chm";

            if (File.Exists(helpFileName))
			{
				Help.ShowHelp(this, helpFileName);
			}
			else
			{
				ShowMessage(Properties.Resources.Main_NoHelpFile + " " + helpFileName, MessageBoxIcon.Information);
			}
		}

		private void ShowProcessingSettings()
		{
			mainFormController.ConfigureImageProcessor();
		}

		/// <summary>
		/// Closes each open form whose type, or a base type, carries AutoCloseFormAttribute,
		/// because inherit is true.
		/// </summary>
		private static void CloseAutoClosableForms()
		{
			foreach (Form form in Application.OpenForms)
			{
				if (!form.GetType().IsDefined(typeof(AutoCloseFormAttribute), true))
				{
					continue;
				}
				form.Close();
			}
		}

		/// <summary>
		/// These getters report the button states that UpdateInterface and ChangeAppMode last set,
		/// so the controller sees the same rules.
		/// </summary>
		public bool IsCaptureToTwainEnabled
		{
			get
			{
				return btnCaptureTWAIN.Enabled;
			}
		}

		public bool IsCaptureToFileEnabled
		{
			get
			{
				return btnCaptureFile.Enabled;
			}
		}

		public bool IsUpdateAeAfEnabled
		{
			get
			{
				return btnUpdateAeAf.Enabled;
			}
		}

		public bool IsCameraConnected
		{
			get
			{
				return camera != null;
			}
		}

		/// <summary>
		/// Stays empty until WorkerNewResult receives a frame that comes with image info.
		/// </summary>
		public Size LastPreviewFrameSize
		{
			get
			{
				return previewFrameSize;
			}
		}

		public Size LiveViewSize
		{
			get
			{
				return liveViewSurface.Size;
			}
		}

		/// <summary>
		/// Returns true at once when unlocked. When locked, it returns true only if the entered
		/// password matches the stored one without its marker; a wrong password shows an error, and
		/// Cancel returns false silently. A match does not clear LockedMode, so the next check asks
		/// again.
		/// </summary>
		public bool CheckPassword()
		{
			bool lockedMode = LockedMode;
			if (lockedMode)
			{
				using (FormPassword passwordForm = new FormPassword())
				{
					passwordForm.SetPasswordMode(false, CryptServices.Decrypt(LockData.Password));
					if (passwordForm.ShowDialog() == DialogResult.OK)
					{
						string storedPassword = CryptServices.Decrypt(LockData.Password);
						if (storedPassword.Contains("[inPhoto_LOCKED_MODE]"))
						{
							storedPassword = storedPassword.Substring("[inPhoto_LOCKED_MODE]".Length);
						}
						if (storedPassword != passwordForm.Password)
						{
							ShowMessage(Properties.Resources.Main_WrongPassword, MessageBoxIcon.Error);
						}
						else
						{
							lockedMode = false;
						}
					}
				}
			}
			return !lockedMode;
		}

		public void SetStatusText(string text)
		{
			txtStatusbar.Text = text;
		}

		/// <summary>
		/// Returns true without doing anything when no camera is open, and false once a capture has
		/// started. Completion arrives later in CameraOnCaptureCompleted, which removes the handler
		/// this call adds, so handlers do not pile up across captures.
		/// </summary>
		public bool CaptureImage(ApplicationMode mode)
		{
			if (camera == null)
			{
				return true;
			}
			captureMode = mode;
			ProgressControl.ShowProgressMessage(Properties.Resources.Main_Capturing);

			camera.CaptureCompleted += CameraOnCaptureCompleted;
			camera.Capture();
			return false;
		}

		/// <summary>
		/// Re-posted to the UI thread first. It then unsubscribes, closes the progress message,
		/// tells the controller the command is done, enables demo text (which the worker only has
		/// in demo mode) and passes the file and captureMode to the worker. With CloseOnCapture
		/// set, a true result from the worker closes the window.
		/// </summary>
		private void CameraOnCaptureCompleted(string fileName, Exception error)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new AbstractCamera.CaptureCompletedEventHandler(CameraOnCaptureCompleted), new object[] { fileName, error });
				return;
			}

			camera.CaptureCompleted -= CameraOnCaptureCompleted;
			ProgressControl.CloseProgressMessage();

			mainFormController.CommandCompleted();
			demoTextProcessor.IsEnabled = true;

			bool result = worker.ProcessCaptured(fileName, captureMode, this);

			if (coreSettings.CloseOnCapture)
			{
				if (result)
				{
					Close();
				}
			}
		}

		/// <summary>
		/// The setter hides the lock and password menu items while locked. It rewrites the stored
		/// password so it carries the marker exactly when locked: locking adds the marker only if
		/// absent, so locking twice never doubles it, and unlocking strips it. It then passes the
		/// state to open tool windows and writes coreSettings.LockedMode only when the value
		/// differs.
		/// </summary>
		private bool LockedMode
		{
			get { return lockedMode; }

			set
			{
				lockedMode = value;
				mnuLockSettings.Visible = !value;
				mnuAdminPassword.Visible = !value;

				string storedPassword = CryptServices.Decrypt(LockData.Password);
				if (lockedMode)
				{
					if (!storedPassword.Contains("[inPhoto_LOCKED_MODE]"))
					{
						storedPassword = "[inPhoto_LOCKED_MODE]" + storedPassword;
					}
				}
				else
				{
					if (storedPassword.Contains("[inPhoto_LOCKED_MODE]"))
					{
						storedPassword = storedPassword.Substring("[inPhoto_LOCKED_MODE]".Length);
					}
				}
				LockData.Password = CryptServices.Encrypt(storedPassword);

				if (cameraInfoForm != null)
				{
					cameraInfoForm.SetLocked(LockedMode);
				}
				if (cameraSettingsForm != null)
				{
					cameraSettingsForm.SetLocked(LockedMode);
				}

				if (coreSettings.LockedMode == value)
				{
					return;
				}

				coreSettings.LockedMode = value;
			}
		}

		/// <summary>
		/// The chooser is preselected with LastCamera. Cancel, or a selection that is not an
		/// AbstractCameraInfo, leaves the current camera unchanged.
		/// </summary>
		private void SelectCameraClick(object sender, EventArgs e)
		{
			AbstractCameraInfo cameraInfo;

			using (CameraSelectForm cameraSelectForm = new CameraSelectForm())
			{
				string prevCamera = Properties.Settings.Default.LastCamera;

				cameraSelectForm.SetController(cameraController, prevCamera);
				if (cameraSelectForm.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				cameraInfo = cameraSelectForm.SelectedCameraInfo as AbstractCameraInfo;
			}

			if (cameraInfo == null)
			{
				return;
			}

			SetCamera(cameraInfo);
		}

		/// <summary>
		/// With no cameras the interface is disabled. With one camera, that camera is used. With
		/// several, unforced takes the first; forced looks up LastCamera by ordinal name and falls
		/// back to the chooser. For example, with cameras A and B and B saved, forced gives B; with
		/// C saved, the dialog opens.
		/// </summary>
		private void ReconnectToOldCamera(bool bForcedPrevCamera)
		{
			var cameras = cameraController.CameraList.ToArray();

			if (cameras.Length == 0)
			{
				UpdateInterface(false);
				return;
			}

			var selectedCamera = cameras[0];

			if (cameras.Length > 1)
			{
				if (bForcedPrevCamera)
				{
					string prevCamera = Properties.Settings.Default.LastCamera;

					var cameraInfo = cameras.Where(ci => string.CompareOrdinal(ci.InternalName, prevCamera) == 0).FirstOrDefault();

					if (cameraInfo == null)
					{
						SelectCameraClick(this, EventArgs.Empty);
						return;
					}

					selectedCamera = cameraInfo;
				}

			}

			SetCamera(selectedCamera);
			// A camera that could not be opened leaves the interface disabled.
			UpdateInterface(camera != null);
		}

		/// <summary>
		/// Choosing the camera that is already open returns right after clearing showCameraError.
		/// Otherwise the old camera is released, the new one is obtained and wired up, saved
		/// parameters are sent to it, and the worker and tool windows are pointed at it; LastCamera
		/// is stored only after all of that. Exceptions other than MarsException propagate, with
		/// the progress message closed by finally.
		/// </summary>
		private void SetCamera(AbstractCameraInfo cameraInfo)
		{
			if (cameraInfo == null)
			{
				throw new ArgumentNullException("cameraInfo");
			}

			showCameraError = SHOW_CAMERA_ERROR.NO;

			if ((camera != null) && (camera.CameraInternalName == cameraInfo.InternalName))
			{
				return;
			}

			ProgressControl.ShowProgressMessage(Properties.Resources.Main_InitializingCamera);

			try
			{
				if (camera != null)
				{
					DisposeCamera();
					// Cleared so that a camera that can't be opened leaves no released one behind.
					camera = null;
				}

				camera = CameraController.GetCamera(cameraInfo);
				camera.Disposed += CameraOnDisposed;
				camera.ShootButtonPressed += CameraShootButtonPressed;

				// Hooked before any saved parameter is sent, so every change the camera reports
				// from here on reaches parametersData_PropertyChangedByCamera.
				camera.parametersData.PropertyChangedByCamera += parametersData_PropertyChangedByCamera;

				SetPreviousParamsToCamera();

				camera.ControlRecPause = Properties.Settings.Default.ControlRecPause;

				if (camera == null)
				{
					return;
				}

				string connected = string.Format("{0} {1}", Properties.Resources.Main_ConnectedTo, camera.CameraName);
				SetStatusText(connected);
				Log.Info(connected);
				worker.SetCamera(camera);
				// A settings window that is already open is pointed at the new camera rather than
				// recreated; a closed one opens only while SettingsVisible is set.
				if (Properties.Settings.Default.SettingsVisible)
				{
					if (cameraSettingsForm == null)
					{
						ShowCameraSettings();
					}
					else
					{
						cameraSettingsForm.SetCamera(camera);
					}
				}
				UpdateInterface(true);

				if (Properties.Settings.Default.InfoVisible)
				{
					if (cameraInfoForm == null)
					{
						ShowCameraInfo();
					}
					else
					{
						cameraInfoForm.SetCamera(camera);
					}
				}
				// Stored last, so a camera that fails during setup does not become the one
				// ReconnectToOldCamera prefers next time.
				Properties.Settings.Default.LastCamera = cameraInfo.InternalName;
			}
			catch (MarsException)
			{
				// if camera object initialized
				if (camera != null)
				{
					DisposeCamera();
				}
				else
				{
					UpdateInterface(false);
				}
			}
			finally
			{
				ProgressControl.CloseProgressMessage();
			}
		}


		/// <summary>
		/// Copies the camera's current parameter values into the CP settings so that
		/// SetPreviousParamsToCamera can restore them on the next connect. A camera released before
		/// the posted call runs is ignored. Resolution, Av, Tv and both compensations each have
		/// their own try block, so a getter that throws there skips only its own value.
		/// </summary>
		void parametersData_PropertyChangedByCamera(object sender, EventArgs e)
		{

			// throwed from cameraController and here get exception "The requested operation cannot be performed on a file with a user-mapped section open" 
			if (InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(parametersData_PropertyChangedByCamera),
						  new object[] { sender, e });
				return;
			}

			if (camera == null)
			{
				return;
			}

            Properties.Settings.Default.CPZoom = camera.parametersData.Zoom_Gui;
            Properties.Settings.Default.CPMeteringType = camera.parametersData.MeteringType_Gui;
            Properties.Settings.Default.CPImageQuality = camera.parametersData.ImageQuality_Gui;
            Properties.Settings.Default.CPWhiteBalance = camera.parametersData.WhiteBalance_Gui;
            Properties.Settings.Default.CPISOSpeed = camera.parametersData.ISOSpeed_Gui;
            Properties.Settings.Default.CPFocusingZone = camera.parametersData.FocusingZone_Gui;
            Properties.Settings.Default.CPFlashMode = camera.parametersData.FlashMode_Gui;


            try
            {
                Properties.Settings.Default.CPResolution = camera.parametersData.Resolution_Gui;
            } catch 
            {

            }

            try
            {
                Properties.Settings.Default.CPAV = camera.parametersData.Av_Gui;
            } catch   
            {
            }

            try
            {
                Properties.Settings.Default.CPTV = camera.parametersData.Tv_Gui;
            } catch 
            {

            }

            try
            {
                Properties.Settings.Default.CPExpComp = camera.parametersData.ExpComp_Gui;
            } catch 
            {
            }

            try
            {
                Properties.Settings.Default.CPFlashComp = camera.parametersData.FlashComp_Gui;
            }
            catch { }


        }
		/// <summary>
		/// Restoring is skipped while CPMeteringType holds no value, leaving the camera with its
		/// own settings. Otherwise all twelve saved values are sent in a fixed order, starting with
		/// zoom.
		/// </summary>
		private void SetPreviousParamsToCamera()
		{
			if (Properties.Settings.Default.CPMeteringType == "")
			{
				return;
			}

			camera.SetParam(ParametersData.ParametersId.Zoom, Properties.Settings.Default.CPZoom);
			camera.SetParam(ParametersData.ParametersId.MeteringType, Properties.Settings.Default.CPMeteringType);
			camera.SetParam(ParametersData.ParametersId.Resolution, Properties.Settings.Default.CPResolution);
			camera.SetParam(ParametersData.ParametersId.ImageQuality, Properties.Settings.Default.CPImageQuality);
			camera.SetParam(ParametersData.ParametersId.WhiteBalance, Properties.Settings.Default.CPWhiteBalance);
			camera.SetParam(ParametersData.ParametersId.ISOSpeed, Properties.Settings.Default.CPISOSpeed);
			camera.SetParam(ParametersData.ParametersId.FocusingZone, Properties.Settings.Default.CPFocusingZone);
			camera.SetParam(ParametersData.ParametersId.FlashMode, Properties.Settings.Default.CPFlashMode);
			camera.SetParam(ParametersData.ParametersId.Av, Properties.Settings.Default.CPAV);
			camera.SetParam(ParametersData.ParametersId.Tv, Properties.Settings.Default.CPTV);
			camera.SetParam(ParametersData.ParametersId.ExpComp, Properties.Settings.Default.CPExpComp);
			camera.SetParam(ParametersData.ParametersId.FlashComp, Properties.Settings.Default.CPFlashComp);
		}

		/// <summary>
		/// Connects automatically only when no camera is open, and without forcing the previous
		/// one, so a newly plugged-in camera never replaces the current camera.
		/// </summary>
		private void cameraController_NewCameraConnected(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(cameraController_NewCameraConnected), new [] { sender, e });
				return;
			}

			// if cammera is not selected may to search it
			if (camera == null)
			{
				ReconnectToOldCamera(false);
			}
		}

		/// <summary>
		/// The initialization notice is shown only while idle, so it never overwrites the
		/// connected-camera status text.
		/// </summary>
		private void cameraController_NewCameraInit(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(cameraController_NewCameraInit), new [] { sender, e });
				return;
			}

			if (camera == null)
			{
				SetStatusText(Properties.Resources.Main_NewCameraInit);
			}
		}

		/// <summary>
		/// Re-posted to the UI thread, because it shows a message box owned by the application.
		/// </summary>
		private void cameraController_NewOldCameraConnected(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(cameraController_NewOldCameraConnected), new object[] { sender, e });
				return;	
			}
			ShowMessage(Properties.Resources.Main_OldCameraConnected, MessageBoxIcon.Information);
		}


		/// <summary>
		/// The camera's own shoot button captures through the controller in the current appMode,
		/// the same path as CaptureToTwainClick.
		/// </summary>
		private void CameraShootButtonPressed(object sender, EventArgs eventArgs)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(CameraShootButtonPressed), new object[] { sender, eventArgs });
				return;
			}

			mainFormController.CaptureImage(appMode);
		}

		/// <summary>
		/// Unhooks what SetCamera attached, clears the preview and closes the tool windows, then
		/// reads CameraError from the same object. Fatal errors are only reported. For incorrect
		/// mode or no free disk space, OK retries through ReconnectClick, and Cancel records
		/// showCameraError so the status bar keeps explaining the cause. camera is cleared before
		/// UpdateInterface so the disabled state and message appear.
		/// </summary>
		private void CameraOnDisposed(object sender, EventArgs eventArgs)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(CameraOnDisposed), new object[] { sender, eventArgs });
				return;
			}

			camera.Disposed -= CameraOnDisposed;
			camera.ShootButtonPressed -= CameraShootButtonPressed;

			camera.parametersData.PropertyChangedByCamera -= parametersData_PropertyChangedByCamera;

			liveViewSurface.Image = null;

			DisposeCamera();
			bool reconnect = false;

			if ((camera != null) && (camera.CameraError == AbstractCamera.CAMERA_ERROR.FATAL_ERROR))
			{
				ShowMessage(Properties.Resources.Camera_FatalError, MessageBoxIcon.Error);
			}
			if ((camera != null) && (camera.CameraError == AbstractCamera.CAMERA_ERROR.INCORRECT_MODE))
			{
				string msg =
					camera.parametersData.IsManualExpositionSupport ? Properties.Resources.Main_IncorrectCameraModeExt : Properties.Resources.Main_IncorrectCameraMode;

				DialogResult dialogResult = MessageBox.Show(msg, Properties.Resources.Common_Error,
																MessageBoxButtons.OKCancel);

				if (dialogResult == DialogResult.OK)
				{
					reconnect = true;
				}
				else
				{
					showCameraError = SHOW_CAMERA_ERROR.INCORRECT_MODE;
				}
			}
			if ((camera != null) && (camera.CameraError == AbstractCamera.CAMERA_ERROR.NO_FREE_DISK_SPACE))
			{
				DialogResult dialogResult = MessageBox.Show(Properties.Resources.Main_NoFreeDiskSpace, Properties.Resources.Common_Error,
																MessageBoxButtons.OKCancel);

				if (dialogResult == DialogResult.OK)
				{
					reconnect = true;
				}
				else
				{
					showCameraError = SHOW_CAMERA_ERROR.NOT_ENOUGH_DISK_SPACE;
				}
			}
			camera = null;
			SetStatusText(string.Empty);
			UpdateInterface(false);
			if (reconnect)
			{
				ReconnectClick(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Releases the camera and closes both tool windows. It first records which windows were
		/// open and writes those flags back afterwards, so the windows' close handlers cannot
		/// change them; the info window position is kept unless it is empty. The camera field is
		/// left set, and callers clear it.
		/// </summary>
		private void DisposeCamera()
		{
			if (camera == null)
			{
				return;
			}
			camera.Dispose();

			bool fControlParamsVisible = cameraSettingsForm != null;
			bool fCameraVisible = cameraInfoForm != null;

			Point ptCameraInfoFormLocation = Point.Empty;

			if (fCameraVisible)
			{
				ptCameraInfoFormLocation = cameraInfoForm.Location;
			}

			if (cameraSettingsForm != null)
			{
				cameraSettingsForm.SetCamera(null);
			}
			CloseCameraSettings();

			if (cameraInfoForm != null)
			{
				cameraInfoForm.SetCamera(null);
			}
			CloseCameraInfo();

			ProgressControl.CloseProgressMessage();

			Properties.Settings.Default.SettingsVisible = fControlParamsVisible;
			Properties.Settings.Default.InfoVisible = fCameraVisible;
			if (fCameraVisible && (ptCameraInfoFormLocation != Point.Empty))
			{
				Properties.Settings.Default.CameraInfoLocation = ptCameraInfoFormLocation;
			}
		}

		/// <summary>
		/// Face detection runs only in the Corporate product, and only when detection, tracking and
		/// image processing are all on; for example, with tracking off it stays disabled even
		/// though detection is on.
		/// </summary>
		private void SetDetectorOptions()
		{
			if (AppInfo.Product != ProductType.Corporate)
			{
				faceDetector.IsEnabled = false;
				return;
			}
			faceDetector.FaceTrackingSpeed = coreSettings.FaceTrackingSpeed;
			faceDetector.IsEnabled = coreSettings.EnableFaceDetection &&
									 coreSettings.EnableFaceTracking && coreSettings.EnableImageProcessing;
		}

		private void CaptureToTwainClick(object sender, EventArgs e)
		{
			mainFormController.CaptureImage(appMode);
		}

		private void CaptureToFileClick(object sender, EventArgs e)
		{
			mainFormController.CaptureImage(ApplicationMode.Standalone);
		}

		/// <summary>
		/// Clone gives the surface its own Bitmap object, separate from the worker's frame. A frame
		/// without image info updates only the picture, not previewFrameSize or the status bar.
		/// </summary>
		private void WorkerNewResult(Bitmap previewframe, ImageInfo imageInfo)
		{
			liveViewSurface.Image = (Bitmap)previewframe.Clone();

			if (imageInfo == null)
			{
				return;
			}
			previewFrameSize = previewframe.Size;

			this.SafeInvoke(mainFormController.UpdateCommonStatusBar);
		}

		private void ZoomClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Startup work runs after the window first appears, under a wait cursor and a progress
		/// message: update check, voice events and the worker chain. A MarsException shows a fatal
		/// message and skips connecting; otherwise the previous camera is searched for without
		/// forcing.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{
			UseWaitCursor = true;
			ProgressControl.ShowProgressMessage(Properties.Resources.Main_Loading);

			try
			{
				mainFormController.CheckUpdate(true);
				mainFormController.SubscribeToVoiceEvents();

				ConfigureWorker();
				UseWaitCursor = false;
			}
			catch (MarsException)
			{
				MessageBox.Show(Properties.Resources.Main_FatalError);
				return;
			}
			finally
			{
				ProgressControl.CloseProgressMessage();
			}

			ReconnectToOldCamera(false);
		}

		/// <summary>
		/// Adds the processors in this order: rotation (restored from LastRotation, with Show and
		/// Detector modes), then the face detector in Corporate builds, then demo text in demo
		/// mode, set for captures only. NewResult is subscribed after the chain is complete.
		/// </summary>
		private void ConfigureWorker()
		{
			rotateProcessor.RotateFlip = Properties.Settings.Default.LastRotation;
			rotateProcessor.Mode = ProcessorMode.Show | ProcessorMode.Detector;
			worker.AddProcessor(rotateProcessor);

			if (AppInfo.Product == ProductType.Corporate)
			{
				SetDetectorOptions();
				worker.AddProcessor(faceDetector);
			}

			if (ProtectionStatus.DemoMode)
			{
				demoTextProcessor.Mode = ProcessorMode.Capture;

				demoTextProcessor.Text = string.Format(TxtRes.DemoText, AppInfo.ProductName);
				worker.AddProcessor(demoTextProcessor);
			}

			worker.NewResult += WorkerNewResult;
		}

		/// <summary>
		/// A user close becomes hiding to the tray only when HideToTray is on and Exit was not
		/// chosen. Closes for any other reason always go through.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.UserClosing)
			{
				return;
			}

			if (!coreSettings.HideToTray)
			{
				return;
			}

			if (appMode == ApplicationMode.Exit)
			{
				return;
			}
			e.Cancel = true;
			trayIcon.Visible = true;
			Hide();
		}

		/// <summary>
		/// Tries the save up to three times and sleeps 500 ms after each failure. i reaches 3 only
		/// when all three attempts failed, which shows an error; for example, a failure followed by
		/// a success breaks with i equal to 1 and no message.
		/// </summary>
		private static void SafeConfigSave()
		{
			bool repeat = false;

			int i = 0;
			for (; i < 3; i++)
			{
				repeat = false;
				try
				{
					Properties.Settings.Default.Save();
				}
				catch
				{
					Thread.Sleep(500);
					repeat = true;
				}

				if (!repeat)
				{
					break;
				}
			}

			if (i == 3)
			{
				ShowMessage(Properties.Resources.Main_ConfigSaveFailed, MessageBoxIcon.Error);
			}
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs while the child forms are still open, so the child-form flags saved reflect
			// what was open at close time.
			SaveSettings();

			// необходимо остановить прокрутку кадров из камеры, чтобы передать обработку этим потоком в чужой сурфейс
			// если эта строчка стоит в начале MainForm_FormClosing, то при ALt+F4 в консоли получается исключение
			// наверное, делегаты уже освобождены
			DisposeCamera();

			// Detaches the worker from the camera. Any exception during this shutdown step is
			// swallowed so ProgressControl.DeInit still runs.
			try
			{
				if (worker != null)
				{
					worker.SetCamera(null);
				}

				DisposeCamera();
			}
			catch
			{
			}

			// Pairs with ProgressControl.Init in FormMain_Load.
			ProgressControl.DeInit();
		}

		/// <summary>
		/// Records which tool windows are open and where; an empty position leaves the saved one in
		/// place. The controller then stores the main window's geometry, and everything is written
		/// through SafeConfigSave.
		/// </summary>
		private void SaveSettings()
		{
			bool fControlParamsVisible = cameraSettingsForm != null;

			Point ptControlParamsFormLocation = Point.Empty;

			if (fControlParamsVisible)
			{
				ptControlParamsFormLocation = cameraSettingsForm.Location;
			}


			bool fCameraVisible = cameraInfoForm != null;

			Point ptCameraInfoFormLocation = Point.Empty;

			if (fCameraVisible)
			{
				ptCameraInfoFormLocation = cameraInfoForm.Location;
			}

			Properties.Settings.Default.InfoVisible = fCameraVisible;
			if (fCameraVisible && (ptCameraInfoFormLocation != Point.Empty)) { 
			Properties.Settings.Default.CameraInfoLocation = ptCameraInfoFormLocation;
			}

			Properties.Settings.Default.SettingsVisible = fControlParamsVisible;

			if (fControlParamsVisible && (ptControlParamsFormLocation != Point.Empty)) { 
			Properties.Settings.Default.CameraControlsLocation = ptControlParamsFormLocation;
			}

			mainFormController.StoreWindowProperties();

			SafeConfigSave();

			Properties.Settings.Default.SettingsVisible = fControlParamsVisible;
		}

		/// <summary>
		/// The tray icon and the Restore item appear only while the form is hidden. Hiding notifies
		/// through UnmanagedUtilities.NotifyDSClose, closes the settings window while remembering
		/// it was open, and freezes the preview. Showing reopens the window if SettingsVisible is
		/// set and unfreezes the preview.
		/// </summary>
		private void MainForm_VisibleChanged(object sender, EventArgs e)
		{
			restoreToolStripMenuItem.Enabled = !Visible;
			trayIcon.Visible = restoreToolStripMenuItem.Enabled;

			if (!Visible)
			{
				UnmanagedUtilities.NotifyDSClose();
			}
			if (Visible)
			{
				if (camera != null)
				{
					ShowCameraSettings();
					camera.FreezePreview(false);
				}
			}
			else
			{
				if (camera != null)
				{
					bool isShown = cameraSettingsForm != null;
					CloseCameraSettings(); // снятие обработчиков с камеры
					Properties.Settings.Default.SettingsVisible = isShown; // актуализация состояния
					camera.FreezePreview(true);
				}
			}
		}

		/// <summary>
		/// The preview surface has a 320x240 minimum, and the form's minimum adds the area around
		/// it; for example, 200x150 of surrounding area gives 520x390. A saved location of (0,0)
		/// counts as unset and centres the form on the primary screen: a 1920-wide screen and an
		/// 800-wide form give X = 560. Negative coordinates are clamped to 0.
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			liveViewSurface.MinimumSize = new System.Drawing.Size(320, 240);
			sizeWithoutPlayer = new System.Drawing.Size(Width - liveViewSurface.Width, Height - liveViewSurface.Height);

			MinimumSize = sizeWithoutPlayer + liveViewSurface.MinimumSize;

			informantCountdown.Initialize();

			Text = AppInfo.ProductName;
			if (ProtectionStatus.DemoMode)
			{
				Text = Text + " - " + TxtRes.DemoMode;
			}
			trayIcon.Text = Text;

			Point point = Properties.Settings.Default.MainLocation;
			if (point.IsEmpty)
			{
				Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
				point.X = (screenBounds.Width - Width) / 2;
				point.Y = (Screen.PrimaryScreen.Bounds.Height - Height) / 2;
			}

			if (point.X < 0)
			{
				point.X = 0;
			}
			if (point.Y < 0)
			{
				point.Y = 0;
			}
			Location = point;

			Size = Properties.Settings.Default.MainSize;
			WindowState = Properties.Settings.Default.MainWindowState;

			Point controlsLocation = Properties.Settings.Default.CameraControlsLocation;
			// Tool windows with no saved position start at the main window's location.
			if (controlsLocation.IsEmpty)
			{
				Properties.Settings.Default.CameraControlsLocation = point;
			}
			if (Properties.Settings.Default.CameraInfoLocation.IsEmpty)
			{
				Properties.Settings.Default.CameraInfoLocation = point;
			}
			LockedMode = coreSettings.LockedMode;

			ProgressControl.Init(liveViewSurface);
		}

		private void ProcessingSettingsClick(object sender, EventArgs e)
		{
			ShowProcessingSettings();
		}

		private void FaceSettingsClick(object sender, EventArgs e)
		{
			ShowProcessingSettings();
		}

		/// <summary>
		/// Builds an error report that carries the application's config file list and shows it in a
		/// modal dialog.
		/// </summary>
		private void ErrorReportClick(object sender, EventArgs e)
		{
			var cfgFiles = new List<string>(AppInfo.ConfigFiles);
			var errorReport = new ErrorReport(AppInfo.ProductName, null, cfgFiles, null, false);
			using (ErrorReportDialog report = new ErrorReportDialog(errorReport))
			{
				report.ShowDialog();
			}
		}

		private void AfModeChanged(object sender, EventArgs eventArgs)
		{
		}

		private void AeModeChanged(object sender, EventArgs e)
		{
		}

		private void UpdateAeAfClick(object sender, EventArgs e)
		{
			UpdateAeAf();
		}

		/// <summary>
		/// Requires an open camera. UpdateInterface keeps btnUpdateAeAf disabled while camera is
		/// null, so the button path does not reach this without one.
		/// </summary>
		public void UpdateAeAf()
		{
			camera.UpdateAeAf();
		}

		private void SettingsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		private void CheckForUpdatesClick(object sender, EventArgs e)
		{
			mainFormController.CheckUpdate(false);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Base handling runs first, then FormActivated is raised for MainFormController.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (formActivated != null)
			{
				formActivated(this, e);
			}
		}

		/// <summary>
		/// The preview is frozen while the window is minimized and resumes on any other window
		/// state.
		/// </summary>
		private void FormMain_SizeChanged(object sender, EventArgs e)
		{
			if (camera != null)
			{
				camera.FreezePreview(WindowState == FormWindowState.Minimized);
			}
		}

		/// <summary>
		/// Resets only this application's settings, not the core settings, and saves the defaults
		/// at once.
		/// </summary>
		public static void ResetOptions()
		{
			Properties.Settings.Default.Reset();
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// The controller recalculates the common status bar on every resize.
		/// </summary>
		private void OnResize(object sender, EventArgs e)
		{
			mainFormController.UpdateCommonStatusBar();
		}

		/// <summary>
		/// The preview is frozen during a drag resize; OnResizeEnd resumes it after storing the
		/// window geometry.
		/// </summary>
		private void OnResizeBegin(object sender, EventArgs e)
		{
			if (camera != null)
			{
				camera.FreezePreview(true);
			}
		}

		private void OnResizeEnd(object sender, EventArgs e)
		{
			mainFormController.StoreWindowProperties();
			if (camera != null)
			{
				camera.FreezePreview(false);
			}
		}

		/// <summary>
		/// Область информации о размере снимка
		/// </summary>
		public ToolStripItem ShotSizeStatus
		{
			get { return shotSizeStatusLabel; }
		}

		/// <summary>
		/// Область информации о размере кадра предпросмотра
		/// </summary>
		public ToolStripItem PreviewSizeStatus
		{
			get { return previewSizeStatusLabel; }
		}

		/// <summary>
		/// Область информации о текущем масштабе и масштабировании
		/// </summary>
		public ToolStripItem PreviewScaleStatus
		{
			get { return previewScaleStatusLabel; }
		}

		#region Дизайнер

		/// <summary>
		/// Disposes only the designer components; the camera is released earlier, in
		/// MainForm_FormClosed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.txtStatusbar = new System.Windows.Forms.ToolStripStatusLabel();
			this.lblBattery = new System.Windows.Forms.ToolStripStatusLabel();
			this.gradientPanel = new System.Windows.Forms.Panel();
			this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.systrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuProcessingSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.miFileFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCameraSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCameraInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCamera = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCameraCaptureToTWAIN = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCaptureTWAIN = new System.Windows.Forms.ToolStripMenuItem();
			this.miCameraFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
			this.mnuSelectCamera = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReconnect = new System.Windows.Forms.ToolStripMenuItem();
			this.miCameraFakeSeparator2 = new Mars.Common.Controls.FakeToolStripSeparator();
			System.Windows.Forms.ToolStripMenuItem mnuCameraLCDOn = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAdmin = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuLockSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAdminPassword = new System.Windows.Forms.ToolStripMenuItem();
			this.miFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
			this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpContent = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
			this.miCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuLiveView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRotateRight = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRotateLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRotationReset = new System.Windows.Forms.ToolStripMenuItem();
			this.shotSizeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.previewSizeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.previewScaleStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.informantCountdown = new Mars.inPhoto.Voice.InformantCountdownControl();
			this.btnUpdateAeAf = new Mars.Common.Controls.CommandLink();
			this.liveViewSurface = new Mars.Common.Controls.LiveViewSurface();
			this.btnProcessingSettings = new Mars.Common.Controls.CommandLink();
			this.btnCaptureFile = new Mars.Common.Controls.CommandLink();
			this.btnCameraSettings = new Mars.Common.Controls.CommandLink();
			this.btnRotateLeft = new Mars.Common.Controls.CommandLink();
			this.btnRotateRight = new Mars.Common.Controls.CommandLink();
			this.btnCaptureTWAIN = new Mars.Common.Controls.CommandLink();
			this.statusStrip.SuspendLayout();
			this.systrayMenu.SuspendLayout();
			this.mainMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip
			// 
			resources.ApplyResources(this.statusStrip, "statusStrip");
			this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtStatusbar,
            this.shotSizeStatusLabel,
            this.previewSizeStatusLabel,
            this.previewScaleStatusLabel,
            this.lblBattery});
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.ShowItemToolTips = true;
			this.statusStrip.TabStop = true;
			// 
			// txtStatusbar
			// 
			resources.ApplyResources(this.txtStatusbar, "txtStatusbar");
			this.txtStatusbar.BackColor = System.Drawing.Color.Transparent;
			this.txtStatusbar.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
			this.txtStatusbar.Name = "txtStatusbar";
			this.txtStatusbar.Spring = true;
			// 
			// lblBattery
			// 
			resources.ApplyResources(this.lblBattery, "lblBattery");
			this.lblBattery.BackColor = System.Drawing.Color.Transparent;
			this.lblBattery.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.lblBattery.Name = "lblBattery";
			// 
			// gradientPanel
			// 
			resources.ApplyResources(this.gradientPanel, "gradientPanel");
			this.gradientPanel.Name = "gradientPanel";
			// 
			// trayIcon
			// 
			resources.ApplyResources(this.trayIcon, "trayIcon");
			this.trayIcon.ContextMenuStrip = this.systrayMenu;
			this.trayIcon.DoubleClick += new System.EventHandler(this.RestoreToolStripMenuItemClick);
			// 
			// systrayMenu
			// 
			this.systrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.toolStripMenuItem1,
            this.closeToolStripMenuItem});
			this.systrayMenu.Name = "systrayMenu";
			resources.ApplyResources(this.systrayMenu, "systrayMenu");
			// 
			// restoreToolStripMenuItem
			// 
			this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
			resources.ApplyResources(this.restoreToolStripMenuItem, "restoreToolStripMenuItem");
			this.restoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreToolStripMenuItemClick);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.ExitClick);
			// 
			// dlgSaveFile
			// 
			resources.ApplyResources(this.dlgSaveFile, "dlgSaveFile");
			// 
			// mainMenu
			// 
			resources.ApplyResources(this.mainMenu, "mainMenu");
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuView,
            this.mnuCamera,
            this.mnuAdmin,
            this.miFakeSeparator1,
            this.mnuHelp,
            this.mnuLiveView});
			this.mainMenu.Name = "mainMenu";
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOptions,
            this.mnuProcessingSettings,
            this.miFileFakeSeparator1,
            this.mnuExit});
			this.mnuFile.Name = "mnuFile";
			resources.ApplyResources(this.mnuFile, "mnuFile");
			// 
			// mnuOptions
			// 
			this.mnuOptions.Name = "mnuOptions";
			resources.ApplyResources(this.mnuOptions, "mnuOptions");
			this.mnuOptions.Click += new System.EventHandler(this.OptionsClick);
			// 
			// mnuProcessingSettings
			// 
			this.mnuProcessingSettings.Name = "mnuProcessingSettings";
			resources.ApplyResources(this.mnuProcessingSettings, "mnuProcessingSettings");
			this.mnuProcessingSettings.Click += new System.EventHandler(this.ProcessingSettingsClick);
			// 
			// miFileFakeSeparator1
			// 
			this.miFileFakeSeparator1.Name = "miFileFakeSeparator1";
			resources.ApplyResources(this.miFileFakeSeparator1, "miFileFakeSeparator1");
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			resources.ApplyResources(this.mnuExit, "mnuExit");
			this.mnuExit.Click += new System.EventHandler(this.ExitClick);
			// 
			// mnuView
			// 
			this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCameraSettings,
            this.mnuCameraInfo});
			this.mnuView.Name = "mnuView";
			resources.ApplyResources(this.mnuView, "mnuView");
			// 
			// mnuCameraSettings
			// 
			this.mnuCameraSettings.Name = "mnuCameraSettings";
			resources.ApplyResources(this.mnuCameraSettings, "mnuCameraSettings");
			this.mnuCameraSettings.Click += new System.EventHandler(this.CameraSettingsClick);
			// 
			// mnuCameraInfo
			// 
			this.mnuCameraInfo.Name = "mnuCameraInfo";
			resources.ApplyResources(this.mnuCameraInfo, "mnuCameraInfo");
			this.mnuCameraInfo.Click += new System.EventHandler(this.CameraInfoClick);
			// 
			// mnuCamera
			// 
			this.mnuCamera.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCameraCaptureToTWAIN,
            this.mnuCaptureTWAIN,
            this.miCameraFakeSeparator1,
            this.mnuSelectCamera,
            this.mnuReconnect,
            this.miCameraFakeSeparator2,
            mnuCameraLCDOn});
			this.mnuCamera.Name = "mnuCamera";
			resources.ApplyResources(this.mnuCamera, "mnuCamera");
			// 
			// mnuCameraCaptureToTWAIN
			// 
			resources.ApplyResources(this.mnuCameraCaptureToTWAIN, "mnuCameraCaptureToTWAIN");
			this.mnuCameraCaptureToTWAIN.Name = "mnuCameraCaptureToTWAIN";
			this.mnuCameraCaptureToTWAIN.Click += new System.EventHandler(this.CaptureToTwainClick);
			// 
			// mnuCaptureTWAIN
			// 
			resources.ApplyResources(this.mnuCaptureTWAIN, "mnuCaptureTWAIN");
			this.mnuCaptureTWAIN.Name = "mnuCaptureTWAIN";
			this.mnuCaptureTWAIN.Click += new System.EventHandler(this.CaptureToTwainClick);
			// 
			// miCameraFakeSeparator1
			// 
			this.miCameraFakeSeparator1.Name = "miCameraFakeSeparator1";
			resources.ApplyResources(this.miCameraFakeSeparator1, "miCameraFakeSeparator1");
			// 
			// mnuSelectCamera
			// 
			this.mnuSelectCamera.Name = "mnuSelectCamera";
			resources.ApplyResources(this.mnuSelectCamera, "mnuSelectCamera");
			this.mnuSelectCamera.Click += new System.EventHandler(this.SelectCameraClick);
			// 
			// mnuReconnect
			// 
			this.mnuReconnect.Name = "mnuReconnect";
			resources.ApplyResources(this.mnuReconnect, "mnuReconnect");
			this.mnuReconnect.Click += new System.EventHandler(this.ReconnectClick);
			// 
			// miCameraFakeSeparator2
			// 
			this.miCameraFakeSeparator2.Name = "miCameraFakeSeparator2";
			resources.ApplyResources(this.miCameraFakeSeparator2, "miCameraFakeSeparator2");
			// 
			// mnuCameraLCDOn
			// 
			mnuCameraLCDOn.Name = "mnuCameraLCDOn";
			resources.ApplyResources(mnuCameraLCDOn, "mnuCameraLCDOn");
			// 
			// mnuAdmin
			// 
			this.mnuAdmin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.mnuAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLockSettings,
            this.mnuAdminPassword});
			this.mnuAdmin.Name = "mnuAdmin";
			resources.ApplyResources(this.mnuAdmin, "mnuAdmin");
			this.mnuAdmin.Click += new System.EventHandler(this.AdminClick);
			// 
			// mnuLockSettings
			// 
			this.mnuLockSettings.Name = "mnuLockSettings";
			resources.ApplyResources(this.mnuLockSettings, "mnuLockSettings");
			this.mnuLockSettings.Click += new System.EventHandler(this.LockSettingsClick);
			// 
			// mnuAdminPassword
			// 
			resources.ApplyResources(this.mnuAdminPassword, "mnuAdminPassword");
			this.mnuAdminPassword.Name = "mnuAdminPassword";
			this.mnuAdminPassword.Click += new System.EventHandler(this.AdminPasswordClick);
			// 
			// miFakeSeparator1
			// 
			this.miFakeSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.miFakeSeparator1.Name = "miFakeSeparator1";
			resources.ApplyResources(this.miFakeSeparator1, "miFakeSeparator1");
			// 
			// mnuHelp
			// 
			this.mnuHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.mnuHelpContent,
            this.mnuFakeSeparator1,
            this.miCheckForUpdates,
            this.mnuAbout});
			resources.ApplyResources(this.mnuHelp, "mnuHelp");
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.Padding = new System.Windows.Forms.Padding(30, 10, 10, 10);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.HelpContentClick);
			// 
			// mnuHelpContent
			// 
			this.mnuHelpContent.Name = "mnuHelpContent";
			resources.ApplyResources(this.mnuHelpContent, "mnuHelpContent");
			this.mnuHelpContent.Click += new System.EventHandler(this.ErrorReportClick);
			// 
			// mnuFakeSeparator1
			// 
			this.mnuFakeSeparator1.Name = "mnuFakeSeparator1";
			resources.ApplyResources(this.mnuFakeSeparator1, "mnuFakeSeparator1");
			// 
			// miCheckForUpdates
			// 
			this.miCheckForUpdates.Name = "miCheckForUpdates";
			resources.ApplyResources(this.miCheckForUpdates, "miCheckForUpdates");
			this.miCheckForUpdates.Click += new System.EventHandler(this.CheckForUpdatesClick);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Name = "mnuAbout";
			resources.ApplyResources(this.mnuAbout, "mnuAbout");
			this.mnuAbout.Click += new System.EventHandler(this.AboutClick);
			// 
			// mnuLiveView
			// 
			this.mnuLiveView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRotateRight,
            this.mnuRotateLeft,
            this.mnuRotationReset});
			this.mnuLiveView.Name = "mnuLiveView";
			resources.ApplyResources(this.mnuLiveView, "mnuLiveView");
			// 
			// mnuRotateRight
			// 
			this.mnuRotateRight.Name = "mnuRotateRight";
			resources.ApplyResources(this.mnuRotateRight, "mnuRotateRight");
			this.mnuRotateRight.Click += new System.EventHandler(this.RotateRightClick);
			// 
			// mnuRotateLeft
			// 
			this.mnuRotateLeft.Name = "mnuRotateLeft";
			resources.ApplyResources(this.mnuRotateLeft, "mnuRotateLeft");
			this.mnuRotateLeft.Click += new System.EventHandler(this.RotateLeftClick);
			// 
			// mnuRotationReset
			// 
			this.mnuRotationReset.Name = "mnuRotationReset";
			resources.ApplyResources(this.mnuRotationReset, "mnuRotationReset");
			this.mnuRotationReset.Click += new System.EventHandler(this.RotationResetClick);
			// 
			// shotSizeStatusLabel
			// 
			resources.ApplyResources(this.shotSizeStatusLabel, "shotSizeStatusLabel");
			this.shotSizeStatusLabel.BackColor = System.Drawing.Color.Transparent;
			this.shotSizeStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.shotSizeStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.shotSizeStatusLabel.Name = "shotSizeStatusLabel";
			// 
			// previewSizeStatusLabel
			// 
			resources.ApplyResources(this.previewSizeStatusLabel, "previewSizeStatusLabel");
			this.previewSizeStatusLabel.BackColor = System.Drawing.Color.Transparent;
			this.previewSizeStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.previewSizeStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.previewSizeStatusLabel.Name = "previewSizeStatusLabel";
			// 
			// previewScaleStatusLabel
			// 
			resources.ApplyResources(this.previewScaleStatusLabel, "previewScaleStatusLabel");
			this.previewScaleStatusLabel.BackColor = System.Drawing.Color.Transparent;
			this.previewScaleStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.previewScaleStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.previewScaleStatusLabel.Name = "previewScaleStatusLabel";
			// 
			// informantCountdown
			// 
			resources.ApplyResources(this.informantCountdown, "informantCountdown");
			this.informantCountdown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.informantCountdown.Name = "informantCountdown";
			// 
			// btnUpdateAeAf
			// 
			resources.ApplyResources(this.btnUpdateAeAf, "btnUpdateAeAf");
			this.btnUpdateAeAf.Checked = false;
			this.btnUpdateAeAf.DescriptionText = "";
			this.btnUpdateAeAf.HeaderText = "Update AE/AF";
			this.btnUpdateAeAf.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
			this.btnUpdateAeAf.Name = "btnUpdateAeAf";
			this.btnUpdateAeAf.Click += new System.EventHandler(this.UpdateAeAfClick);
			// 
			// liveViewSurface
			// 
			resources.ApplyResources(this.liveViewSurface, "liveViewSurface");
			this.liveViewSurface.BackColor = System.Drawing.Color.Black;
			this.liveViewSurface.Image = null;
			this.liveViewSurface.IsAutoresizable = false;
			this.liveViewSurface.Name = "liveViewSurface";
			// 
			// btnProcessingSettings
			// 
			resources.ApplyResources(this.btnProcessingSettings, "btnProcessingSettings");
			this.btnProcessingSettings.Checked = false;
			this.btnProcessingSettings.DescriptionText = "";
			this.btnProcessingSettings.HeaderText = "Processing Settings";
			this.btnProcessingSettings.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
			this.btnProcessingSettings.Name = "btnProcessingSettings";
			this.btnProcessingSettings.Click += new System.EventHandler(this.FaceSettingsClick);
			// 
			// btnCaptureFile
			// 
			resources.ApplyResources(this.btnCaptureFile, "btnCaptureFile");
			this.btnCaptureFile.Checked = false;
			this.btnCaptureFile.DescriptionText = "";
			this.btnCaptureFile.HeaderText = "Capture to File";
			this.btnCaptureFile.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
			this.btnCaptureFile.Name = "btnCaptureFile";
			this.btnCaptureFile.Click += new System.EventHandler(this.CaptureToFileClick);
			// 
			// btnCameraSettings
			// 
			resources.ApplyResources(this.btnCameraSettings, "btnCameraSettings");
			this.btnCameraSettings.Checked = false;
			this.btnCameraSettings.DescriptionText = "";
			this.btnCameraSettings.HeaderText = "Camera Settings";
			this.btnCameraSettings.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
			this.btnCameraSettings.Name = "btnCameraSettings";
			this.btnCameraSettings.Click += new System.EventHandler(this.CameraSettingsClick);
			// 
			// btnRotateLeft
			// 
			resources.ApplyResources(this.btnRotateLeft, "btnRotateLeft");
			this.btnRotateLeft.Checked = false;
			this.btnRotateLeft.DescriptionText = "";
			this.btnRotateLeft.HeaderText = "Rotate Left";
			this.btnRotateLeft.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
			this.btnRotateLeft.Name = "btnRotateLeft";
			this.btnRotateLeft.Click += new System.EventHandler(this.RotateLeftClick);
			// 
			// btnRotateRight
			// 
			resources.ApplyResources(this.btnRotateRight, "btnRotateRight");
			this.btnRotateRight.Checked = false;
			this.btnRotateRight.DescriptionText = "";
			this.btnRotateRight.HeaderText = "Rotate Right";
			this.btnRotateRight.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
			this.btnRotateRight.Name = "btnRotateRight";
			this.btnRotateRight.Click += new System.EventHandler(this.RotateRightClick);
			// 
			// btnCaptureTWAIN
			// 
			resources.ApplyResources(this.btnCaptureTWAIN, "btnCaptureTWAIN");
			this.btnCaptureTWAIN.Checked = false;
			this.btnCaptureTWAIN.DescriptionText = "";
			this.btnCaptureTWAIN.HeaderText = "Capture to TWAIN";
			this.btnCaptureTWAIN.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
			this.btnCaptureTWAIN.Name = "btnCaptureTWAIN";
			this.btnCaptureTWAIN.Click += new System.EventHandler(this.CaptureToTwainClick);
			// 
			// FormMain
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.informantCountdown);
			this.Controls.Add(this.btnUpdateAeAf);
			this.Controls.Add(this.liveViewSurface);
			this.Controls.Add(this.gradientPanel);
			this.Controls.Add(this.btnProcessingSettings);
			this.Controls.Add(this.btnCaptureFile);
			this.Controls.Add(this.btnCameraSettings);
			this.Controls.Add(this.btnRotateLeft);
			this.Controls.Add(this.btnRotateRight);
			this.Controls.Add(this.btnCaptureTWAIN);
			this.Controls.Add(this.mainMenu);
			this.KeyPreview = true;
			this.MainMenuStrip = this.mainMenu;
			this.Name = "FormMain";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.ResizeBegin += new System.EventHandler(this.OnResizeBegin);
			this.ResizeEnd += new System.EventHandler(this.OnResizeEnd);
			this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
			this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.systrayMenu.ResumeLayout(false);
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.ComponentModel.IContainer components;

		private StatusStrip statusStrip;
		private CommandLink btnCaptureTWAIN;
		private CommandLink btnRotateRight;
		private CommandLink btnRotateLeft;
		private CommandLink btnCameraSettings;
		private Panel gradientPanel;
		private ToolStripStatusLabel txtStatusbar;
		private CommandLink btnCaptureFile;
		private NotifyIcon trayIcon;
		private ContextMenuStrip systrayMenu;
		private ToolStripMenuItem restoreToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripStatusLabel lblBattery;
		private SaveFileDialog dlgSaveFile;
		private CommandLink btnProcessingSettings;
		private LiveViewSurface liveViewSurface;
		private CommandLink btnUpdateAeAf;
		private MenuStrip mainMenu;
		private ToolStripMenuItem mnuFile;
		private ToolStripMenuItem mnuOptions;
		private ToolStripMenuItem mnuProcessingSettings;
		private FakeToolStripSeparator miFileFakeSeparator1;
		private ToolStripMenuItem mnuExit;
		private ToolStripMenuItem mnuView;
		private ToolStripMenuItem mnuCameraSettings;
		private ToolStripMenuItem mnuCamera;
		private ToolStripMenuItem mnuCaptureTWAIN;
		private ToolStripMenuItem mnuCameraCaptureToTWAIN;
		private FakeToolStripSeparator miCameraFakeSeparator1;
		private ToolStripMenuItem mnuSelectCamera;
		private ToolStripMenuItem mnuAdmin;
		private ToolStripMenuItem mnuLockSettings;
		private ToolStripMenuItem mnuAdminPassword;
		private FakeToolStripSeparator miFakeSeparator1;
		private ToolStripMenuItem mnuHelp;
		private ToolStripMenuItem mnuHelpContent;
		private ToolStripMenuItem mnuCameraInfo;
		private ToolStripMenuItem helpToolStripMenuItem;
		private FakeToolStripSeparator mnuFakeSeparator1;
		private ToolStripMenuItem miCheckForUpdates;
		private ToolStripMenuItem mnuAbout;
		private ToolStripMenuItem mnuLiveView;
		private ToolStripMenuItem mnuRotateRight;
		private ToolStripMenuItem mnuRotateLeft;
		private ToolStripMenuItem mnuRotationReset;
		private ToolStripMenuItem mnuReconnect;
		private FakeToolStripSeparator miCameraFakeSeparator2;

		private Voice.InformantCountdownControl informantCountdown;
		private ToolStripStatusLabel shotSizeStatusLabel;
		private ToolStripStatusLabel previewSizeStatusLabel;
		private ToolStripStatusLabel previewScaleStatusLabel;
		#endregion Дизайнер

		/// <summary>
		/// Read-only views of the window geometry, used by the controller through IMainForm.
		/// </summary>
		Point IMainForm.Location
		{
			get { return Location; }
		}

		Size IMainForm.Size
		{
			get { return Size; }
		}

		FormWindowState IMainForm.WindowState
		{
			get { return WindowState; }
		}
	}
}
