namespace DeviceManagement.Controls
{
    partial class ClockSettingDetailsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockSettingDetailsForm));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.OKmButton = new System.Windows.Forms.Button();
            this.CancelmButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.SensorSettingTabControl = new System.Windows.Forms.TabControl();
            this.ClockParametersTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ChangeBaudrateLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ReadTimeoutTextbox = new System.Windows.Forms.TextBox();
            this.ReadoutLabel = new System.Windows.Forms.Label();
            this.WriteTimeoutTextbox = new System.Windows.Forms.TextBox();
            this.labelLogin = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.WaitBeforeReadTextbox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.WaitBeforeReadLabel = new System.Windows.Forms.Label();
            this.WriteTimeoutLabel = new System.Windows.Forms.Label();
            this.ReadTimeoutLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ChangeBaudrateComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ClockSerialTextBox = new System.Windows.Forms.TextBox();
            this.AutoDetectButton = new System.Windows.Forms.Button();
            this.BaudRateComboBox = new System.Windows.Forms.ComboBox();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.SensorParametersTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.SuggestLighteningImage = new System.Windows.Forms.Label();
            this.LightingConditionCmBox = new System.Windows.Forms.ComboBox();
            this.RotateImageComboBox = new System.Windows.Forms.ComboBox();
            this.MatchingTimeoutComboBox = new System.Windows.Forms.ComboBox();
            this.FreeScanDelayComboBox = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.ConnectToSensorButton = new System.Windows.Forms.Button();
            this.SensorsParameterLabel = new System.Windows.Forms.Label();
            this.FastModeComboBox = new System.Windows.Forms.ComboBox();
            this.SuggestedFastModeLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.SuggestedEnrollDisplacementLabel = new System.Windows.Forms.Label();
            this.SuggestedFreeScanDelayLabel = new System.Windows.Forms.Label();
            this.SuggestedMatchingTimeoutLabel = new System.Windows.Forms.Label();
            this.SuggestedRotateImageLabel = new System.Windows.Forms.Label();
            this.EnrollDisplacementComboBox = new System.Windows.Forms.ComboBox();
            this.ApplySensorsParametersButton = new System.Windows.Forms.Button();
            this.DefaultSettingsButton = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.InvertTemplatesPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.JustChangeModeCheckBox = new System.Windows.Forms.CheckBox();
            this.ChangeRotateModeButton = new System.Windows.Forms.Button();
            this.ChangedProgressBar = new System.Windows.Forms.ProgressBar();
            this.RotateTemplatesBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SensorSettingTabControl.SuspendLayout();
            this.ClockParametersTabPage.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SensorParametersTabPage.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.InvertTemplatesPanel.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.OKmButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.CancelmButton, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // OKmButton
            // 
            resources.ApplyResources(this.OKmButton, "OKmButton");
            this.OKmButton.Name = "OKmButton";
            this.OKmButton.UseVisualStyleBackColor = true;
            this.OKmButton.Click += new System.EventHandler(this.OkmButtonClick);
            // 
            // CancelmButton
            // 
            this.CancelmButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelmButton, "CancelmButton");
            this.CancelmButton.Name = "CancelmButton";
            this.CancelmButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.SensorSettingTabControl, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // SensorSettingTabControl
            // 
            this.SensorSettingTabControl.Controls.Add(this.ClockParametersTabPage);
            this.SensorSettingTabControl.Controls.Add(this.SensorParametersTabPage);
            resources.ApplyResources(this.SensorSettingTabControl, "SensorSettingTabControl");
            this.SensorSettingTabControl.Name = "SensorSettingTabControl";
            this.SensorSettingTabControl.SelectedIndex = 0;
            this.SensorSettingTabControl.SelectedIndexChanged += new System.EventHandler(this.SensorSettingTabControlSelectedIndexChanged);
            // 
            // ClockParametersTabPage
            // 
            this.ClockParametersTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.ClockParametersTabPage.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.ClockParametersTabPage, "ClockParametersTabPage");
            this.ClockParametersTabPage.Name = "ClockParametersTabPage";
            this.ClockParametersTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel1, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.ClockSerialTextBox, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.AutoDetectButton, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.BaudRateComboBox, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.MessageLabel, 1, 2);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel4.SetColumnSpan(this.tableLayoutPanel1, 3);
            this.tableLayoutPanel1.Controls.Add(this.ChangeBaudrateLabel, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.ReadTimeoutTextbox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.ReadoutLabel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.WriteTimeoutTextbox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelLogin, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPassword, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.WaitBeforeReadTextbox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.WaitBeforeReadLabel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.WriteTimeoutLabel, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.ReadTimeoutLabel, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ChangeBaudrateComboBox, 1, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ChangeBaudrateLabel
            // 
            resources.ApplyResources(this.ChangeBaudrateLabel, "ChangeBaudrateLabel");
            this.ChangeBaudrateLabel.Name = "ChangeBaudrateLabel";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ReadTimeoutTextbox
            // 
            resources.ApplyResources(this.ReadTimeoutTextbox, "ReadTimeoutTextbox");
            this.ReadTimeoutTextbox.Name = "ReadTimeoutTextbox";
            // 
            // ReadoutLabel
            // 
            resources.ApplyResources(this.ReadoutLabel, "ReadoutLabel");
            this.ReadoutLabel.Name = "ReadoutLabel";
            // 
            // WriteTimeoutTextbox
            // 
            resources.ApplyResources(this.WriteTimeoutTextbox, "WriteTimeoutTextbox");
            this.WriteTimeoutTextbox.Name = "WriteTimeoutTextbox";
            // 
            // labelLogin
            // 
            resources.ApplyResources(this.labelLogin, "labelLogin");
            this.labelLogin.Name = "labelLogin";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // WaitBeforeReadTextbox
            // 
            resources.ApplyResources(this.WaitBeforeReadTextbox, "WaitBeforeReadTextbox");
            this.WaitBeforeReadTextbox.Name = "WaitBeforeReadTextbox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(146)))), ((int)(((byte)(165)))));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // 
            // WaitBeforeReadLabel
            // 
            resources.ApplyResources(this.WaitBeforeReadLabel, "WaitBeforeReadLabel");
            this.WaitBeforeReadLabel.Name = "WaitBeforeReadLabel";
            // 
            // WriteTimeoutLabel
            // 
            resources.ApplyResources(this.WriteTimeoutLabel, "WriteTimeoutLabel");
            this.WriteTimeoutLabel.Name = "WriteTimeoutLabel";
            // 
            // ReadTimeoutLabel
            // 
            resources.ApplyResources(this.ReadTimeoutLabel, "ReadTimeoutLabel");
            this.ReadTimeoutLabel.Name = "ReadTimeoutLabel";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(146)))), ((int)(((byte)(165)))));
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Name = "label5";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(146)))), ((int)(((byte)(165)))));
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // ChangeBaudrateComboBox
            // 
            resources.ApplyResources(this.ChangeBaudrateComboBox, "ChangeBaudrateComboBox");
            this.ChangeBaudrateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChangeBaudrateComboBox.FormattingEnabled = true;
            this.ChangeBaudrateComboBox.Items.AddRange(new object[] {
            resources.GetString("ChangeBaudrateComboBox.Items"),
            resources.GetString("ChangeBaudrateComboBox.Items1")});
            this.ChangeBaudrateComboBox.Name = "ChangeBaudrateComboBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ClockSerialTextBox
            // 
            this.ClockSerialTextBox.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.ClockSerialTextBox, "ClockSerialTextBox");
            this.ClockSerialTextBox.Name = "ClockSerialTextBox";
            this.ClockSerialTextBox.ReadOnly = true;
            // 
            // AutoDetectButton
            // 
            resources.ApplyResources(this.AutoDetectButton, "AutoDetectButton");
            this.AutoDetectButton.Image = global::DeviceManagement.Controls.MainResource.history36x362;
            this.AutoDetectButton.Name = "AutoDetectButton";
            this.AutoDetectButton.UseVisualStyleBackColor = true;
            this.AutoDetectButton.Click += new System.EventHandler(this.AutoDetectButtonClick);
            // 
            // BaudRateComboBox
            // 
            resources.ApplyResources(this.BaudRateComboBox, "BaudRateComboBox");
            this.BaudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BaudRateComboBox.FormattingEnabled = true;
            this.BaudRateComboBox.Items.AddRange(new object[] {
            resources.GetString("BaudRateComboBox.Items"),
            resources.GetString("BaudRateComboBox.Items1"),
            resources.GetString("BaudRateComboBox.Items2")});
            this.BaudRateComboBox.Name = "BaudRateComboBox";
            // 
            // MessageLabel
            // 
            resources.ApplyResources(this.MessageLabel, "MessageLabel");
            this.MessageLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel4.SetColumnSpan(this.MessageLabel, 2);
            this.MessageLabel.Name = "MessageLabel";
            // 
            // SensorParametersTabPage
            // 
            this.SensorParametersTabPage.Controls.Add(this.tableLayoutPanel5);
            this.SensorParametersTabPage.Controls.Add(this.InvertTemplatesPanel);
            resources.ApplyResources(this.SensorParametersTabPage, "SensorParametersTabPage");
            this.SensorParametersTabPage.Name = "SensorParametersTabPage";
            this.SensorParametersTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.BackColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.SuggestLighteningImage, 2, 7);
            this.tableLayoutPanel5.Controls.Add(this.LightingConditionCmBox, 1, 7);
            this.tableLayoutPanel5.Controls.Add(this.RotateImageComboBox, 1, 6);
            this.tableLayoutPanel5.Controls.Add(this.MatchingTimeoutComboBox, 1, 5);
            this.tableLayoutPanel5.Controls.Add(this.FreeScanDelayComboBox, 1, 4);
            this.tableLayoutPanel5.Controls.Add(this.label10, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.label11, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.label12, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.ConnectToSensorButton, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.SensorsParameterLabel, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.FastModeComboBox, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.SuggestedFastModeLabel, 2, 2);
            this.tableLayoutPanel5.Controls.Add(this.label8, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.label13, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.label14, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.label15, 0, 5);
            this.tableLayoutPanel5.Controls.Add(this.label16, 0, 6);
            this.tableLayoutPanel5.Controls.Add(this.SuggestedEnrollDisplacementLabel, 2, 3);
            this.tableLayoutPanel5.Controls.Add(this.SuggestedFreeScanDelayLabel, 2, 4);
            this.tableLayoutPanel5.Controls.Add(this.SuggestedMatchingTimeoutLabel, 2, 5);
            this.tableLayoutPanel5.Controls.Add(this.SuggestedRotateImageLabel, 2, 6);
            this.tableLayoutPanel5.Controls.Add(this.EnrollDisplacementComboBox, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.ApplySensorsParametersButton, 0, 8);
            this.tableLayoutPanel5.Controls.Add(this.DefaultSettingsButton, 2, 8);
            this.tableLayoutPanel5.Controls.Add(this.label9, 0, 7);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // SuggestLighteningImage
            // 
            resources.ApplyResources(this.SuggestLighteningImage, "SuggestLighteningImage");
            this.SuggestLighteningImage.Name = "SuggestLighteningImage";
            // 
            // LightingConditionCmBox
            // 
            resources.ApplyResources(this.LightingConditionCmBox, "LightingConditionCmBox");
            this.LightingConditionCmBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LightingConditionCmBox.FormattingEnabled = true;
            this.LightingConditionCmBox.Name = "LightingConditionCmBox";
            // 
            // RotateImageComboBox
            // 
            resources.ApplyResources(this.RotateImageComboBox, "RotateImageComboBox");
            this.RotateImageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RotateImageComboBox.FormattingEnabled = true;
            this.RotateImageComboBox.Name = "RotateImageComboBox";
            // 
            // MatchingTimeoutComboBox
            // 
            resources.ApplyResources(this.MatchingTimeoutComboBox, "MatchingTimeoutComboBox");
            this.MatchingTimeoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MatchingTimeoutComboBox.FormattingEnabled = true;
            this.MatchingTimeoutComboBox.Name = "MatchingTimeoutComboBox";
            // 
            // FreeScanDelayComboBox
            // 
            resources.ApplyResources(this.FreeScanDelayComboBox, "FreeScanDelayComboBox");
            this.FreeScanDelayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FreeScanDelayComboBox.FormattingEnabled = true;
            this.FreeScanDelayComboBox.Name = "FreeScanDelayComboBox";
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(146)))), ((int)(((byte)(165)))));
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Name = "label10";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(146)))), ((int)(((byte)(165)))));
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Name = "label11";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(146)))), ((int)(((byte)(165)))));
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Name = "label12";
            // 
            // ConnectToSensorButton
            // 
            resources.ApplyResources(this.ConnectToSensorButton, "ConnectToSensorButton");
            this.ConnectToSensorButton.Name = "ConnectToSensorButton";
            this.ConnectToSensorButton.UseVisualStyleBackColor = true;
            this.ConnectToSensorButton.Click += new System.EventHandler(this.ConnectToSensorButtonClick);
            // 
            // SensorsParameterLabel
            // 
            resources.ApplyResources(this.SensorsParameterLabel, "SensorsParameterLabel");
            this.SensorsParameterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel5.SetColumnSpan(this.SensorsParameterLabel, 2);
            this.SensorsParameterLabel.Name = "SensorsParameterLabel";
            // 
            // FastModeComboBox
            // 
            resources.ApplyResources(this.FastModeComboBox, "FastModeComboBox");
            this.FastModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FastModeComboBox.FormattingEnabled = true;
            this.FastModeComboBox.Name = "FastModeComboBox";
            // 
            // SuggestedFastModeLabel
            // 
            resources.ApplyResources(this.SuggestedFastModeLabel, "SuggestedFastModeLabel");
            this.SuggestedFastModeLabel.Name = "SuggestedFastModeLabel";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // SuggestedEnrollDisplacementLabel
            // 
            resources.ApplyResources(this.SuggestedEnrollDisplacementLabel, "SuggestedEnrollDisplacementLabel");
            this.SuggestedEnrollDisplacementLabel.Name = "SuggestedEnrollDisplacementLabel";
            // 
            // SuggestedFreeScanDelayLabel
            // 
            resources.ApplyResources(this.SuggestedFreeScanDelayLabel, "SuggestedFreeScanDelayLabel");
            this.SuggestedFreeScanDelayLabel.Name = "SuggestedFreeScanDelayLabel";
            // 
            // SuggestedMatchingTimeoutLabel
            // 
            resources.ApplyResources(this.SuggestedMatchingTimeoutLabel, "SuggestedMatchingTimeoutLabel");
            this.SuggestedMatchingTimeoutLabel.Name = "SuggestedMatchingTimeoutLabel";
            // 
            // SuggestedRotateImageLabel
            // 
            resources.ApplyResources(this.SuggestedRotateImageLabel, "SuggestedRotateImageLabel");
            this.SuggestedRotateImageLabel.Name = "SuggestedRotateImageLabel";
            // 
            // EnrollDisplacementComboBox
            // 
            resources.ApplyResources(this.EnrollDisplacementComboBox, "EnrollDisplacementComboBox");
            this.EnrollDisplacementComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EnrollDisplacementComboBox.FormattingEnabled = true;
            this.EnrollDisplacementComboBox.Name = "EnrollDisplacementComboBox";
            // 
            // ApplySensorsParametersButton
            // 
            resources.ApplyResources(this.ApplySensorsParametersButton, "ApplySensorsParametersButton");
            this.ApplySensorsParametersButton.Name = "ApplySensorsParametersButton";
            this.ApplySensorsParametersButton.UseVisualStyleBackColor = true;
            this.ApplySensorsParametersButton.Click += new System.EventHandler(this.ApplySensorsParametersButtonClick);
            // 
            // DefaultSettingsButton
            // 
            resources.ApplyResources(this.DefaultSettingsButton, "DefaultSettingsButton");
            this.DefaultSettingsButton.Name = "DefaultSettingsButton";
            this.DefaultSettingsButton.UseVisualStyleBackColor = true;
            this.DefaultSettingsButton.Click += new System.EventHandler(this.DefaultSettingsButtonClick);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // InvertTemplatesPanel
            // 
            this.InvertTemplatesPanel.Controls.Add(this.tableLayoutPanel6);
            resources.ApplyResources(this.InvertTemplatesPanel, "InvertTemplatesPanel");
            this.InvertTemplatesPanel.Name = "InvertTemplatesPanel";
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.label21, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.JustChangeModeCheckBox, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.ChangeRotateModeButton, 0, 4);
            this.tableLayoutPanel6.Controls.Add(this.ChangedProgressBar, 0, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // JustChangeModeCheckBox
            // 
            resources.ApplyResources(this.JustChangeModeCheckBox, "JustChangeModeCheckBox");
            this.JustChangeModeCheckBox.Name = "JustChangeModeCheckBox";
            this.JustChangeModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // ChangeRotateModeButton
            // 
            resources.ApplyResources(this.ChangeRotateModeButton, "ChangeRotateModeButton");
            this.ChangeRotateModeButton.Name = "ChangeRotateModeButton";
            this.ChangeRotateModeButton.UseVisualStyleBackColor = true;
            this.ChangeRotateModeButton.Click += new System.EventHandler(this.ChangeRotateModeButtonClick);
            // 
            // ChangedProgressBar
            // 
            resources.ApplyResources(this.ChangedProgressBar, "ChangedProgressBar");
            this.ChangedProgressBar.Name = "ChangedProgressBar";
            // 
            // RotateTemplatesBackgroundWorker
            // 
            this.RotateTemplatesBackgroundWorker.WorkerReportsProgress = true;
            this.RotateTemplatesBackgroundWorker.WorkerSupportsCancellation = true;
            this.RotateTemplatesBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.RotateTemplatesBackgroundWorkerDoWork);
            this.RotateTemplatesBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.RotateTemplatesBackgroundWorkerProgressChanged);
            this.RotateTemplatesBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RotateTemplatesBackgroundWorkerRunWorkerCompleted);
            // 
            // ClockSettingDetailsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.tableLayoutPanel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClockSettingDetailsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClockSettingDetailsFormFormClosing);
            this.Load += new System.EventHandler(this.ClockSettingDetailsFormLoad);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.SensorSettingTabControl.ResumeLayout(false);
            this.ClockParametersTabPage.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.SensorParametersTabPage.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.InvertTemplatesPanel.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox ClockSerialTextBox;
        private System.Windows.Forms.Button AutoDetectButton;
        private System.Windows.Forms.ComboBox BaudRateComboBox;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.TabControl SensorSettingTabControl;
        private System.Windows.Forms.TabPage SensorParametersTabPage;
        private System.Windows.Forms.TabPage ClockParametersTabPage;
        private System.Windows.Forms.Button OKmButton;
        private System.Windows.Forms.Button CancelmButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label ChangeBaudrateLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox ReadTimeoutTextbox;
        private System.Windows.Forms.Label ReadoutLabel;
        private System.Windows.Forms.TextBox WriteTimeoutTextbox;
        private System.Windows.Forms.Label labelLogin;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox WaitBeforeReadTextbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label WaitBeforeReadLabel;
        private System.Windows.Forms.Label WriteTimeoutLabel;
        private System.Windows.Forms.Label ReadTimeoutLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox ChangeBaudrateComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Button ConnectToSensorButton;
        private System.Windows.Forms.Label SensorsParameterLabel;
        private System.Windows.Forms.ComboBox FastModeComboBox;
        private System.Windows.Forms.Label SuggestedFastModeLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox RotateImageComboBox;
        private System.Windows.Forms.ComboBox MatchingTimeoutComboBox;
        private System.Windows.Forms.ComboBox FreeScanDelayComboBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label SuggestedEnrollDisplacementLabel;
        private System.Windows.Forms.Label SuggestedFreeScanDelayLabel;
        private System.Windows.Forms.Label SuggestedMatchingTimeoutLabel;
        private System.Windows.Forms.Label SuggestedRotateImageLabel;
        private System.Windows.Forms.ComboBox EnrollDisplacementComboBox;
        private System.Windows.Forms.Button ApplySensorsParametersButton;
        private System.Windows.Forms.Button DefaultSettingsButton;
        private System.Windows.Forms.Panel InvertTemplatesPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.CheckBox JustChangeModeCheckBox;
        private System.Windows.Forms.Button ChangeRotateModeButton;
        private System.Windows.Forms.ProgressBar ChangedProgressBar;
        private System.ComponentModel.BackgroundWorker RotateTemplatesBackgroundWorker;
        private System.Windows.Forms.ComboBox LightingConditionCmBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label SuggestLighteningImage;
    }
}
