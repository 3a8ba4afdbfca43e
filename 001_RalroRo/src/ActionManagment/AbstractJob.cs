namespace ActionManagment
{
    /// <summary>
    /// A job the ActionManager steps; CurrentVersion tells a cancellation token whether it still
    /// refers to the same use of the job. A job that does nothing per step keeps the empty
    /// MoveNext.
    /// </summary>
    public abstract class AbstractJob
    {
        public abstract int CurrentVersion { get; }

        public abstract void Cancel();

        public virtual void MoveNext(float delta)
        {
        }
    }
}
