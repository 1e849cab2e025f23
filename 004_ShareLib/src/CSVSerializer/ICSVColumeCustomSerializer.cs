/*
 * A value that converts itself to and from one CSV column string.
 */
namespace ShareLib.CSVSerializer
{
    public interface ICSVColumeCustomSerializer
    {
        //! 시리얼라이즈
        void Write(out string str);

        //! 디시리얼라이즈
        void Read(string str);
    }
}
