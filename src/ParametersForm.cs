/*
 * Shows one camera's shooting parameters in drop-down lists and a zoom track bar, and sends the
 * user's changes back to that camera through SetParam. SetCamera unhooks the previous camera,
 * subscribes to the new camera's PropertyChangedByCamera and Disposed events, fills the lists with
 * InitializeValues and then selects the current values with LoadProperty. The lists must be filled
 * before LoadProperty, because selections are looked up among the list items. Changes reported by
 * the camera re-run LoadProperty on the UI thread, and the isAcceptUserInput flag keeps those
 * loads from being echoed back to the camera.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mars.inPhoto.PSShared;

namespace Mars.inPhoto.PS.Gui
{
    public partial class ParametersForm : Form
    {
        /// <summary>
        /// Camera being edited, or null after SetCamera(null) or after that camera is disposed. The
        /// handlers dereference it only while isAcceptUserInput is true, and that flag becomes true
        /// only at the end of LoadProperty, which needs a camera.
        /// </summary>
        AbstractCamera theCamera;
        /// <summary>
        /// False while LoadProperty copies camera values into the controls, so the
        /// SelectedIndexChanged handlers do not send those same values back to the camera through
        /// SetParam, and while there is no camera to send to.
        /// </summary>
        bool isAcceptUserInput;

        public ParametersForm()
        {
            InitializeComponent();            
        }

        private void ParametersForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Safe to call repeatedly or with null. A null camera only detaches the form and leaves
        /// every handler inert.
        /// </summary>
        public void SetCamera(AbstractCamera camera)
        {
            if (theCamera != null)
            {
                // Removing with a freshly created delegate works because delegates compare equal
                // by target and method. Without this step the old camera would keep calling into
                // this form after a switch.
                theCamera.parametersData.PropertyChangedByCamera -= new EventHandler(parametersData_PropertyChangedByCamera);
                theCamera.Disposed -= new EventHandler(theCamera_Disposed);
            }

            theCamera = camera;
            // Cleared before the null check, so a null camera also disables forwarding. When a
            // camera is given, LoadProperty turns the flag back on.
            isAcceptUserInput = false;

            if (theCamera != null)
            {
                theCamera.Disposed += new EventHandler(theCamera_Disposed);
                theCamera.parametersData.PropertyChangedByCamera += new EventHandler(parametersData_PropertyChangedByCamera);

                // Lists first, then values: LoadProperty selects items that InitializeValues has
                // put into the lists.
                InitializeValues();
                LoadProperty();
            }
        }

        /// <summary>
        /// The camera may raise Disposed on another thread. BeginInvoke re-posts this same handler
        /// to the UI thread and returns, and the second call then detaches the camera there.
        /// </summary>
        void theCamera_Disposed(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(theCamera_Disposed), new object[] { sender, e });
                return;
            }

            SetCamera(null);
        }

        /// <summary>
        /// Заполняет выпадающие списки значениями параметров конкретной камеры.
        /// </summary>
        private void InitializeValues()
        {
            // Zoom range comes from the camera. For MaxZoom 12, LargeChange is 12/5 = 2 and
            // TickFrequency is 12/5 = 2. For MaxZoom 4, the integer division gives 0, so
            // LargeChange falls back to 1, and because 4 < 10 TickFrequency is 1.
            tbZoom.Maximum = theCamera.parametersData.MaxZoom;
            var largeChange = theCamera.parametersData.MaxZoom / 5;
            tbZoom.LargeChange = largeChange > 0 ? largeChange : 1;
            tbZoom.TickFrequency = (tbZoom.Maximum < 10) ? 1 : tbZoom.Maximum / 5;

            // Each list is cleared before refilling, so switching cameras does not keep the
            // previous camera's entries.
            cbMetType.Items.Clear();
            cbMetType.Items.AddRange(theCamera.parametersData.MeteringTypeList.AllParameters.ToArray());

            cbResolution.Items.Clear();
            cbResolution.Items.AddRange(theCamera.parametersData.ResolutionList.AllParameters.ToArray());
            
            cbImageQuality.Items.Clear();
            cbImageQuality.Items.AddRange(theCamera.parametersData.ImageQualityList.AllParameters.ToArray());
            
            cbWhiteBalance.Items.Clear();
            cbWhiteBalance.Items.AddRange(theCamera.parametersData.WhiteBalanceList.AllParameters.ToArray());
            
            cbISO.Items.Clear();
            cbISO.Items.AddRange(theCamera.parametersData.ISOSpeedList.AllParameters.ToArray());

            cbFocusingZone.Items.Clear();
            cbFocusingZone.Items.AddRange(theCamera.parametersData.FocusingZoneList.AllParameters.ToArray());
            
            cbFlashMode.Items.Clear();
            cbFlashMode.Items.AddRange(theCamera.parametersData.FlashModeList.AllParameters.ToArray());
            
            cbTv.Items.Clear();
            cbTv.Items.AddRange(theCamera.parametersData.TvList.AllParameters.ToArray());
            
            cbAv.Items.Clear();
            cbAv.Items.AddRange(theCamera.parametersData.AvList.AllParameters.ToArray());
            
            cbExpComp.Items.Clear();
            cbExpComp.Items.AddRange(theCamera.parametersData.ExpCompList.AllParameters.ToArray());

            cbFlashComp.Items.Clear();
            cbFlashComp.Items.AddRange(theCamera.parametersData.FlashCompList.AllParameters.ToArray());

            cbRedEyeCorr.Items.Clear();
            cbRedEyeCorr.Items.AddRange(theCamera.parametersData.RedEyeLampList.AllParameters.ToArray());


        }


        /// <summary>
        /// Same UI-thread re-posting as theCamera_Disposed. The real work is a full LoadProperty.
        /// </summary>
        void parametersData_PropertyChangedByCamera(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(parametersData_PropertyChangedByCamera), new object[] { sender, e });
                return;
            }

            LoadProperty();
        }

        /// <summary>
        /// В случае, когда вкючен режим суперсъемки макро,
        /// в списке key "Focusing zone" должна появиться зона "Super Macro"
        /// (и считаться актуальной).
        /// </summary>
        private void RealizeSuperMacro()
        {
            // In super macro mode the full zone list is rebuilt, which brings back an entry
            // removed on an earlier load. The previous selection is restored by its text. If
            // nothing was selected, the list is left unchanged.
            if (theCamera.parametersData.ShootingMode_Gui
                == ParametersData.ShootingMode.SUPER_MACRO_MODE)
            {
                var selectedZone = cbFocusingZone.SelectedItem != null ? cbFocusingZone.SelectedItem.ToString() : null;

                if (selectedZone != null)
                {
                    cbFocusingZone.Items.Clear();
                    cbFocusingZone.Items.AddRange(theCamera.parametersData.FocusingZoneList.AllParameters.ToArray());

                    // This runs inside LoadProperty with isAcceptUserInput false, so restoring the
                    // selection does not send it to the camera.
                    cbFocusingZone.SelectedItem = selectedZone;
                }

            }
            else
                cbFocusingZone.Items.Remove("Super Macro");
        }

        /// <summary>
        /// В случае, когда установлен формат изображения 640х480 или 320х240 (см. cbResolution), 
        /// в списке key "Quality" должна пропасть зона "Superfine" 
        /// (и в случае, когда была выбрана \ должна быть выбрана предыдущая зона "Fine").
        /// </summary>
        private void RealizeSuperfine()
        {
            // If Superfine is current, Fine is selected first. It is then sent explicitly, because
            // during LoadProperty the SelectedIndexChanged handler is muted and would not forward
            // it.
            if (theCamera.parametersData.Resolution_Camera == 0 || theCamera.parametersData.Resolution_Camera == 1)           
            {
                if (theCamera.parametersData.ImageQuality_Gui == "Superfine")
                {
                    cbImageQuality.SelectedItem = "Fine";
                    theCamera.SetParam(ParametersData.ParametersId.ImageQuality, cbImageQuality.SelectedItem.ToString());
                }


                // Removed only after the selection has moved to Fine.
                cbImageQuality.Items.Remove("Superfine");

            }
            else
            {
                // For other resolutions the full quality list is rebuilt, restoring Superfine, and
                // the selection is kept by its text. If nothing was selected, the list stays as it
                // was.
                var selectedQuality = cbImageQuality.SelectedItem != null ? cbImageQuality.SelectedItem.ToString() : null;
                if (selectedQuality != null)
                {
                    cbImageQuality.Items.Clear();
                    cbImageQuality.Items.AddRange(theCamera.parametersData.ImageQualityList.AllParameters.ToArray());

                    cbImageQuality.SelectedItem = selectedQuality;
                }
            }
        }

        /// <summary>
        /// Copies every current camera value into the controls. The plain selections come first;
        /// RealizeSuperMacro and RealizeSuperfine then adjust the focusing-zone and quality lists
        /// to the mode and resolution.
        /// </summary>
        private void LoadProperty()
        {
            // Muted for the whole load, so the selections below do not travel back through
            // SetParam.
            isAcceptUserInput = false;

            tbZoom.Value = theCamera.parametersData.Zoom_Gui;
            cbMetType.SelectedItem = theCamera.parametersData.MeteringType_Gui;
            cbImageQuality.SelectedItem = theCamera.parametersData.ImageQuality_Gui;
            cbWhiteBalance.SelectedItem = theCamera.parametersData.WhiteBalance_Gui;
            cbISO.SelectedItem = theCamera.parametersData.ISOSpeed_Gui;
            cbFocusingZone.SelectedItem = theCamera.parametersData.FocusingZone_Gui;
            cbFlashMode.SelectedItem = theCamera.parametersData.FlashMode_Gui;
            // Any exception while selecting the resolution is swallowed, so the remaining controls
            // still load.
            try
            {
                cbResolution.SelectedItem = theCamera.parametersData.Resolution_Gui;
            }
            catch
            { }

            RealizeSuperMacro();
            RealizeSuperfine();

            // Exposure and flash compensation are editable only when the camera reports manual
            // exposition support. Otherwise they are disabled and cleared.
            if (theCamera.parametersData.IsManualExpositionSupport)
            {
                cbExpComp.Enabled = true;
                cbExpComp.SelectedItem = theCamera.parametersData.ExpComp_Gui;

                cbFlashComp.Enabled = true;
                cbFlashComp.SelectedItem = theCamera.parametersData.FlashComp_Gui;
            }
            else
            {
                cbExpComp.Enabled = false;
                cbExpComp.SelectedItem = null;

                cbFlashComp.Enabled = false;
                cbFlashComp.SelectedItem = null;
            }

            // Av is editable in aperture-priority and manual modes, Tv in TV auto-exposure and
            // manual modes. For example, MANUAL_MODE enables both, and any other mode disables
            // both and clears their selections.
            bool isAvEditable = theCamera.parametersData.ShootingMode_Gui == ParametersData.ShootingMode.APERTURE_AUTOEXP_MODE
                || theCamera.parametersData.ShootingMode_Gui == ParametersData.ShootingMode.MANUAL_MODE;

            bool isTvEditable = theCamera.parametersData.ShootingMode_Gui == ParametersData.ShootingMode.TV_AUTOEXP_MODE
                || theCamera.parametersData.ShootingMode_Gui == ParametersData.ShootingMode.MANUAL_MODE;

            cbAv.Enabled = isAvEditable;
            try
            {
                cbAv.SelectedItem = isAvEditable ? theCamera.parametersData.Av_Gui : null;
            }
            catch
            { }
            cbTv.Enabled = isTvEditable;
            try
            {
                cbTv.SelectedItem = isTvEditable ? theCamera.parametersData.Tv_Gui : null;
            }
            catch
            { }

            UpdateZoomLabel();

            // Read-only box showing the shooting mode's ToString text.
            tbMode.Text = theCamera.parametersData.ShootingMode_Gui.ToString();
            cbRedEyeCorr.SelectedItem = theCamera.parametersData.RedEyeLamp_Gui;

            // From here on, selection changes come from the user and are forwarded to the camera.
            isAcceptUserInput = true;
        }

        #region Обработка выбора элемента из списка

        /// <summary>
        /// Every list handler follows this pattern. When input is accepted, it sends the selected
        /// item's text to the camera under the matching parameter id.
        /// </summary>
        private void cbMetType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.MeteringType,
                    cbMetType.SelectedItem.ToString());
            }
        }

        private void cbResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.Resolution,
                    cbResolution.SelectedItem.ToString());
            }
        }

        private void cbImageQuality_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.ImageQuality,
                    cbImageQuality.SelectedItem.ToString());
            }
        }

        private void cbWhiteBalance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.WhiteBalance,
                    cbWhiteBalance.SelectedItem.ToString());
            }
        }

        private void cbISO_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.ISOSpeed,
                    cbISO.SelectedItem.ToString());
            }
        }

        private void cbFocusingZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.FocusingZone,
                    cbFocusingZone.SelectedItem.ToString());
            }
        }

        private void cbFlashMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.FlashMode,
                    cbFlashMode.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Zoom is sent only on MouseUp and KeyUp, so a drag produces one SetParam when the bar is
        /// released rather than one per step. Unlike the lists, it is passed as the integer
        /// track-bar value.
        /// </summary>
        private void LoadZoom()
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.Zoom,
                    tbZoom.Value);

                UpdateZoomLabel();
            }
        }

        private void tbZoom_MouseUp(object sender, MouseEventArgs e)
        {
            LoadZoom();
        }

        private void tbZoom_KeyUp(object sender, KeyEventArgs e)
        {
            LoadZoom();
        }

        /// <summary>
        /// While dragging, only the label follows the bar. Nothing is sent to the camera here.
        /// </summary>
        private void tbZoom_Scroll(object sender, EventArgs e)
        {
            UpdateZoomLabel();
        }

        private void UpdateZoomLabel()
        {
            lblZoom.Text = tbZoom.Value.ToString();
        }
        #endregion

        /// <summary>
        /// Изменяет доступность контролов этой формы для редактирования
        /// в зависимости от значения флага locked.
        /// </summary>
        internal void SetLocked(bool locked)
        {
            // Only these eight controls are locked. Tv, Av, the compensation lists and red-eye
            // keep the enabled state LoadProperty gave them. SetLocked(false) enables all eight
            // regardless of camera state.
            Control[] controlsToLock = new Control[]
	        {
		        tbZoom,
                cbFlashMode,
                cbFocusingZone,
                cbImageQuality,
                cbISO,
                cbMetType,
                cbResolution,
                cbWhiteBalance,
	        };

            foreach (var control in controlsToLock)
            {
                control.Enabled = !locked;
            }
        }

        private void cbExpComp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.ExpComp,
                    cbExpComp.SelectedItem.ToString());
            }
        }

        private void cbFlashComp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.FlashComp,
                    cbFlashComp.SelectedItem.ToString());
            }
        }

        private void cbTv_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.Tv,
                    cbTv.SelectedItem.ToString());
            }
        }

        private void cbAv_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                    ParametersData.ParametersId.Av,
                    cbAv.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// The same selected text is sent twice, under the settings id and then the camera id for
        /// red-eye lamp.
        /// </summary>
        private void cbRedEyeCorr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAcceptUserInput)
            {
                theCamera.SetParam(
                     ParametersData.ParametersId.RedEyeLamp_Settings,
                    cbRedEyeCorr.SelectedItem.ToString());
                theCamera.SetParam(
                    ParametersData.ParametersId.RedEyeLamp_Camera,
                    cbRedEyeCorr.SelectedItem.ToString());
            }
        }

    }
}
