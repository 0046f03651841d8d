namespace Util.Coroutine
{
    public interface ICoroutineNext
    {
        bool CanNext();
    }
}
