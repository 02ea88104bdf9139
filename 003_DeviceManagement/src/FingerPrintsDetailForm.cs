/*
 * Displays a single captured fingerprint. The caller sets the name, quality, finger number and raw
 * image properties, then shows the form. The Load handler turns those values into label text, a
 * colour-coded quality bar, a bitmap and a marker on the hand picture. The properties must be set
 * before the form loads, because they are read only once, there. Escape or the Cancel button
 * closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrirariaClocks;
using System.Drawing.Imaging;

namespace DeviceManagement
{
    public partial class FingerPrintsDetailForm : Form
    {
        private String _lastName;
        private String _firstName;
        /// <summary>
        /// This is nullable: a null quality fails both range tests in the Load handler and lands in
        /// the red branch, with nothing printed for the number.
        /// </summary>
        private int? _quality;
        private int _fingerNo;
        /// <summary>
        /// Holds raw sensor bytes, converted to a bitmap on load; null leaves the picture empty.
        /// </summary>
        private byte[] _image;

        public String LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public String FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public int? Quality
        {
            get { return _quality; }
            set { _quality = value; }
        }

        public int FingerNo
        {
            get { return _fingerNo; }
            set { _fingerNo = value; }
        }

        public byte[] Image
        {
            get { return _image; }
            set { _image = value; }
        }

        public FingerPrintsDetailForm()
        {
            InitializeComponent();
        }
        private void ClockFingerPrintsDetailForm_Load(object sender, EventArgs e)
        {
            PersonNameLabel.Text = _lastName + " - " + _firstName;

            // For example, 85 gives green and the good text, and 60 gives yellow and the normal
            // text. 30 gives red with the unknown-quality text, because values below 40 share the
            // red branch with null.
            if (_quality > 80)
            {
                QualityLabel.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
                QualityLabel.Text = MainResource.Quality + _quality + "," + MainResource.QualityGood;
            }
            else if ((_quality <= 80) && (_quality >= 40))
            {
                QualityLabel.BackColor = System.Drawing.Color.FromArgb(255, 215, 0);
                QualityLabel.Text = MainResource.Quality + _quality + "," + MainResource.QualityNormal;
            }
            else
            {
                QualityLabel.BackColor = System.Drawing.Color.FromArgb(251, 0, 0);
                QualityLabel.Text = MainResource.Quality + _quality + "," + MainResource.UnknownQuality;
            }

            FingerNoLabel.Text = _fingerNo.ToString();

            if (_image != null)
            {
                SensorImagePictureBox.Image = (System.Drawing.Image)BrirariaClocks.Sensor.ConvertToBitmap(_image);
            }

            ViewFingerPrintNo();
        }

        /// <summary>
        /// Numbers 1 to 5 mark left fingers 1 to 5, and 6 to 10 mark right fingers 5 down to 1, so
        /// 7 shows the right finger 4 marker; 0 changes nothing.
        /// </summary>
        private void ViewFingerPrintNo()
        {
            if (_fingerNo != 0)
            {
                if (_fingerNo == 1)
                { LeftFinger1pictureBox.Visible = true; }
                else if (_fingerNo == 2)
                { LeftFinger2pictureBox.Visible = true; }
                else if (_fingerNo == 3)
                { LeftFinger3pictureBox.Visible = true; }
                else if (_fingerNo == 4)
                { LeftFinger4pictureBox.Visible = true; }
                else if (_fingerNo == 5)
                { LeftFinger5pictureBox.Visible = true; }
                else if (_fingerNo == 6)
                { RightFinger5pictureBox.Visible = true; }
                else if (_fingerNo == 7)
                { RightFinger4pictureBox.Visible = true; }
                else if (_fingerNo == 8)
                { RightFinger3pictureBox.Visible = true; }
                else if (_fingerNo == 9)
                { RightFinger2pictureBox.Visible = true; }
                else if (_fingerNo == 10)
                { RightFinger1pictureBox.Visible = true; }
                else
                {
                    // Any other nonzero number hides all ten markers; a matched number only shows
                    // its own marker and leaves the others as they were.
                    RightFinger1pictureBox.Visible = false;
                    RightFinger2pictureBox.Visible = false;
                    RightFinger3pictureBox.Visible = false;
                    RightFinger4pictureBox.Visible = false;
                    RightFinger5pictureBox.Visible = false;

                    LeftFinger1pictureBox.Visible = false;
                    LeftFinger2pictureBox.Visible = false;
                    LeftFinger3pictureBox.Visible = false;
                    LeftFinger4pictureBox.Visible = false;
                    LeftFinger5pictureBox.Visible = false;
                }
            }
        }

        private void FingerPrintsDetailForm_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyData carries modifiers, so Shift+Escape does not match; KeyPreview on the form
            // lets this fire even when a child control has focus.
            if (e.KeyData == Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
