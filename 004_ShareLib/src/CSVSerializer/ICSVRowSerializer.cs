/*
 * An object written to and read back from a CSV row through ICSVRowWriter and ICSVRowReader.
 */
namespace ShareLib.CSVSerializer
{
    public interface ICSVRowSerializer
    {
        //! 시리얼라이즈
        void Serialize(ICSVRowWriter writer);

        //! 디시리얼라이즈
        void Deserializer(ICSVRowReader reader);
    }
}
