/*
 * A masked text box that keeps a nullable date in _value in step with its Text. UpdateDate parses
 * Text into _value only when Modified is set. UpdateText writes _value back to Text and then
 * clears Modified, and OnTextChanged sets Modified again after any edit. The year and century
 * options choose the mask and are also pushed into static settings on BRIRARIADateTime, which
 * every caller of that class shares. Exceptions raised while parsing are caught by OnLeave, which
 * reports them, and by OnValidating, which keeps focus here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRIRARIA.Common.Controls
{
    /// <summary>
    /// A masked date box. Parsing and formatting, including Persian calendar handling, are done by
    /// BRIRARIADateTime.
    /// </summary>
    public class DateEditor : MaskedTextBox
    {
        /// <summary>
        /// Carries the error icon that OnLeave sets on a parse failure and clears after a
        /// successful parse.
        /// </summary>
        ErrorProvider er = new ErrorProvider();

        /// <summary>
        /// Passed to StringToDate. In OnLeave it also decides whether a parse failure sets the
        /// error icon.
        /// </summary>
        private bool _raiseException = false;
        [Category("BRIRARIA Behavior")]
        public bool RaiseException
        {
            set { _raiseException = value; }
            get { return _raiseException; }
        }


        /// <summary>
        /// Passed to StringToDate. In OnLeave it also decides whether a parse failure pops up a
        /// message box.
        /// </summary>
        private bool _showErrorMessage = false;
        [Category("BRIRARIA Behavior")]
        public bool ShowErrorMessage
        {
            set { _showErrorMessage = value; }
            get { return _showErrorMessage; }
        }

        private bool _autoCorrect = false;
        [Category("BRIRARIA Behavior")]
        public bool AutoCorrect
        {
            set 
            {
                _autoCorrect = value;
                // Also sets a setting on BRIRARIADateTime, which acts beyond this one instance.
                BRIRARIADateTime.AutoCorrect = _autoCorrect;
            }
            get { return _autoCorrect; }
        }

        private bool _includeCentury = false;
        [Category("BRIRARIA Appearance")]
        public bool IncludeCentury
        {
            get { return _includeCentury; }
            set
            {
                _includeCentury = value;
                BRIRARIADateTime.IncludeCentury = _includeCentury;
                // A century implies a year, so turning the century on also turns the year on, both
                // here and in the static setting.
                if (value)
                {
                    _includeYear = true;
                    BRIRARIADateTime.IncludeYear = true;
                }
                UpdateMask();
            }
        }

        private bool _includeYear = true;
        [Category("BRIRARIA Appearance")]
        public bool IncludeYear
        {
            get { return _includeYear; }
            set 
            {
                _includeYear = value;
                BRIRARIADateTime.IncludeYear = _includeYear;
                // Turning the year off also clears the century flag, so UpdateMask falls through
                // to the two-part mask.
                if(!value)
                    _includeCentury = false;
                UpdateMask();
            }
        }


        /// <summary>
        /// Starts at the current date and time. While it is null, UpdateText leaves Text as it is.
        /// </summary>
        private DateTime? _value = DateTime.Now;
        private bool _isPersianCalendar = true;
        [Category("BRIRARIA Appearance")]
        public bool IsPersianCalendar
        {
            get { return _isPersianCalendar; }
            // The date is parsed from the text with the old calendar before the flag changes, then
            // written out in the new one. Swapping these steps would read the text in the wrong
            // calendar.
            set { UpdateDate();
            _isPersianCalendar = value;
            UpdateText();
            }
        }
        
        public DateEditor()
        {
            // Matches the default flags: a year without a century.
            this.Mask = "00/00/00";
        }

        private void UpdateMask()
        {
            // Example: with century on the mask is 0000/00/00, with only the year it is 00/00/00,
            // and with neither it is 00/00. UpdateText then reformats the current value to fit.
            if(_includeCentury)
            {
                this.Mask = "0000/00/00";
                    
            }
            else if (_includeYear)
            {
                this.Mask = "00/00/00"; 
            }
            else
            {
                this.Mask = "00/00";
            }
            UpdateText();
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("BRIRARIA Data")]
        public DateTime? Value
        {
            get
            {
                // Reading Value first parses any pending edit. The getter can therefore throw
                // whatever StringToDate throws, and it also rewrites Text.
                UpdateDate();
                return _value;
            }
            set 
            { 
                _value = value;
                UpdateText(); 
            }
        }

        /// <summary>
        /// Any text change marks the box as modified; UpdateText clears the mark after its own
        /// reformatting.
        /// </summary>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            this.Modified = true;
        }
        private void UpdateDate()
        {
            // Only edited text is parsed. Text this control formatted itself leaves _value
            // untouched.
            if (this.Modified)
                _value = BRIRARIADateTime.StringToDate(this.Text, _includeCentury, _includeYear, AutoCorrect, IsPersianCalendar, _raiseException, _showErrorMessage);
            UpdateText();
        }

        private void UpdateText()
        {
            if (_value != null)
            {
                this.Text = BRIRARIADateTime.FormatDate((DateTime)_value, _includeCentury, _includeYear, _autoCorrect, _isPersianCalendar);
                // Setting Text above raises OnTextChanged, which sets Modified. Clearing it
                // afterwards marks the text as matching _value.
                this.Modified = false;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            try
            {
                UpdateDate();
                if (_autoCorrect)
                {
                    UpdateText();
                    UpdateDate();
                }
                // Reached only when parsing did not throw.
                er.Clear();
            }
            catch (Exception)
            {
                // The parse exception is absorbed here. The message box and the error icon are
                // each shown only if their own flag is on.
                if (_showErrorMessage)
                {
                    MessageBox.Show("Invalid Date");

                }
                if (_raiseException)
                    er.SetError(this, "Invalid Date");
            }
        }

        /// <summary>
        /// Cancels validation, keeping focus here, on a bad date; OnLeave reports it as
        /// ShowErrorMessage and RaiseException ask.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                UpdateDate();
            }
            catch (Exception)
            {
                e.Cancel = true;

            }
            base.OnValidating(e);
        }
    }
}
