namespace BRIRARIA.Common.Controls
{
    partial class TimeRangeEditor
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeRangeEditor));
            this.TimeRangeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.BeginTimeLabel = new System.Windows.Forms.Label();
            this.EndTimeLabel = new System.Windows.Forms.Label();
            this.BeginTimeEditor = new BRIRARIA.Common.Controls.TimeEditor(this.components);
            this.EndTimeEditor = new BRIRARIA.Common.Controls.TimeEditor(this.components);
            this.TimeRangeTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TimeRangeTableLayoutPanel
            // 
            resources.ApplyResources(this.TimeRangeTableLayoutPanel, "TimeRangeTableLayoutPanel");
            this.TimeRangeTableLayoutPanel.Controls.Add(this.BeginTimeLabel, 0, 0);
            this.TimeRangeTableLayoutPanel.Controls.Add(this.EndTimeLabel, 0, 1);
            this.TimeRangeTableLayoutPanel.Controls.Add(this.BeginTimeEditor, 1, 0);
            this.TimeRangeTableLayoutPanel.Controls.Add(this.EndTimeEditor, 1, 1);
            this.TimeRangeTableLayoutPanel.Name = "TimeRangeTableLayoutPanel";
            // 
            // BeginTimeLabel
            // 
            resources.ApplyResources(this.BeginTimeLabel, "BeginTimeLabel");
            this.BeginTimeLabel.Name = "BeginTimeLabel";
            // 
            // EndTimeLabel
            // 
            resources.ApplyResources(this.EndTimeLabel, "EndTimeLabel");
            this.EndTimeLabel.Name = "EndTimeLabel";
            // 
            // BeginTimeEditor
            // 
            this.BeginTimeEditor.AutoCorrect = false;
            resources.ApplyResources(this.BeginTimeEditor, "BeginTimeEditor");
            this.BeginTimeEditor.Name = "BeginTimeEditor";
            this.BeginTimeEditor.RaiseException = false;
            this.BeginTimeEditor.ShowErrorMessage = false;
            this.BeginTimeEditor.Value = new System.DateTime(2008, 9, 14, 0, 0, 0, 0);
            // 
            // EndTimeEditor
            // 
            this.EndTimeEditor.AutoCorrect = false;
            resources.ApplyResources(this.EndTimeEditor, "EndTimeEditor");
            this.EndTimeEditor.Name = "EndTimeEditor";
            this.EndTimeEditor.RaiseException = false;
            this.EndTimeEditor.ShowErrorMessage = false;
            this.EndTimeEditor.Value = new System.DateTime(2008, 9, 14, 0, 0, 0, 0);
            // 
            // TimeRangeEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TimeRangeTableLayoutPanel);
            this.Name = "TimeRangeEditor";
            this.TimeRangeTableLayoutPanel.ResumeLayout(false);
            this.TimeRangeTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel TimeRangeTableLayoutPanel;
        private System.Windows.Forms.Label BeginTimeLabel;
        private TimeEditor BeginTimeEditor;
        private System.Windows.Forms.Label EndTimeLabel;
        private TimeEditor EndTimeEditor;
    }
}
