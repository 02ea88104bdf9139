using System.Diagnostics;

namespace BRIRARIA.FingerDataAccess
{
    /// <summary>Writes the clock operations' log through the "FingLogger" trace source (listeners set in app.config).</summary>
    public static class FingLogger
    {
        static readonly TraceSource Source = new TraceSource("FingLogger", SourceLevels.All);

        public static void Log(TraceEventType eventType, string message)
        {
            Source.TraceEvent(eventType, 0, message);
            Source.Flush();
        }
    }
}
