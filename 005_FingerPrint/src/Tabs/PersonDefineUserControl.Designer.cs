namespace FingerPrint.Tabs
{
    partial class PersonDefineUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonDefineUserControl));
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.CancelmButton = new System.Windows.Forms.Button();
            this.AddNewButton = new System.Windows.Forms.Button();
            this.personBasicInformationEditor = new BRIRARIA.Information.Controls.PersonBasicInformationEditor();
            this.SaveButton = new System.Windows.Forms.Button();
            this.personCollectionViewer = new BRIRARIA.Information.Controls.PersonCollectionViewer();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.SearchPanel = new System.Windows.Forms.Panel();
            this.SearchTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.NextButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SelectNameComboBox = new System.Windows.Forms.ComboBox();
            this.FindTextBox = new System.Windows.Forms.MaskedTextBox();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.personBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox7.SuspendLayout();
            this.MainTableLayoutPanel.SuspendLayout();
            this.SearchPanel.SuspendLayout();
            this.SearchTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.personBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add(this.MainTableLayoutPanel);
            this.groupBox7.ForeColor = System.Drawing.Color.Black;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // MainTableLayoutPanel
            // 
            resources.ApplyResources(this.MainTableLayoutPanel, "MainTableLayoutPanel");
            this.MainTableLayoutPanel.Controls.Add(this.CancelmButton, 7, 3);
            this.MainTableLayoutPanel.Controls.Add(this.AddNewButton, 1, 3);
            this.MainTableLayoutPanel.Controls.Add(this.personBasicInformationEditor, 0, 1);
            this.MainTableLayoutPanel.Controls.Add(this.SaveButton, 3, 3);
            this.MainTableLayoutPanel.Controls.Add(this.personCollectionViewer, 0, 0);
            this.MainTableLayoutPanel.Controls.Add(this.DeleteButton, 5, 3);
            this.MainTableLayoutPanel.Controls.Add(this.SearchPanel, 0, 2);
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            // 
            // CancelmButton
            // 
            resources.ApplyResources(this.CancelmButton, "CancelmButton");
            this.CancelmButton.ForeColor = System.Drawing.Color.Black;
            this.CancelmButton.Name = "CancelmButton";
            this.CancelmButton.UseVisualStyleBackColor = true;
            this.CancelmButton.Click += new System.EventHandler(this.CancelmButtonClick);
            // 
            // AddNewButton
            // 
            resources.ApplyResources(this.AddNewButton, "AddNewButton");
            this.AddNewButton.ForeColor = System.Drawing.Color.Black;
            this.AddNewButton.Name = "AddNewButton";
            this.AddNewButton.UseVisualStyleBackColor = true;
            this.AddNewButton.Click += new System.EventHandler(this.AddNewButtonClick);
            // 
            // personBasicInformationEditor
            // 
            resources.ApplyResources(this.personBasicInformationEditor, "personBasicInformationEditor");
            this.MainTableLayoutPanel.SetColumnSpan(this.personBasicInformationEditor, 9);
            this.personBasicInformationEditor.FocusPerno = false;
            this.personBasicInformationEditor.ForeColor = System.Drawing.Color.Black;
            this.personBasicInformationEditor.Name = "personBasicInformationEditor";
            this.personBasicInformationEditor.ReadOnlyPerno = false;
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.ForeColor = System.Drawing.Color.Black;
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // personCollectionViewer
            // 
            resources.ApplyResources(this.personCollectionViewer, "personCollectionViewer");
            this.personCollectionViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MainTableLayoutPanel.SetColumnSpan(this.personCollectionViewer, 9);
            this.personCollectionViewer.DataSource = null;
            this.personCollectionViewer.ForeColor = System.Drawing.Color.Black;
            this.personCollectionViewer.IsFind = false;
            this.personCollectionViewer.Name = "personCollectionViewer";
            this.personCollectionViewer.SelectionChanged += new System.EventHandler(this.PersonCollectionViewer1SelectionChanged);
            this.personCollectionViewer.DoubleClick += new System.EventHandler(this.PersonCollectionViewer1DoubleClick);
            // 
            // DeleteButton
            // 
            resources.ApplyResources(this.DeleteButton, "DeleteButton");
            this.DeleteButton.ForeColor = System.Drawing.Color.Black;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButtonClick);
            // 
            // SearchPanel
            // 
            resources.ApplyResources(this.SearchPanel, "SearchPanel");
            this.SearchPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MainTableLayoutPanel.SetColumnSpan(this.SearchPanel, 9);
            this.SearchPanel.Controls.Add(this.SearchTableLayoutPanel);
            this.SearchPanel.Name = "SearchPanel";
            // 
            // SearchTableLayoutPanel
            // 
            resources.ApplyResources(this.SearchTableLayoutPanel, "SearchTableLayoutPanel");
            this.SearchTableLayoutPanel.Controls.Add(this.NextButton, 4, 0);
            this.SearchTableLayoutPanel.Controls.Add(this.label3, 1, 0);
            this.SearchTableLayoutPanel.Controls.Add(this.pictureBox1, 0, 0);
            this.SearchTableLayoutPanel.Controls.Add(this.SelectNameComboBox, 2, 0);
            this.SearchTableLayoutPanel.Controls.Add(this.FindTextBox, 3, 0);
            this.SearchTableLayoutPanel.Controls.Add(this.SelectAllButton, 5, 0);
            this.SearchTableLayoutPanel.Name = "SearchTableLayoutPanel";
            // 
            // NextButton
            // 
            resources.ApplyResources(this.NextButton, "NextButton");
            this.NextButton.ForeColor = System.Drawing.Color.Black;
            this.NextButton.Name = "NextButton";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButtonClick);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::FingerPrint.Properties.Resources.searchB1;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SelectNameComboBox
            // 
            resources.ApplyResources(this.SelectNameComboBox, "SelectNameComboBox");
            this.SelectNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectNameComboBox.FormattingEnabled = true;
            this.SelectNameComboBox.Items.AddRange(new object[] {
            resources.GetString("SelectNameComboBox.Items"),
            resources.GetString("SelectNameComboBox.Items1"),
            resources.GetString("SelectNameComboBox.Items2")});
            this.SelectNameComboBox.Name = "SelectNameComboBox";
            this.SelectNameComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectNameComboBoxSelectedIndexChanged);
            // 
            // FindTextBox
            // 
            resources.ApplyResources(this.FindTextBox, "FindTextBox");
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.TextChanged += new System.EventHandler(this.FindTextBoxTextChanged);
            // 
            // SelectAllButton
            // 
            resources.ApplyResources(this.SelectAllButton, "SelectAllButton");
            this.SelectAllButton.Image = global::FingerPrint.Properties.Resources.plus20;
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButtonClick);
            // 
            // personBindingSource
            // 
            this.personBindingSource.DataSource = typeof(BRIRARIA.FingerDataAccess.Person);
            // 
            // PersonDefineUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.groupBox7);
            this.Name = "PersonDefineUserControl";
            this.Load += new System.EventHandler(this.DefinePersonFormLoad);
            this.Leave += new System.EventHandler(this.DefinePersonFormLeave);
            this.groupBox7.ResumeLayout(false);
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.SearchPanel.ResumeLayout(false);
            this.SearchTableLayoutPanel.ResumeLayout(false);
            this.SearchTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.personBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TableLayoutPanel MainTableLayoutPanel;
        private System.Windows.Forms.Button AddNewButton;
        private System.Windows.Forms.Button SaveButton;
        private BRIRARIA.Information.Controls.PersonBasicInformationEditor personBasicInformationEditor;
        private System.Windows.Forms.BindingSource personBindingSource;
        private System.Windows.Forms.Button CancelmButton;
        private BRIRARIA.Information.Controls.PersonCollectionViewer personCollectionViewer;
        private System.Windows.Forms.Button DeleteButton;
        private System.Windows.Forms.Panel SearchPanel;
        private System.Windows.Forms.TableLayoutPanel SearchTableLayoutPanel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox SelectNameComboBox;
        private System.Windows.Forms.MaskedTextBox FindTextBox;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button NextButton;
    }
}
