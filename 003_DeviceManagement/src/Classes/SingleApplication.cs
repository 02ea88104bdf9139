using System.Threading;
using System.Windows.Forms;

namespace DeviceManagement.Classes
{
    /// <summary>
    /// One running instance per machine: the mutex is taken once and kept for the life of the
    /// process, so later calls in the same process still succeed.
    /// </summary>
    public static class SingleApplication
    {
        private static Mutex _mutex;

        public static bool Run()
        {
            if (_mutex != null)
            {
                return true;
            }
            bool createdNew;
            var mutex = new Mutex(true, "DeviceManagement.SingleApplication", out createdNew);
            if (!createdNew)
            {
                mutex.Dispose();
                return false;
            }
            _mutex = mutex;
            return true;
        }

        /// <summary>
        /// Runs the form as the main window and returns true once it closes.
        /// </summary>
        public static bool Run(Form mainForm)
        {
            if (!Run())
            {
                return false;
            }
            Application.Run(mainForm);
            return true;
        }
    }
}
