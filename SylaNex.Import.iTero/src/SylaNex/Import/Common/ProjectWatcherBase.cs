using System;

namespace SylaNex.Import.Common
{
    /// <summary>
    /// Base of every import watcher: it is started and stopped by its owner and raises
    /// ProjectArrived once for each project that is ready to be imported.
    /// </summary>
    public abstract class ProjectWatcherBase : IDisposable
    {
        public event EventHandler<ProjectArrivedEventArgs> ProjectArrived;

        public abstract void Start();

        public abstract void Stop();

        protected void RaiseProjectArrived(ProjectArrivedEventArgs e)
        {
            ProjectArrived?.Invoke(this, e);
        }

        public void Dispose()
        {
            Stop();
        }
    }

    public class ProjectArrivedEventArgs : EventArgs
    {
        public ProjectArrivedEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
