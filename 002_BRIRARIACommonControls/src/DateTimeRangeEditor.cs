/*
 * Edits a date range through two child date-time editors, one for the start and one for the end.
 * Appearance and behaviour properties are forwarded to both editors so the two halves stay alike.
 * For the forwarded flags, the getters read the start editor only. The range object behind Value
 * is filled from the editors whenever Value is read, the control is left, or it is validated.
 * Setting Value pushes the range's two ends back into the editors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRARIA.Common.Controls
{
    public partial class DateTimeRangeEditor : UserControl
    {
        public DateTimeRangeEditor()
        {
            InitializeComponent();
        }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimeRangeEditor));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BeginDateTimeEditor = new BRIRARIA.Common.Controls.DateTimeEditor();
            this.EndDateTimeEditor = new BRIRARIA.Common.Controls.DateTimeEditor();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackgroundImage = null;
            this.tableLayoutPanel1.Controls.Add(this.BeginDateTimeEditor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.EndDateTimeEditor, 1, 0);
            this.tableLayoutPanel1.Font = null;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // BeginDateTimeEditor
            // 
            this.BeginDateTimeEditor.AccessibleDescription = null;
            this.BeginDateTimeEditor.AccessibleName = null;
            resources.ApplyResources(this.BeginDateTimeEditor, "BeginDateTimeEditor");
            this.BeginDateTimeEditor.BackgroundImage = null;
            this.BeginDateTimeEditor.Name = "BeginDateTimeEditor";
            this.BeginDateTimeEditor.Value = new System.Nullable<System.DateTime>(new System.DateTime(1, 1, 1, 12, 0, 0, 0));
            // 
            // EndDateTimeEditor
            // 
            this.EndDateTimeEditor.AccessibleDescription = null;
            this.EndDateTimeEditor.AccessibleName = null;
            resources.ApplyResources(this.EndDateTimeEditor, "EndDateTimeEditor");
            this.EndDateTimeEditor.BackgroundImage = null;
            this.EndDateTimeEditor.Name = "EndDateTimeEditor";
            this.EndDateTimeEditor.Value = new System.Nullable<System.DateTime>(new System.DateTime(1, 1, 1, 12, 0, 0, 0));
            // 
            // DateTimeRangeEditor
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DateTimeRangeEditor";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Dispose releases this container only when disposing is true and the container is not
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private DateTimeEditor BeginDateTimeEditor;
        private DateTimeEditor EndDateTimeEditor;
        /// <summary>
        /// These hold the last values given to ColumnSize and RowSize; their getters return these
        /// fields rather than reading the child editors.
        /// </summary>
        private float _columnSize;
        private float _rowSize;
        /// <summary>
        /// Backing flags returned by the IsVertical and ShowLables getters. The child editors
        /// receive these values only once the setters run.
        /// </summary>
        private bool _isVertical = false;
        private bool _showLabels = true;

        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Appearance")]
        public float ColumnSize
        {
            get { return _columnSize; }
            // Stores the size and pushes the same value into both child editors.
            set
            {
                _columnSize = value;
                BeginDateTimeEditor.ColumnSize = value;
                EndDateTimeEditor.ColumnSize = value;
            }
        }
        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Appearance")]
        public float RowSize
        {
            get { return _rowSize; }
            set
            {
                _rowSize = value;
                BeginDateTimeEditor.RowSize = value;
                EndDateTimeEditor.RowSize = value;
            }
        }
        /// <summary>
        /// The setter writes both editors, but the getter reads only the start editor.
        /// ShowErrorMessage and AutoCorrect follow the same pattern.
        /// </summary>
        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Behavior")]
        public bool RaiseException
        {
            get { return BeginDateTimeEditor.RaiseException; }
            set
            {
                BeginDateTimeEditor.RaiseException = value;
                EndDateTimeEditor.RaiseException = value;

            }
        }

        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Behavior")]
        public bool ShowErrorMessage
        {
            get { return BeginDateTimeEditor.ShowErrorMessage; }
            set
            {
                BeginDateTimeEditor.ShowErrorMessage = value;
                EndDateTimeEditor.ShowErrorMessage = value;
            }
        }
        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Behavior")]
        public bool AutoCorrect
        {
            get { return BeginDateTimeEditor.AutoCorrect; }
            set
            {
                BeginDateTimeEditor.AutoCorrect = value;
                EndDateTimeEditor.AutoCorrect = value;
            }
        }
        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Appearance")]
        public bool IsVertical
        {
            get
            {
                return _isVertical;
            }
            set
            {
                _isVertical = value;
                // Either branch leaves both editors with the same orientation as the stored flag.
                if (value == true)
                {
                    BeginDateTimeEditor.IsVertical = true;
                    EndDateTimeEditor.IsVertical = true;
                }
                else
                {
                    BeginDateTimeEditor.IsVertical = false;
                    EndDateTimeEditor.IsVertical = false;
                }
            }
        }
        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Appearance")]
        public bool ShowLables
        {
            get
            {
                return _showLabels;
            }
            set
            {
                _showLabels = value;
                if (value == true)
                {
                    BeginDateTimeEditor.ShowLables = true;
                    EndDateTimeEditor.ShowLables = true;
                }
                else
                {
                    BeginDateTimeEditor.ShowLables = false;
                    EndDateTimeEditor.ShowLables = false;
                }
            }
        }
        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Appearance")]
        public bool IncludeCentury
        {
            get
            {
                return BeginDateTimeEditor.IncludeCentury;
            }
            set
            {
                BeginDateTimeEditor.IncludeCentury = value;
                EndDateTimeEditor.IncludeCentury = value;
                // Setting true also switches both editors to the Persian calendar through
                // IsPersianCalendar and turns on the year in both. Setting false clears only the
                // century and leaves calendar and year as they were.
                if (value == true)
                {
                    IsPersianCalendar = value;
                    BeginDateTimeEditor.IncludeYear = true;
                    EndDateTimeEditor.IncludeYear = true;
                }

            }
        }
        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Appearance")]
        public bool IncludeYear
        {
            get
            {
                return BeginDateTimeEditor.IncludeYear;
            }
            set
            {
                BeginDateTimeEditor.IncludeYear = value;
                // The start editor is written first, then either branch gives both editors the
                // same value, so both end with it.
                if (value == true)
                {
                    BeginDateTimeEditor.IncludeYear = value;
                    EndDateTimeEditor.IncludeYear = value;
                }
                else
                {
                    BeginDateTimeEditor.IncludeYear = false;
                    EndDateTimeEditor.IncludeYear = false;
                }
            }
        }
        [Localizable(true)]
        [System.ComponentModel.Category("BRIRARIA Appearance")]
        public bool IsPersianCalendar
        {
            get
            {
                return BeginDateTimeEditor.IsPersianCalendar;
            }
            set
            {
                BeginDateTimeEditor.IsPersianCalendar = value;
                // As with IncludeYear, both editors end with the given flag, and the getter
                // reports the start editor's value.
                if (value == true)
                {
                    BeginDateTimeEditor.IsPersianCalendar = value;
                    EndDateTimeEditor.IsPersianCalendar = value;
                }
                else
                {
                    BeginDateTimeEditor.IsPersianCalendar = false;
                    EndDateTimeEditor.IsPersianCalendar = false;
                }
            }
        }

        /// <summary>
        /// Range object shared with callers through Value. UpdateData creates it on demand and
        /// refills it from the editors.
        /// </summary>
        DateTimeRange _value;

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Leaving the control copies the editors' values into the range, so a range a caller
            // already holds reflects the edits.
            UpdateData();
        }
        protected override void OnValidating(CancelEventArgs e)
        {
            // If copying the editors' values throws, validation is cancelled and a new exception
            // wrapping the original is thrown. In that case base.OnValidating is not reached.
            try
            {
                UpdateData();
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                throw new Exception("DateTimeRangeEditor, invalid Date/Time", ex);
            }
            
            base.OnValidating(e);
        }

        [Category("BRIRARIA Data")]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTimeRange Value
        {
            get
            {
                // Reading never returns null: UpdateData creates a range when none exists and
                // refreshes both ends from the editors before it is returned.
                UpdateData();
                return _value;
            }
            set
            {
                // Stores the given object itself and shows its two ends in the editors.
                _value = value;
                ShowData();
                
            }
        }
        private void UpdateData()
        {
            // The range is filled in place, so references returned earlier by Value see the new
            // start and end values.
            if (_value == null)
                _value = new DateTimeRange();

            _value.BeginDateTime = BeginDateTimeEditor.Value;
            _value.EndDateTime = EndDateTimeEditor.Value;
        }

        private void ShowData()
        {
            // With no stored range, both editors are given null.
            if (_value != null)
            {
                BeginDateTimeEditor.Value =  _value.BeginDateTime;
                EndDateTimeEditor.Value =  _value.EndDateTime;
                
            }
            else
            {
                BeginDateTimeEditor.Value = null;
                EndDateTimeEditor.Value = null;
            }
        }
    }
}
