namespace ShareLib
{
    /// <summary>
    /// Multi Thread에서 사용 할 경우 Double Check 또는 Readonly 키워드를 사용하여 동기화 문제 풀어줄것
    /// </summary>
    public sealed class SingletonWrapper<T> where T : class, new()
    {
        public static T Instance
        {
          get
          {
            return Nested.instance;
          }
        }

        SingletonWrapper()
        {

        }

        class Nested
        {
          internal static readonly T instance = new T();
        }
    }
}
