/*
 * A user control that pairs two TimeEditor boxes, each with a label, to edit a TimeRange. Behavior
 * flags set here are copied onto both editors, and the appearance properties rearrange or resize
 * the table that holds them. Reading Value pulls both editors' times into the stored TimeRange,
 * creating one if none is set, then rewrites both boxes. Setting Value writes the stored times
 * into the boxes. OnValidating cancels when reading either editor throws, keeping focus in the
 * control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRARIA.Common.Controls
{
    public partial class TimeRangeEditor : UserControl
    {
        private float _columnSize;
        [Category("BRIRARIA Appearance")]
        [Localizable(true)]
        public float ColumnSize
        {
            get { return _columnSize; }
            set 
            { 
                _columnSize = value;
                // Switches the first column to a fixed pixel width. In the designer layout, column
                // 0 is the label column.
                TimeRangeTableLayoutPanel.ColumnStyles[0].SizeType = SizeType.Absolute;
                TimeRangeTableLayoutPanel.ColumnStyles[0].Width = value;
            }
        }
        private float _rowSize;
        [Category("BRIRARIA Appearance")]
        [Localizable(true)]
        public float RowSize
        {
            get { return _rowSize; }
            set 
            { 
                _rowSize = value;
                // Both rows get the same absolute height. Example: RowSize 24 makes each row 24
                // pixels tall.
                TimeRangeTableLayoutPanel.RowStyles[0].SizeType = SizeType.Absolute;
                TimeRangeTableLayoutPanel.RowStyles[1].SizeType = SizeType.Absolute;
                TimeRangeTableLayoutPanel.RowStyles[0].Height = value;
                TimeRangeTableLayoutPanel.RowStyles[1].Height = value;
            }
        }

        private bool _raiseException;
        [Localizable(true)]
        [Category("BRIRARIA Behavior")]
        public bool RaiseException
        {
            get { return _raiseException; }
            set
            {
                // The stored flag and both editors' flags always end up equal to the value just
                // set.
                _raiseException = value;
                if(value)
                {
                    BeginTimeEditor.RaiseException = true;
                    EndTimeEditor.RaiseException = true;
                }
                else
                {
                    BeginTimeEditor.RaiseException = false;
                    EndTimeEditor.RaiseException = false;
                }
            }
        }

        private bool _showErrorMessage;
        [Localizable(true)]
        [Category("BRIRARIA Behavior")]
        public bool ShowErrorMessage
        {
            get { return _showErrorMessage; }
            set 
            {
                // As with RaiseException, both editors receive the same value.
                _showErrorMessage = value;
                if (value)
                {
                    BeginTimeEditor.ShowErrorMessage = true;
                    EndTimeEditor.ShowErrorMessage = true;
                }
                else
                {
                    BeginTimeEditor.ShowErrorMessage = false;
                    EndTimeEditor.ShowErrorMessage = false;
                }
            }
        }

        private bool _autoCorrect;
        [Localizable(true)]
        [Category("BRIRARIA Behavior")]
        public bool AutoCorrect
        {
            get { return _autoCorrect; }
            set 
            {
                // Each editor applies AutoCorrect on its own when its text is parsed.
                _autoCorrect = value;
                if (value)
                {
                    BeginTimeEditor.AutoCorrect = true;
                    EndTimeEditor.AutoCorrect = true;
                }
                else
                {
                    BeginTimeEditor.AutoCorrect = false;
                    EndTimeEditor.AutoCorrect = false;
                }
            }
        }

        [Localizable(true)]
        [Category("BRIRARIA Appearance")]
        public string BeginTimeText
        {
            // The text lives only in the label, so it survives when ShowLables removes the labels
            // from the table.
            get { return BeginTimeLabel.Text; }
            set { BeginTimeLabel.Text = value; }
        }
        [Localizable(true)]
        [Category("BRIRARIA Appearance")]
        public string EndTimeText
        {
            get { return EndTimeLabel.Text; }
            set { EndTimeLabel.Text = value; }
        }

        private bool _showLabels = true;
        [Localizable(true)]
        [Category("BRIRARIA Appearance")]
        public bool ShowLables
        {
            get { return _showLabels; }
            set
            {
                // The layout is rebuilt at once, so the order of setting this and IsVertical does
                // not matter.
                _showLabels = value;
                UpdateLayout();
            }
        }

        private bool _isVertical = false;
        [Category("BRIRARIA Appearance")]
        [Localizable(true)]
        public bool IsVertical
        {
            get { return _isVertical; }
            set
            {
                _isVertical = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// Rebuilds the table from scratch. All cells are cleared and the controls are re-added at
        /// positions chosen by the two flags. Hidden labels are removed from the table rather than
        /// made invisible.
        /// </summary>
        private void UpdateLayout()
        {
            TimeRangeTableLayoutPanel.SuspendLayout();
            // Controls.Clear removes the controls from the table without disposing them, so they
            // can be added back below.
            TimeRangeTableLayoutPanel.Controls.Clear();

            if (_showLabels)
            {
                if (_isVertical)
                {
                    //[][]
                    //[][]
                    TimeRangeTableLayoutPanel.ColumnCount = 2;
                    TimeRangeTableLayoutPanel.RowCount = 2;
                    // Vertical: each label sits above its editor, with Begin in column 0 and End
                    // in column 1.
                    TimeRangeTableLayoutPanel.Controls.Add(BeginTimeLabel, 0, 0);
                    TimeRangeTableLayoutPanel.Controls.Add(EndTimeEditor, 1, 1);
                    TimeRangeTableLayoutPanel.Controls.Add(EndTimeLabel, 1, 0);
                    TimeRangeTableLayoutPanel.Controls.Add(BeginTimeEditor, 0, 1);
                }
                else
                {
                    TimeRangeTableLayoutPanel.ColumnCount = 2;
                    TimeRangeTableLayoutPanel.RowCount = 2;
                    // Horizontal: each label sits left of its editor, with Begin in row 0 and End
                    // in row 1, as in the designer layout.
                    TimeRangeTableLayoutPanel.Controls.Add(BeginTimeLabel, 0, 0);
                    TimeRangeTableLayoutPanel.Controls.Add(EndTimeEditor, 1, 1);
                    TimeRangeTableLayoutPanel.Controls.Add(EndTimeLabel, 0, 1);
                    TimeRangeTableLayoutPanel.Controls.Add(BeginTimeEditor, 1, 0);
                }
            }
            else
            {
                if (_isVertical)
                {
                    //[]
                    //[]
                    TimeRangeTableLayoutPanel.ColumnCount = 1;
                    TimeRangeTableLayoutPanel.RowCount = 2;
                    // Without labels and vertical, the begin box sits above the end box in a
                    // single column.
                    TimeRangeTableLayoutPanel.Controls.Add(EndTimeEditor, 0, 1);
                    TimeRangeTableLayoutPanel.Controls.Add(BeginTimeEditor, 0, 0);
                }
                else
                {
                    //[][]
                    TimeRangeTableLayoutPanel.RowCount = 1;
                    // Without labels and horizontal, the two editors sit side by side in one row.
                    TimeRangeTableLayoutPanel.ColumnCount = 2;
                    TimeRangeTableLayoutPanel.Controls.Add(BeginTimeEditor, 0, 0);
                    TimeRangeTableLayoutPanel.Controls.Add(EndTimeEditor, 1, 0);
                }
            }
            // The parameterless ResumeLayout also performs the pending layout.
            TimeRangeTableLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Null until Value is set or read. UpdateTime and UpdateText then create an empty
        /// TimeRange.
        /// </summary>
        private TimeRange _value;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TimeRange Value
        {
            get 
            {
                // Reading Value copies both editors' times in and can throw, as the editors' own
                // Value getters can.
                UpdateTime();
                return _value; 
            }
            set 
            {
                _value = value;
                UpdateText();
            }
        }

        private void UpdateTime()
        {
            if(_value == null) _value = new TimeRange();
            try
            {
                // Each editor's getter parses its own box and may throw. A failure on the end time
                // leaves the begin time already updated in _value.
                _value.BeginTime = BeginTimeEditor.Value.Value;
                _value.EndTime = EndTimeEditor.Value.Value;
            }
            catch (Exception e)
            {
                throw e;
            }
            // Writes the kept times back to both boxes in HH:mm form.
            UpdateText();
        }

        private void UpdateText()
        {
            // With no value set, an empty TimeRange is created so both boxes show its times.
            if (_value == null) _value = new TimeRange();
            UpdateTextbox(BeginTimeEditor, _value.BeginTime);
            UpdateTextbox(EndTimeEditor, _value.EndTime);
        }

        private void UpdateTextbox(TimeEditor textbox, DateTime time)
        {
            // Sets Text directly rather than the editor's Value, so the editor's own stored time
            // changes only when its Value getter later reparses this text. Example: 9:05 is shown
            // as 09:05.
            textbox.Text = time.Hour.ToString("00") + ":" + (time.Minute.ToString("00"));
        }

        public TimeRangeEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancels validation, so focus stays here, when either time fails to parse.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                UpdateTime();
            }
            catch (Exception)
            {
                e.Cancel = true;
            }
            base.OnValidating(e);
        }

        public Color ControlBackColor
        {
            // Read from the begin box only. Setting it colors both boxes.
            get { return BeginTimeEditor.BackColor; }
            set
            {
                BeginTimeEditor.BackColor = value;
                EndTimeEditor.BackColor = value;
            }
        }
    }
}
