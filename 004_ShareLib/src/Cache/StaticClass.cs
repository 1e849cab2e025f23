/*
 * Holds one shared instance per class type, made with its parameterless constructor when the
 * generic class is first initialized.
 */
namespace ShareLib.Cache
{
    public static class StaticClass<CLASS_TYPE> where CLASS_TYPE : class, new()
    {
        public static CLASS_TYPE ClassObject { get => cachedObject; }
        private static readonly CLASS_TYPE cachedObject = new CLASS_TYPE();
    }
}
