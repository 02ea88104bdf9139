namespace DeviceManagement.Controls
{
    partial class ClockSettingEditor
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockSettingEditor));
            this.clockSettingBindingSource = new System.Windows.Forms.BindingSource();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.EnrollPicComboBox = new System.Windows.Forms.ComboBox();
            this.ProtocolComboBox = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.ConnectionSettingPanel = new System.Windows.Forms.Panel();
            this.IPTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.IPTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SelectIPButton = new System.Windows.Forms.Button();
            this.IDTextBox = new System.Windows.Forms.TextBox();
            this.PortTextBox = new System.Windows.Forms.TextBox();
            this.IsProtectedCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TibboPasswordTextBox = new System.Windows.Forms.TextBox();
            this.ModemTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.IsToneComboBox = new System.Windows.Forms.ComboBox();
            this.TelTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.ModemComPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.SerialTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.ComPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.label15 = new System.Windows.Forms.Label();
            this.BaudRateComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SerialTextBox = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ClockNameTextBox = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.ConnectionTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.IsActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.ConnectionTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SensorComboBox = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.TRTNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.ClockDeviceTypeCMBox = new System.Windows.Forms.ComboBox();
            this.DetailsButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkMoveEmployeeImage = new System.Windows.Forms.CheckBox();
            this.chkMoveFingerprintImage = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanelExport = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxDonotLoadAfterConnectiong = new System.Windows.Forms.CheckBox();
            this.comboTakhlie = new System.Windows.Forms.ComboBox();
            this.lblExportType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.clockSettingBindingSource)).BeginInit();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.ConnectionSettingPanel.SuspendLayout();
            this.IPTableLayoutPanel.SuspendLayout();
            this.ModemTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModemComPortNumericUpDown)).BeginInit();
            this.SerialTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ComPortNumericUpDown)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.ConnectionTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TRTNumericUpDown)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanelExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.groupBox1, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.ProtocolComboBox, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.label14, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.ConnectionSettingPanel, 0, 5);
            this.tableLayoutPanel5.Controls.Add(this.groupBox2, 2, 4);
            this.tableLayoutPanel5.Controls.Add(this.label5, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.ClockNameTextBox, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.groupBox6, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.SensorComboBox, 3, 0);
            this.tableLayoutPanel5.Controls.Add(this.label9, 2, 2);
            this.tableLayoutPanel5.Controls.Add(this.TRTNumericUpDown, 3, 2);
            this.tableLayoutPanel5.Controls.Add(this.label8, 4, 0);
            this.tableLayoutPanel5.Controls.Add(this.ClockDeviceTypeCMBox, 5, 0);
            this.tableLayoutPanel5.Controls.Add(this.DetailsButton, 5, 2);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel1, 5, 4);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanelExport, 5, 5);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // groupBox1
            // 
            this.tableLayoutPanel5.SetColumnSpan(this.groupBox1, 5);
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.EnrollPicComboBox, 1, 0);
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // EnrollPicComboBox
            // 
            this.EnrollPicComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EnrollPicComboBox.FormattingEnabled = true;
            this.EnrollPicComboBox.Items.AddRange(new object[] {
            resources.GetString("EnrollPicComboBox.Items"),
            resources.GetString("EnrollPicComboBox.Items1"),
            resources.GetString("EnrollPicComboBox.Items2"),
            resources.GetString("EnrollPicComboBox.Items3")});
            resources.ApplyResources(this.EnrollPicComboBox, "EnrollPicComboBox");
            this.EnrollPicComboBox.Name = "EnrollPicComboBox";
            // 
            // ProtocolComboBox
            // 
            this.ProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProtocolComboBox.FormattingEnabled = true;
            this.ProtocolComboBox.Items.AddRange(new object[] {
            resources.GetString("ProtocolComboBox.Items"),
            resources.GetString("ProtocolComboBox.Items1")});
            resources.ApplyResources(this.ProtocolComboBox, "ProtocolComboBox");
            this.ProtocolComboBox.Name = "ProtocolComboBox";
            this.ProtocolComboBox.SelectedIndexChanged += new System.EventHandler(this.ProtocolComboBoxSelectedIndexChanged);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // ConnectionSettingPanel
            // 
            this.tableLayoutPanel5.SetColumnSpan(this.ConnectionSettingPanel, 5);
            this.ConnectionSettingPanel.Controls.Add(this.IPTableLayoutPanel);
            this.ConnectionSettingPanel.Controls.Add(this.ModemTableLayoutPanel);
            this.ConnectionSettingPanel.Controls.Add(this.SerialTableLayoutPanel);
            resources.ApplyResources(this.ConnectionSettingPanel, "ConnectionSettingPanel");
            this.ConnectionSettingPanel.Name = "ConnectionSettingPanel";
            // 
            // IPTableLayoutPanel
            // 
            this.IPTableLayoutPanel.Controls.Add(this.IPTextBox, 1, 0);
            this.IPTableLayoutPanel.Controls.Add(this.label7, 0, 0);
            this.IPTableLayoutPanel.Controls.Add(this.SelectIPButton, 2, 0);
            this.IPTableLayoutPanel.Controls.Add(this.IDTextBox, 2, 1);
            this.IPTableLayoutPanel.Controls.Add(this.PortTextBox, 2, 2);
            this.IPTableLayoutPanel.Controls.Add(this.IsProtectedCheckBox, 0, 1);
            this.IPTableLayoutPanel.Controls.Add(this.label3, 0, 2);
            this.IPTableLayoutPanel.Controls.Add(this.TibboPasswordTextBox, 1, 2);
            resources.ApplyResources(this.IPTableLayoutPanel, "IPTableLayoutPanel");
            this.IPTableLayoutPanel.Name = "IPTableLayoutPanel";
            // 
            // IPTextBox
            // 
            this.IPTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.IPTextBox, "IPTextBox");
            this.IPTextBox.Name = "IPTextBox";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // SelectIPButton
            // 
            resources.ApplyResources(this.SelectIPButton, "SelectIPButton");
            this.SelectIPButton.Name = "SelectIPButton";
            this.SelectIPButton.UseVisualStyleBackColor = true;
            this.SelectIPButton.Click += new System.EventHandler(this.SelectIpButtonClick);
            // 
            // IDTextBox
            // 
            resources.ApplyResources(this.IDTextBox, "IDTextBox");
            this.IDTextBox.Name = "IDTextBox";
            // 
            // PortTextBox
            // 
            this.PortTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.PortTextBox, "PortTextBox");
            this.PortTextBox.Name = "PortTextBox";
            // 
            // IsProtectedCheckBox
            // 
            this.IPTableLayoutPanel.SetColumnSpan(this.IsProtectedCheckBox, 2);
            resources.ApplyResources(this.IsProtectedCheckBox, "IsProtectedCheckBox");
            this.IsProtectedCheckBox.Name = "IsProtectedCheckBox";
            this.IsProtectedCheckBox.UseVisualStyleBackColor = true;
            this.IsProtectedCheckBox.CheckedChanged += new System.EventHandler(this.IsProtectedCheckBoxCheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // TibboPasswordTextBox
            // 
            resources.ApplyResources(this.TibboPasswordTextBox, "TibboPasswordTextBox");
            this.TibboPasswordTextBox.Name = "TibboPasswordTextBox";
            // 
            // ModemTableLayoutPanel
            // 
            this.ModemTableLayoutPanel.Controls.Add(this.IsToneComboBox, 1, 0);
            this.ModemTableLayoutPanel.Controls.Add(this.TelTextBox, 1, 1);
            this.ModemTableLayoutPanel.Controls.Add(this.label11, 0, 0);
            this.ModemTableLayoutPanel.Controls.Add(this.label12, 0, 1);
            this.ModemTableLayoutPanel.Controls.Add(this.label13, 0, 2);
            this.ModemTableLayoutPanel.Controls.Add(this.ModemComPortNumericUpDown, 1, 2);
            resources.ApplyResources(this.ModemTableLayoutPanel, "ModemTableLayoutPanel");
            this.ModemTableLayoutPanel.Name = "ModemTableLayoutPanel";
            // 
            // IsToneComboBox
            // 
            this.IsToneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.IsToneComboBox.FormattingEnabled = true;
            this.IsToneComboBox.Items.AddRange(new object[] {
            resources.GetString("IsToneComboBox.Items"),
            resources.GetString("IsToneComboBox.Items1")});
            resources.ApplyResources(this.IsToneComboBox, "IsToneComboBox");
            this.IsToneComboBox.Name = "IsToneComboBox";
            this.IsToneComboBox.SelectedIndexChanged += new System.EventHandler(this.IsToneComboBoxSelectedIndexChanged);
            // 
            // TelTextBox
            // 
            this.TelTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.TelTextBox, "TelTextBox");
            this.TelTextBox.Name = "TelTextBox";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // ModemComPortNumericUpDown
            // 
            resources.ApplyResources(this.ModemComPortNumericUpDown, "ModemComPortNumericUpDown");
            this.ModemComPortNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.ModemComPortNumericUpDown.Name = "ModemComPortNumericUpDown";
            // 
            // SerialTableLayoutPanel
            // 
            this.SerialTableLayoutPanel.Controls.Add(this.label10, 0, 0);
            this.SerialTableLayoutPanel.Controls.Add(this.ComPortNumericUpDown, 1, 0);
            resources.ApplyResources(this.SerialTableLayoutPanel, "SerialTableLayoutPanel");
            this.SerialTableLayoutPanel.Name = "SerialTableLayoutPanel";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // ComPortNumericUpDown
            // 
            resources.ApplyResources(this.ComPortNumericUpDown, "ComPortNumericUpDown");
            this.ComPortNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.ComPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ComPortNumericUpDown.Name = "ComPortNumericUpDown";
            this.ComPortNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox2
            // 
            this.tableLayoutPanel5.SetColumnSpan(this.groupBox2, 3);
            this.groupBox2.Controls.Add(this.tableLayoutPanel8);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.Controls.Add(this.label15, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.BaudRateComboBox, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.SerialTextBox, 1, 1);
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // BaudRateComboBox
            // 
            this.BaudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BaudRateComboBox.FormattingEnabled = true;
            this.BaudRateComboBox.Items.AddRange(new object[] {
            resources.GetString("BaudRateComboBox.Items"),
            resources.GetString("BaudRateComboBox.Items1"),
            resources.GetString("BaudRateComboBox.Items2"),
            resources.GetString("BaudRateComboBox.Items3"),
            resources.GetString("BaudRateComboBox.Items4")});
            resources.ApplyResources(this.BaudRateComboBox, "BaudRateComboBox");
            this.BaudRateComboBox.Name = "BaudRateComboBox";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // SerialTextBox
            // 
            resources.ApplyResources(this.SerialTextBox, "SerialTextBox");
            this.SerialTextBox.Name = "SerialTextBox";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // ClockNameTextBox
            // 
            resources.ApplyResources(this.ClockNameTextBox, "ClockNameTextBox");
            this.ClockNameTextBox.Name = "ClockNameTextBox";
            // 
            // groupBox6
            // 
            this.tableLayoutPanel5.SetColumnSpan(this.groupBox6, 2);
            this.groupBox6.Controls.Add(this.ConnectionTableLayoutPanel);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // ConnectionTableLayoutPanel
            // 
            this.ConnectionTableLayoutPanel.Controls.Add(this.IsActiveCheckBox, 0, 0);
            this.ConnectionTableLayoutPanel.Controls.Add(this.ConnectionTypeComboBox, 1, 1);
            this.ConnectionTableLayoutPanel.Controls.Add(this.label1, 0, 1);
            resources.ApplyResources(this.ConnectionTableLayoutPanel, "ConnectionTableLayoutPanel");
            this.ConnectionTableLayoutPanel.Name = "ConnectionTableLayoutPanel";
            // 
            // IsActiveCheckBox
            // 
            this.IsActiveCheckBox.Checked = true;
            this.IsActiveCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.IsActiveCheckBox, "IsActiveCheckBox");
            this.IsActiveCheckBox.Name = "IsActiveCheckBox";
            this.IsActiveCheckBox.UseVisualStyleBackColor = true;
            // 
            // ConnectionTypeComboBox
            // 
            this.ConnectionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ConnectionTypeComboBox.FormattingEnabled = true;
            this.ConnectionTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("ConnectionTypeComboBox.Items"),
            resources.GetString("ConnectionTypeComboBox.Items1"),
            resources.GetString("ConnectionTypeComboBox.Items2")});
            resources.ApplyResources(this.ConnectionTypeComboBox, "ConnectionTypeComboBox");
            this.ConnectionTypeComboBox.Name = "ConnectionTypeComboBox";
            this.ConnectionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ConnectionTypeComboBoxSelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // SensorComboBox
            // 
            this.SensorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SensorComboBox.FormattingEnabled = true;
            this.SensorComboBox.Items.AddRange(new object[] {
            resources.GetString("SensorComboBox.Items"),
            resources.GetString("SensorComboBox.Items1"),
            resources.GetString("SensorComboBox.Items2"),
            resources.GetString("SensorComboBox.Items3")});
            resources.ApplyResources(this.SensorComboBox, "SensorComboBox");
            this.SensorComboBox.Name = "SensorComboBox";
            this.SensorComboBox.SelectedIndexChanged += new System.EventHandler(this.SensorComboBox_SelectedIndexChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // TRTNumericUpDown
            // 
            resources.ApplyResources(this.TRTNumericUpDown, "TRTNumericUpDown");
            this.TRTNumericUpDown.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.TRTNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TRTNumericUpDown.Name = "TRTNumericUpDown";
            this.TRTNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // ClockDeviceTypeCMBox
            // 
            this.ClockDeviceTypeCMBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ClockDeviceTypeCMBox.FormattingEnabled = true;
            this.ClockDeviceTypeCMBox.Items.AddRange(new object[] {
            resources.GetString("ClockDeviceTypeCMBox.Items"),
            resources.GetString("ClockDeviceTypeCMBox.Items1"),
            resources.GetString("ClockDeviceTypeCMBox.Items2"),
            resources.GetString("ClockDeviceTypeCMBox.Items3")});
            resources.ApplyResources(this.ClockDeviceTypeCMBox, "ClockDeviceTypeCMBox");
            this.ClockDeviceTypeCMBox.Name = "ClockDeviceTypeCMBox";
            this.ClockDeviceTypeCMBox.SelectedIndexChanged += new System.EventHandler(this.ClockDeviceTypeCMBox_SelectedIndexChanged);
            // 
            // DetailsButton
            // 
            resources.ApplyResources(this.DetailsButton, "DetailsButton");
            this.DetailsButton.Name = "DetailsButton";
            this.tableLayoutPanel5.SetRowSpan(this.DetailsButton, 2);
            this.DetailsButton.UseVisualStyleBackColor = true;
            this.DetailsButton.Click += new System.EventHandler(this.DetailsButtonClick);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.chkMoveEmployeeImage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkMoveFingerprintImage, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // chkMoveEmployeeImage
            // 
            resources.ApplyResources(this.chkMoveEmployeeImage, "chkMoveEmployeeImage");
            this.chkMoveEmployeeImage.Name = "chkMoveEmployeeImage";
            this.chkMoveEmployeeImage.UseVisualStyleBackColor = true;
            // 
            // chkMoveFingerprintImage
            // 
            resources.ApplyResources(this.chkMoveFingerprintImage, "chkMoveFingerprintImage");
            this.chkMoveFingerprintImage.Name = "chkMoveFingerprintImage";
            this.chkMoveFingerprintImage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelExport
            // 
            resources.ApplyResources(this.tableLayoutPanelExport, "tableLayoutPanelExport");
            this.tableLayoutPanelExport.Controls.Add(this.checkBoxDonotLoadAfterConnectiong, 0, 2);
            this.tableLayoutPanelExport.Controls.Add(this.comboTakhlie, 0, 1);
            this.tableLayoutPanelExport.Controls.Add(this.lblExportType, 0, 0);
            this.tableLayoutPanelExport.Name = "tableLayoutPanelExport";
            // 
            // checkBoxDonotLoadAfterConnectiong
            // 
            resources.ApplyResources(this.checkBoxDonotLoadAfterConnectiong, "checkBoxDonotLoadAfterConnectiong");
            this.checkBoxDonotLoadAfterConnectiong.Name = "checkBoxDonotLoadAfterConnectiong";
            this.checkBoxDonotLoadAfterConnectiong.UseVisualStyleBackColor = true;
            // 
            // comboTakhlie
            // 
            resources.ApplyResources(this.comboTakhlie, "comboTakhlie");
            this.comboTakhlie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTakhlie.FormattingEnabled = true;
            this.comboTakhlie.Items.AddRange(new object[] {
            resources.GetString("comboTakhlie.Items"),
            resources.GetString("comboTakhlie.Items1")});
            this.comboTakhlie.Name = "comboTakhlie";
            // 
            // lblExportType
            // 
            resources.ApplyResources(this.lblExportType, "lblExportType");
            this.lblExportType.Name = "lblExportType";
            // 
            // ClockSettingEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel5);
            this.Name = "ClockSettingEditor";
            ((System.ComponentModel.ISupportInitialize)(this.clockSettingBindingSource)).EndInit();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ConnectionSettingPanel.ResumeLayout(false);
            this.IPTableLayoutPanel.ResumeLayout(false);
            this.IPTableLayoutPanel.PerformLayout();
            this.ModemTableLayoutPanel.ResumeLayout(false);
            this.ModemTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModemComPortNumericUpDown)).EndInit();
            this.SerialTableLayoutPanel.ResumeLayout(false);
            this.SerialTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ComPortNumericUpDown)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.ConnectionTableLayoutPanel.ResumeLayout(false);
            this.ConnectionTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TRTNumericUpDown)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanelExport.ResumeLayout(false);
            this.tableLayoutPanelExport.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
