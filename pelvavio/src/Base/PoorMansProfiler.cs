using System.Diagnostics;

namespace pelvavio.Base
{
    /// <summary>
    /// Measures one stretch of work between start and stop and logs the time taken.
    /// </summary>
    public class PoorMansProfiler
    {
        private Stopwatch _watch = new Stopwatch();

        public void start()
        {
            _watch.Reset();
            _watch.Start();
        }

        public void stop()
        {
            _watch.Stop();
            Logger.LogAction("took {0} ms", _watch.ElapsedMilliseconds);
        }
    }
}
