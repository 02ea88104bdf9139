/*
 * Combines a date box and a time box into one control. The constructor sets the grid's column and
 * row styles, and UpdateLayout places the labels and editors into its cells; UpdateLayout runs
 * again whenever ShowLables or IsVertical changes. The behaviour and format flags are forwarded to
 * the child editors, so the editors hold that state and this control only exposes it. Value splits
 * an incoming moment between the two editors, and on reading it joins the date box's day with the
 * time box's time of day.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRIRARIA.Common.Controls
{
    /// <summary>
    /// A date and a time of day edited together: a DateEditor and a TimeEditor with their labels, laid
    /// out like TimeRangeEditor.
    /// </summary>
    public class DateTimeEditor : UserControl
    {
        private TableLayoutPanel DateTimeTableLayoutPanel = new TableLayoutPanel();
        private Label DateLabel = new Label();
        private Label TimeLabel = new Label();
        private DateEditor DateEditor = new DateEditor();
        private TimeEditor TimeEditor = new TimeEditor();

        public DateTimeEditor()
        {
            // Layout is suspended while the children and styles are set up, and resumed without
            // forcing a layout pass. UpdateLayout runs after the styles exist because it places
            // controls into the grid's cells.
            SuspendLayout();
            DateLabel.Text = "تاریخ";
            TimeLabel.Text = "ساعت";
            DateLabel.AutoSize = TimeLabel.AutoSize = true;
            DateEditor.Dock = TimeEditor.Dock = DockStyle.Fill;
            DateTimeTableLayoutPanel.Dock = DockStyle.Fill;
            // Column 0 sizes to its content and column 1 takes all the remaining width. The two
            // rows split the height evenly, so by default each editor row gets about half of the
            // control's 52 pixels.
            DateTimeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            DateTimeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            DateTimeTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            DateTimeTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            Controls.Add(DateTimeTableLayoutPanel);
            Size = new System.Drawing.Size(160, 52);
            UpdateLayout();
            ResumeLayout(false);
        }

        private float _columnSize;
        [Category("BRIRARIA Appearance")]
        [Localizable(true)]
        public float ColumnSize
        {
            get { return _columnSize; }
            set
            {
                _columnSize = value;
                // Switching column 0 to an absolute width is one-way: ColumnSize 60 makes the
                // first column 60 pixels wide whether or not its content fits, and setting 0 gives
                // a zero-width column rather than the auto size back.
                DateTimeTableLayoutPanel.ColumnStyles[0].SizeType = SizeType.Absolute;
                DateTimeTableLayoutPanel.ColumnStyles[0].Width = value;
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
                // Every row gets the same absolute height, so RowSize 25 makes both rows 25 pixels
                // tall whatever the control's own height is.
                foreach (RowStyle style in DateTimeTableLayoutPanel.RowStyles)
                {
                    style.SizeType = SizeType.Absolute;
                    style.Height = value;
                }
            }
        }

        [Category("BRIRARIA Behavior")]
        public bool RaiseException
        {
            // Reads come from the date box alone, while writes reach both boxes.
            get { return DateEditor.RaiseException; }
            set { DateEditor.RaiseException = TimeEditor.RaiseException = value; }
        }

        [Category("BRIRARIA Behavior")]
        public bool ShowErrorMessage
        {
            get { return DateEditor.ShowErrorMessage; }
            set { DateEditor.ShowErrorMessage = TimeEditor.ShowErrorMessage = value; }
        }

        [Category("BRIRARIA Behavior")]
        public bool AutoCorrect
        {
            get { return DateEditor.AutoCorrect; }
            set { DateEditor.AutoCorrect = TimeEditor.AutoCorrect = value; }
        }

        [Category("BRIRARIA Appearance")]
        public bool IncludeCentury
        {
            // Century, year and calendar only shape how the date is written, so they are forwarded
            // to the date box alone.
            get { return DateEditor.IncludeCentury; }
            set { DateEditor.IncludeCentury = value; }
        }

        [Category("BRIRARIA Appearance")]
        public bool IncludeYear
        {
            get { return DateEditor.IncludeYear; }
            set { DateEditor.IncludeYear = value; }
        }

        [Category("BRIRARIA Appearance")]
        public bool IsPersianCalendar
        {
            get { return DateEditor.IsPersianCalendar; }
            set { DateEditor.IsPersianCalendar = value; }
        }

        private bool _showLabels = true;
        [Category("BRIRARIA Appearance")]
        public bool ShowLables
        {
            get { return _showLabels; }
            set
            {
                // Either flag rebuilds the whole grid through UpdateLayout.
                _showLabels = value;
                UpdateLayout();
            }
        }

        private bool _isVertical = false;
        [Category("BRIRARIA Appearance")]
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
        /// The date of the date box at the time of the time box; null while the date box is empty.
        /// </summary>
        [Category("BRIRARIA Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTime? Value
        {
            get
            {
                // Only the day is taken from the date box and only the time of day from the time
                // box. For example, a day read from the date box and 14:30 read from the time box
                // give that day at 14:30, whatever time the date box's own value carries.
                DateTime? date = DateEditor.Value;
                if (date == null)
                    return null;
                return date.Value.Date + TimeEditor.Value.Value.TimeOfDay;
            }
            set
            {
                // A null value first empties the date box's text. Then both boxes receive the same
                // moment, and the getter later takes only the date part from one and the time of
                // day from the other.
                if (value == null)
                    DateEditor.Text = "";
                DateEditor.Value = value;
                TimeEditor.Value = value;
            }
        }

        /// <summary>
        /// Labels beside their editors in two rows; vertically the labels above their editors. Without
        /// labels the editors stand in one row, or one column when vertical.
        /// </summary>
        private void UpdateLayout()
        {
            TableLayoutPanel panel = DateTimeTableLayoutPanel;
            panel.SuspendLayout();
            // The grid is emptied and reset to two by two before placing, so switching layouts
            // cannot leave a control in its previous cell.
            panel.Controls.Clear();
            panel.ColumnCount = 2;
            panel.RowCount = 2;
            if (_showLabels)
            {
                panel.Controls.Add(DateLabel, 0, 0);
                // Horizontally, each label sits beside its editor, with the date in row 0 and the
                // time in row 1. Vertically, the labels fill row 0 above their editors in row 1,
                // with the date in column 0 and the time in column 1.
                panel.Controls.Add(DateEditor, _isVertical ? 0 : 1, _isVertical ? 1 : 0);
                panel.Controls.Add(TimeLabel, _isVertical ? 1 : 0, _isVertical ? 0 : 1);
                panel.Controls.Add(TimeEditor, 1, 1);
            }
            else
            {
                panel.Controls.Add(DateEditor, 0, 0);
                // Without labels, the date box takes column 0, row 0. The time box goes to column
                // 1, row 0, or to column 0, row 1 when vertical. The unused row or column stays
                // empty but keeps its style.
                panel.Controls.Add(TimeEditor, _isVertical ? 0 : 1, _isVertical ? 1 : 0);
            }
            panel.ResumeLayout();
        }
    }
}
