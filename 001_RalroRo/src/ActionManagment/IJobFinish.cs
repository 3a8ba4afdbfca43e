/*
 * Declares one parameterless callback, OnJobFinish, with no return value.
 */
namespace ActionManagment
{
    public interface IJobFinish
    {
        void OnJobFinish();
    }
}
