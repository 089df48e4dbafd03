/*
 * Request progress states and a parameterless contents-changed callback type.
 */
namespace HTTP
{
    public delegate void ContentsChangedDelegate();

    public enum RequestState
    {
        Waiting,
        Reading,
        Done,
    }
}
