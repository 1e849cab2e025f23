/*
 * Prefixes paths with a base directory normalized at construction; a null or empty base leaves
 * paths unchanged.
 */
namespace ShareLib
{
    public class RelocateResourcePath
    {
        readonly string m_RelocatePath;

        public RelocateResourcePath(string relocatePath)
        {
            if (false == string.IsNullOrEmpty(relocatePath))
            {
                // Ensures a trailing separator, then turns every backslash into '/'; e.g. res\data
                // becomes res/data/, so a.png converts to res/data/a.png.
                if ('/' != relocatePath[relocatePath.Length - 1]
                    && '\\' != relocatePath[relocatePath.Length - 1])
                {
                    relocatePath += "/";
                }
            }

            this.m_RelocatePath = relocatePath?.Replace('\\', '/');
        }

        public string ConvertRelocatePath(string path)
        {
            if (false == string.IsNullOrEmpty(m_RelocatePath)) return this.m_RelocatePath + path;
            else return path;
        }
    }
}
