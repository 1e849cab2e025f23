/*
 * A task with a long Key, matched through IsEqualKey and advanced by Update with a delta time,
 * returning a bool.
 */
namespace ShareLib
{
    public interface ITaskExcuter
    {
        bool IsEqualKey(long key);
        bool Update(double deltaTime);

        long Key { get; }
    }
}
