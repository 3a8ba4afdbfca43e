/*
 * Three invocation points, Update, LateUpdate and EndOfFrame, numbered 0 to 2.
 */
namespace ActionManagment
{
    public enum InvokeTypeEnum
    {
        Update,
        LateUpdate,
        EndOfFrame
    }
}
