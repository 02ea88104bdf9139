/*
 * Edits a single Person. Setting Value copies the person's fields into the text boxes, section
 * list, check boxes and picture; reading Value or leaving the control writes the controls back
 * into that same Person object, unless disableUpdate is true. The photo is stored as bytes: they
 * are decoded for display, and on write-back the shown image is encoded again as GIF. A separate
 * tab gathers settings for several people into three object fields, each holding true, false or
 * null, where null means that setting is left out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;

namespace BRIRARIA.Information.Controls
{
    public partial class PersonBasicInformationEditor : UserControl
    {
        /// <summary>
        /// The Person being edited. Write-back changes this same instance, so the caller's
        /// reference sees every edit.
        /// </summary>
        Person _value;

        [Browsable(false)]
        [Category("BRIRARIA Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Person Value
        {
            // Reading has a side effect. Unless disableUpdate is true, the current control
            // contents are first written into _value, so the returned object includes edits not
            // yet committed.
            get
            {
                if (!disableUpdate)
                {
                    UpdateData();
                }
                return _value;
            }
            set
            {
                // Assigning null does not throw: ShowData then resets the controls to their
                // defaults.
                _value = value;
                ShowData();
            }
        }

        /// <summary>
        /// Each holds a boxed true or false while its include box is ticked and null while it is
        /// not, so a consumer can tell "set to false" from "leave unchanged". Only the check box
        /// handlers below change them, so they stay null until one of those fires.
        /// </summary>
        public object MultiChangeIsIoAllowed;
        public object MultiChangeGetIoImage;
        public object MultiChangeActiveRelay;

        public bool ReadOnlyPerno
        {
            get { return txtPerno.ReadOnly; }
            set { txtPerno.ReadOnly = value; }
        }

        /// <summary>
        /// Both accessors move focus to the personnel-number box. The getter returns whether focus
        /// was taken, and the setter ignores the assigned value.
        /// </summary>
        public bool FocusPerno
        {
            get { return txtPerno.Focus(); }
            set { txtPerno.Focus(); }
        }

        /// <summary>
        /// The Perno as it was when last shown, captured by ShowData before any edit can change it.
        /// </summary>
        public long OldPerno;
        /// <summary>
        /// When true, neither reading Value nor leaving the control copies the controls into
        /// _value.
        /// </summary>
        public bool disableUpdate = false;
        private void ShowData()
        {
            // Cleared first so that a non-manager never shows the password of the person shown
            // before.
            txtManagerPassword.Text = "";
            if (_value != null)
            {
                // A Perno of 0 is shown as an empty box rather than "0".
                if (_value.Perno == 0)
                {
                    txtPerno.Text = "";
                }
                else
                {
                    txtPerno.Text = _value.Perno.ToString();
                }

                OldPerno = _value.Perno;
                txtCardNumber.Text = _value.CardNumber;
                txtFirstName.Text = _value.FirstName;
                txtLastName.Text = _value.LastName;

                // With no section, the first list entry is selected if the list has any. The next
                // write-back stores that entry, so the person then holds the first section.
                if (_value.Section == null)
                {
                    if (CmBoxSection.Items.Count > 0)
                    {
                        CmBoxSection.SelectedIndex = 0;
                    }
                }
                else
                {
                    CmBoxSection.SelectedItem = _value.Section;
                }
                ManagerCheckBox.Checked = _value.Manager;

                // Only managers get their password filled in; for everyone else the box stays
                // empty from the clear above.
                if (_value.Manager)
                {
                    txtManagerPassword.Text = _value.ManagerPassword;
                }

                ChBoxGetIoImage.Checked = _value.GetIoImage;
                ChBoxIsIoAllowed.Checked = _value.IsIoAllowed;
                CheckBoxActivateRelay.Checked = _value.IsRelayAllowed;
                PersonelPictureBox.Image = GetPersonelImage();
            }
            else
            {
                // With no person, the controls return to new-entry defaults; I/O allowed stays
                // ticked, as in the designer.
                txtPerno.Text = null;
                txtFirstName.Text = null;
                txtLastName.Text = null;
                txtCardNumber.Text = null;
                txtManagerPassword.Text = null;
                CmBoxSection.SelectedValue = null;
                ManagerCheckBox.Checked = false;
                ChBoxGetIoImage.Checked = false;
                CheckBoxActivateRelay.Checked = false;
                ChBoxIsIoAllowed.Checked = true;
            }
        }

        private void UpdateData()
        {
            if (_value != null)
            {
                long perno;
                // A number that fails to parse, such as "" or "12a", leaves the stored Perno
                // unchanged instead of zeroing it.
                if (long.TryParse(txtPerno.Text, out perno))
                {
                    if (_value.Perno != perno)
                    {
                        _value.Perno = perno;
                    }
                }
                _value.CardNumber = txtCardNumber.Text;
                _value.FirstName = txtFirstName.Text;
                _value.LastName = txtLastName.Text;
                try
                {
                    // A selected item that is not a Section throws InvalidCastException and is
                    // stored as null. An empty selection casts to null without throwing.
                    _value.Section = (Section)CmBoxSection.SelectedItem;
                }
                catch (InvalidCastException)
                {
                    _value.Section = null;
                }
                _value.Manager = ManagerCheckBox.Checked;

                // A non-manager always gets an empty password, so unticking Manager erases a
                // stored password on the next write-back.
                if (ManagerCheckBox.Checked)
                {
                     _value.ManagerPassword = txtManagerPassword.Text;
                }
                else
                {
                    _value.ManagerPassword = "";
                }

                _value.IsIoAllowed = ChBoxIsIoAllowed.Checked;
                _value.GetIoImage = ChBoxGetIoImage.Checked;
                _value.IsRelayAllowed = CheckBoxActivateRelay.Checked;
                // The picture is encoded again on every write-back, even when it has not changed.
                _value.PersonelImage = SetPersonelImage();
            }
        }

        /// <summary>
        /// A person saved without a card number gets card number 0.
        /// </summary>
        public void SetZeroForCardNumber()
        {
            txtCardNumber.Text = "0";
        }

        public void UpdateCardNumber()
        {
            // Reads Perno from _value, not from the text box, so it reflects the last write-back;
            // _value must be non-null.
            txtCardNumber.Text = _value.Perno.ToString();
        }

        /// <summary>
        /// Leaving the control commits the edits, so the Person stays current even if Value is
        /// never read.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (!disableUpdate)
            {
                UpdateData();
            }
        }

        public PersonBasicInformationEditor()
        {
            InitializeComponent();
        }

        private void BtnChooseImageClick(object sender, EventArgs e)
        {
            OpenFileDialog loadPicture = new OpenFileDialog();
            loadPicture.Title = "Open Image";
            loadPicture.Filter = "Image Files (*.jpg,*.jpeg,*.bmp,*.tiff,*.giff,*.mpeg,*.png)|*.jpg;*.jpeg;*.bmp;*.tiff;*.giff;*.mpeg;*.png|All files (*.*)|*.*";
            if (loadPicture.ShowDialog() == DialogResult.OK)
            {
                var file = new FileInfo(loadPicture.FileName);
                // Files over 32767 bytes are refused with a message, and the current picture is
                // kept.
                if (file.Length > 32767)
                {
                    MessageBox.Show(MainResource.FileSizeIsTooHuge, MainResource.Alert, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                try
                {
                    // Image.FromFile raises OutOfMemoryException for files it cannot decode as an
                    // image, so that case is reported to the user instead of ending the program.
                    PersonelPictureBox.Image = Image.FromFile(loadPicture.FileName);
                }
                catch (OutOfMemoryException ex)
                {
                    MessageBox.Show(ex.Message, MainResource.Alert, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
            loadPicture.Dispose();
        }

        /// <summary>
        /// Any failure to load or decode returns null, which leaves the picture box empty.
        /// </summary>
        private Image GetPersonelImage()
        {
            try
            {
                if (_value.PersonelImage == null)
                {
                    // The fallback image is read from no_photo.jpg in the startup folder, not from
                    // the embedded resource the designer assigns.
                    return Image.FromFile(Application.StartupPath + "\\no_photo.jpg");
                }
                else
                {
                    return Image.FromStream(new MemoryStream(_value.PersonelImage));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// If the picture box has no image, Save throws, the error is swallowed, and an empty array
        /// is returned.
        /// </summary>
        private byte[] SetPersonelImage()
        {
            var ms = new MemoryStream();
            try
            {
                PersonelPictureBox.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
            }
            catch
            {
            }
            return ms.ToArray();
        }

        private void ManagerCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The password label and box are visible only while Manager is ticked.
            txtManagerPassword.Visible = lblManagerPassword.Visible = ManagerCheckBox.Checked;
        }

        /// <summary>
        /// Ticking the include box copies the matching value box into the field, for example true
        /// if I/O allowed is ticked; unticking it sets null.
        /// </summary>
        private void checkBoxIncludeIsIoAllowed_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIncludeIsIoAllowed.Checked)
            {
                if (ChBoxIsIoAllowedMultiUser.Checked)
                {
                    MultiChangeIsIoAllowed = true;
                }
                else
                {
                    MultiChangeIsIoAllowed = false;
                }
            }
            else
            {
                MultiChangeIsIoAllowed = null;
            }
        }

        private void checkBoxIncludeGetIoImage_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIncludeGetIoImage.Checked)
            {
                if (ChBoxGetIoImageMultiUser.Checked)
                {
                    MultiChangeGetIoImage = true;
                }
                else
                {
                    MultiChangeGetIoImage = false;
                }
            }
            else
            {
                MultiChangeGetIoImage = null;
            }
        }

        private void checkBoxIncludeActivateRelay_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIncludeActivateRelay.Checked)
            {
                if (chkActivateRelayMultiUser.Checked)
                {
                    MultiChangeActiveRelay = true;
                }
                else
                {
                    MultiChangeActiveRelay = false;
                }
            }
            else
            {
                MultiChangeActiveRelay = null;
            }
        }

        /// <summary>
        /// All three value check boxes share this handler, so it recomputes all three fields. For
        /// example, with relay included and the relay value unticked, MultiChangeActiveRelay
        /// becomes false; with relay not included, it becomes null.
        /// </summary>
        private void ChBoxIsIoAllowedMultiUser_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIncludeIsIoAllowed.Checked)
            {
                if (ChBoxIsIoAllowedMultiUser.Checked)
                {
                    MultiChangeIsIoAllowed = true;
                }
                else
                {
                    MultiChangeIsIoAllowed = false;
                }
            }
            else
            {
                MultiChangeIsIoAllowed = null;
            }

            if (checkBoxIncludeGetIoImage.Checked)
            {
                if (ChBoxGetIoImageMultiUser.Checked)
                {
                    MultiChangeGetIoImage = true;
                }
                else
                {
                    MultiChangeGetIoImage = false;
                }
            }
            else
            {
                MultiChangeGetIoImage = null;
            }

            if (checkBoxIncludeActivateRelay.Checked)
            {
                if (chkActivateRelayMultiUser.Checked)
                {
                    MultiChangeActiveRelay = true;
                }
                else
                {
                    MultiChangeActiveRelay = false;
                }
            }
            else
            {
                MultiChangeActiveRelay = null;
            }
        }
    }
}
