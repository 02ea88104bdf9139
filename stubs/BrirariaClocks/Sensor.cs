// Stand-in for the maker's clock device library (BrirariaClocks): the clock's fingerprint sensor, answered by the
// simulated device at the clock's address. There is no finger on a simulated sensor, so scans end in ScanState.TimeOut.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BrirariaClocks
{
    public class Sensor
    {
        readonly Connection _connection;

        internal Sensor(Connection connection)
        {
            _connection = connection;
        }

        public event EventHandler<SendNotificationEventHandlerEventArgs> SendNotificationEventHandler;

        public bool Connected { get; internal set; }
        public int RetryCount { get { return 3; } }
        public SensorType SensorType { get { return Run(d => SensorType.Optical); } }
        public string SensorVersion { get { return Run(d => "SIM 1.0"); } }
        public ImageFormat ImageFormat { get; set; }

        T Run<T>(Func<SimulatedDevice, T> action)
        {
            var device = _connection.Send();
            lock (device)
                return action(device);
        }

        SensorRecord Record(long id, ScanState state)
        {
            return new SensorRecord { ID = id, ScanState = state, DateTime = DateTime.Now };
        }

        public bool TestConnection()
        {
            var device = _connection.Device;
            Connected = device != null;
            return Connected;
        }

        public bool TestConnection(bool reconnect) { return TestConnection(); }
        public void Prepare() { Run(d => 0); }
        public void CancelOperation() { }
        public void Restart() { Run(d => 0); }
        public void SaveSystemParameters() { Run(d => 0); }
        public SensorRecord Enable() { return Run(d => Record(0, ScanState.Success)); }
        public SensorRecord Disable() { return Run(d => Record(0, ScanState.Success)); }
        public void EnableSensor() { Run(d => 0); }
        public void DisableSensor() { Run(d => 0); }
        public DateTime GetDateTime() { return Run(d => DateTime.Now); }

        #region settings
        public SensorEnrollMode GetEnrollMode() { return Run(d => d.EnrollMode); }
        public RotateImageMode GetRotateImageMode() { return Run(d => d.RotateImageMode); }
        public void SetRotateImage(RotateImageMode mode) { Run(d => d.RotateImageMode = mode); }
        public FastMode GetFastMode() { return Run(d => d.FastMode); }
        public void SetFastMode(FastMode mode) { Run(d => d.FastMode = mode); }
        public EnrollDisplacementMode GetEnrollDisplacementMode() { return Run(d => d.EnrollDisplacementMode); }
        public void SetEnrollDisplacementMode(EnrollDisplacementMode mode) { Run(d => d.EnrollDisplacementMode = mode); }
        public FreeScanDelayMode GetFreeScanDelayMode() { return Run(d => d.FreeScanDelayMode); }
        public void SetFreeScanDelaytMode(FreeScanDelayMode mode) { Run(d => d.FreeScanDelayMode = mode); }
        public MatchingTimeoutMode GetMatchingTimeoutMode() { return Run(d => d.MatchingTimeoutMode); }
        public void SetMatchingTimeoutMode(MatchingTimeoutMode mode) { Run(d => d.MatchingTimeoutMode = mode); }
        public LighteningCondition GetLighteningCondition() { return Run(d => d.LighteningCondition); }
        public void SetLighteningCondition(LighteningCondition condition) { Run(d => d.LighteningCondition = condition); }
        #endregion

        #region templates
        public int GetEnrolledFingerprintTemplatesCount() { return Run(d => d.TemplateCount); }
        public int GetAvailableFingerprintTemplatesCount() { return Run(d => SimulatedDevice.Capacity - d.TemplateCount); }
        public int GetUserTemplatesCount(int userId) { return Run(d => d.TemplatesOf(userId).Count); }

        /// <summary>One entry per stored template: the user and the template's index.</summary>
        public List<SensorUser> GetUserIDList()
        {
            return Run(d => d.Templates.SelectMany(t => t.Value.Select((record, index) =>
                new SensorUser { UserId = (int)t.Key, SubID = index, SubIds = Enumerable.Range(0, t.Value.Count).ToList() })).ToList());
        }

        public byte[] GetUserTemplate(int userId, int templateIndex)
        {
            return Run(d => d.TemplatesOf(userId).ElementAtOrDefault(templateIndex)?.Template1);
        }

        public List<byte[]> GetUserTemplates(long userId)
        {
            return Run(d => d.TemplatesOf(userId).Select(t => t.Template1).ToList());
        }

        public int GetFingerPrintIndex(int userId, byte[] template)
        {
            return Run(d => d.TemplatesOf(userId).FindIndex(t => template != null && t.Template1.SequenceEqual(template)));
        }

        /// <summary>Stores the template for the user; ViewOnly only checks it against the stored ones.</summary>
        public SensorRecord EnrollByTemplate(long userId, byte[] template, EnrollOptions options)
        {
            return Run(d =>
            {
                if (options == EnrollOptions.ViewOnly)
                    return Record(userId, d.TemplatesOf(userId).Any(t => template != null && t.Template1.SequenceEqual(template)) ? ScanState.Match : ScanState.FailureToMatch);
                return Record(userId, d.AddTemplate(userId, 0, template, 0, null));
            });
        }

        public SensorRecord EnrollByTemplate(int userId, byte[] template)
        {
            return EnrollByTemplate(userId, template, EnrollOptions.NewUser);
        }

        public VerifyResult VerifybyTemplate(int userId, byte[] template)
        {
            return new VerifyResult { ScanState = EnrollByTemplate(userId, template, EnrollOptions.ViewOnly).ScanState };
        }

        public SensorRecord DeleteTemplate(long userId, int templateIndex)
        {
            return Run(d =>
            {
                var list = d.TemplatesOf(userId);
                if (templateIndex < 0 || templateIndex >= list.Count)
                    return Record(userId, ScanState.Failure);
                list.RemoveAt(templateIndex);
                return Record(userId, ScanState.Deleted);
            });
        }

        public SensorRecord DeleteTemplate(int userId, byte[] template)
        {
            return DeleteTemplate(userId, GetFingerPrintIndex(userId, template));
        }

        public SensorRecord DeleteByID(int userId)
        {
            return Run(d => Record(userId, d.Templates.Remove(userId) ? ScanState.Deleted : ScanState.Failure));
        }

        public SensorRecord DeleteAllTemplates()
        {
            return Run(d => { d.Templates.Clear(); return Record(0, ScanState.Deleted); });
        }

        public SensorRecord DeleteAllUsers() { return DeleteAllTemplates(); }
        #endregion

        #region scans (no finger on a simulated sensor)
        public SensorRecord EnrollByScan(int userId, EnrollOptions options) { return Run(d => Record(userId, ScanState.TimeOut)); }
        public SensorRecord Verify(int userId) { return Run(d => Record(userId, ScanState.TimeOut)); }
        public SensorRecord Identify() { return Run(d => Record(0, ScanState.TimeOut)); }
        public byte[] GetFingerPrintImage(ProgressBar progressBar) { return Run(d => (byte[])null); }
        #endregion

        #region images
        /// <summary>An image file's bytes as they are, or raw 8-bit grey pixels of a square image.</summary>
        public static Bitmap ConvertToBitmap(byte[] image)
        {
            if (image == null || image.Length == 0)
                return null;
            try
            {
                using (var stream = new MemoryStream(image))
                    return new Bitmap(Image.FromStream(stream));
            }
            catch (ArgumentException)
            {
                int side = (int)Math.Sqrt(image.Length);
                return ConvertToBitmap(image, side, side, THermType.THermWater);
            }
        }

        /// <summary>Raw 8-bit grey pixels, row by row.</summary>
        public static Bitmap ConvertToBitmap(byte[] image, int width, int height, THermType thermType)
        {
            if (image == null || width <= 0 || height <= 0)
                return null;
            var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = y * width + x;
                    int grey = i < image.Length ? image[i] : 255;
                    bitmap.SetPixel(x, y, Color.FromArgb(grey, grey, grey));
                }
            return bitmap;
        }
        #endregion
    }
}
