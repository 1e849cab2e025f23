/*
 * Lazily creates one shared T on the first read of Instance using double-checked locking. The
 * volatile field lets later reads skip the lock, and the second null check inside the lock stops
 * two threads from each constructing a T.
 */
namespace ShareLib
{
    /// <summary>
    /// Thread-Safe 싱글톤 <para />
    /// 성능을 위해 private생성자 지양
    /// </summary>
    public sealed class MultiThreadSingleton<T> where T : class, new()
    {
        static volatile T instance;
        static object syncRoot = new object();

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new T();
                        }
                    }
                }

                return instance;
            }
        }
    }
}
