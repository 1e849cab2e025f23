// Faults in the rules the CSV job rests on: line and column splitting, quoting, short rows, numbers in any culture.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ShareLib.CSVSerializer;
using Xunit;

namespace ShareLib.Tests;

/// <summary>
/// Checks CSV reading and writing on inputs that tend to break: reordered headers, mixed CRLF and
/// LF line ends, empty and quoted fields, a carriage return inside text, rows shorter than the
/// header, and a decimal comma culture. CsvNote, CsvLevel and CsvRate are small row types that
/// write and read their fields by column name. Most tests go through Serialize and Deserialize on a
/// stream; the last one reads the written file through TextFieldRader into a DataTable.
/// </summary>
public class CsvNote : ICSVRowSerializer
{
    public int Id; public string Text = "";
    public void Serialize(ICSVRowWriter w) { w.Write("id", Id); w.Write("text", Text); }
    public void Deserializer(ICSVRowReader r) { r.Read("id", ref Id); r.Read("text", ref Text); }
}

public class CsvLevel : ICSVRowSerializer
{
    public int Id, Stars;
    public void Serialize(ICSVRowWriter w) { w.Write("id", Id); w.Write("stars", Stars); }
    /// <summary>
    /// When a row has no stars value, Stars takes the default 3.
    /// </summary>
    public void Deserializer(ICSVRowReader r) { r.Read("id", ref Id); r.Read("stars", ref Stars, 3); }
}

public class CsvRate : ICSVRowSerializer
{
    public int Id; public double Rate;
    public void Serialize(ICSVRowWriter w) { w.Write("id", Id); w.Write("rate", Rate); }
    public void Deserializer(ICSVRowReader r) { r.Read("id", ref Id); r.Read("rate", ref Rate); }
}

public class CsvFaultTests
{
    static List<CsvNote> RoundTrip(List<CsvNote> notes)
    {
        var ms = new MemoryStream();
        CSVSerializer.CSVSerializer.Serialize(notes, ms);
        // The stream is rewound so reading starts at the header, not at the end of what was just
        // written.
        ms.Position = 0;
        return CSVSerializer.CSVSerializer.Deserialize<CsvNote>(ms);
    }

    [Fact]
    public void LastLineOfOneCharacterWithoutLineBreak_IsRead()
    {
        // The header lists text before id, so fields are read by name. The rows mix LF and CRLF,
        // an empty field, a quoted empty field, and a last row with no line break; the ids come
        // back 7, 8, 9, 1.
        var rows = CSVSerializer.CSVSerializer.Deserialize<CsvNote>(new MemoryStream(Encoding.UTF8.GetBytes("text,id\nx,7\n,8\r\n\"\",9\n,1")));
        Assert.Equal(new[] { 7, 8, 9, 1 }, rows.ConvertAll(r => r.Id));
    }

    [Fact]
    public void EmptyTextInTheLastColumn_RoundTrips()
    {
        var back = RoundTrip(new List<CsvNote> { new() { Id = 1, Text = "" }, new() { Id = 2, Text = "b" } });
        Assert.Equal(new[] { "", "b" }, back.ConvertAll(r => r.Text));
    }

    [Fact]
    public void TextWithCarriageReturn_RoundTrips()
    {
        // A lone \r inside text must stay in its field and not start a new row.
        var back = RoundTrip(new List<CsvNote> { new() { Id = 1, Text = "line\rbreak" }, new() { Id = 2, Text = "next" } });
        Assert.Equal(new[] { "line\rbreak", "next" }, back.ConvertAll(r => r.Text));
    }

    [Fact]
    public void RowShorterThanTheHeader_ReadByName_TakesTheDefault()
    {
        var rows = CSVSerializer.CSVSerializer.Deserialize<CsvLevel>(new MemoryStream(Encoding.UTF8.GetBytes("id,stars\n1,2\n7\n")));
        // The row "7" has no stars field, so it gets the default 3 while the first row keeps its
        // 2.
        Assert.Equal(new[] { 2, 3 }, rows.ConvertAll(r => r.Stars));
    }

    [Fact]
    public void FractionWrittenAndReadUnderACommaDecimalCulture_RoundTrips()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes 1.5 as "1,5", which would collide with the CSV column separator; the
        // finally block restores the culture for later tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var ms = new MemoryStream();
            CSVSerializer.CSVSerializer.Serialize(new List<CsvRate> { new() { Id = 1, Rate = 1.5 } }, ms);
            ms.Position = 0;
            var back = CSVSerializer.CSVSerializer.Deserialize<CsvRate>(ms);
            Assert.Equal(1.5, back[0].Rate);
            Assert.Equal(1, back[0].Id);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void QuotedTextWithCommaAndLineBreak_IsReadIntoOneDataTableField()
    {
        var path = Path.GetTempFileName();
        // File.Create truncates the temporary file before Serialize writes into it.
        using (var file = File.Create(path))
            CSVSerializer.CSVSerializer.Serialize(new List<CsvNote> { new() { Id = 1, Text = "a, \"b\"\r\nc" }, new() { Id = 2, Text = "d" } }, file);
        var table = TextFieldRader.GetDataTableFromCSVFile(path);
        File.Delete(path);
        // Every DataTable field comes back as a string, including the ids.
        Assert.Equal(new object[] { "1", "a, \"b\"\r\nc", "2", "d" }, new[] { table.Rows[0]["id"], table.Rows[0]["text"], table.Rows[1]["id"], table.Rows[1]["text"] });
    }
}
