/*
 * A masked HH:mm box holding a nullable DateTime whose date part is today. Reading Value parses
 * Text through UpdateTime and rewrites Text from the result, and setting Value writes Text through
 * UpdateText. With AutoCorrect on, out-of-range hours and minutes fall back to the current time.
 * Otherwise a bad value makes the DateTime constructor throw, and OnLeave and OnValidating catch
 * that.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRIRARIA.Common.Controls
{
    public class TimeEditor : MaskedTextBox
    {
        ErrorProvider er = new ErrorProvider();

        private bool _raiseException = false;
        [Category("BRIRARIA Behavior")]
        public bool RaiseException
        {
            set { _raiseException = value; }
            get { return _raiseException; }
        }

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
            set { _autoCorrect = value; }
            get { return _autoCorrect; }
        }

        /// <summary>
        /// Starts at the current time. While it is null, UpdateText leaves Text unchanged.
        /// </summary>
        private DateTime? _value = DateTime.Now;
        [Category("BRIRARIA Data")]
        public DateTime? Value
        {
            get 
            {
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
            // Reset first, so if an exception escapes below, _value stays at 0001-01-01 00:00
            // rather than keeping the previous time.
            _value = new DateTime();
            // These defaults are what the catch uses when Substring throws before TryParse runs,
            // for example on text shorter than two characters.
            int hour = DateTime.Now.Hour, min = DateTime.Now.Minute;
            try
            {
                // TryParse writes 0 on failure, so without AutoCorrect an unreadable field becomes
                // 0. An hour of 24 or more is kept and makes the constructor throw. Example:
                // "25:10" with AutoCorrect gives the current hour and minute 10.
                if (!int.TryParse(this.Text.Substring(0, 2), out hour) || hour >= 24)
                    if (_autoCorrect) hour = DateTime.Now.Hour;
                
                if (!int.TryParse(this.Text.Substring(3, 2), out min) || min > 59 )
                    if (_autoCorrect) min = DateTime.Now.Minute;
                
                this._value = new DateTime(DateTime.Now.Year , DateTime.Now.Month, DateTime.Now.Day, hour, min, 0);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Reached when Substring finds the text too short or the constructor rejects a
                // value. Without AutoCorrect, a rejected hour or minute is used again, so the
                // constructor throws a second time. That exception leaves the method with Text
                // unchanged.
                if(_autoCorrect)
                {
                    hour = DateTime.Now.Hour;
                    min = DateTime.Now.Minute;
                }
                this._value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, min, 0);
                
            }
            catch (Exception exp)
            {
                // Text is rewritten from _value before the exception is rethrown.
                UpdateText();
                throw exp;
            }
            // Rewrites Text as two-digit HH:mm from the time just built.
            UpdateText();
        }

        private void UpdateText()
        {
            if (_value != null)
                this.Text = ((DateTime)_value).Hour.ToString("00") + ":" + ((DateTime)_value).Minute.ToString("00");
        }

        public TimeEditor()
        {
            this.Mask = "00:00";
        }
        public TimeEditor(System.ComponentModel.IContainer container) 
            : this()
        {
            // Registers with the container so that disposing the container disposes this editor.
            // TimeRangeEditor's designer code creates its editors this way.
            container.Add(this);
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            try
            {
                // On success, this also rewrites the text in normalized HH:mm form.
                UpdateTime();
                er.Clear();
            }
            catch (Exception)
            {
                if (_showErrorMessage)
                {
                    MessageBox.Show("Invalid Time");
                    
                }
                if(_raiseException)
                    er.SetError(this, "Invalid Time");
            }
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                UpdateTime();
            }
            catch (Exception)
            {
                // OnLeave reports the failure as ShowErrorMessage and RaiseException ask; here the
                // focus is only held.
                e.Cancel = true;

            }
            base.OnValidating(e);
        }

    }
}
