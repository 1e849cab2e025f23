// Faults in the rules the CSV job (L5) rests on: line and column splitting and quoting.
using System.Collections.Generic;
using System.IO;
using System.Text;
using ShareLib.CSVSerializer;
using Xunit;

namespace ShareLib.Tests;

public class CsvNote : ICSVRowSerializer
{
    public int Id; public string Text = "";
    public void Serialize(ICSVRowWriter w) { w.Write("id", Id); w.Write("text", Text); }
    public void Deserializer(ICSVRowReader r) { r.Read("id", ref Id); r.Read("text", ref Text); }
}

public class CsvFaultTests
{
    static List<CsvNote> RoundTrip(List<CsvNote> notes)
    {
        var ms = new MemoryStream();
        CSVSerializer.CSVSerializer.Serialize(notes, ms);
        ms.Position = 0;
        return CSVSerializer.CSVSerializer.Deserialize<CsvNote>(ms);
    }

    [Fact]
    public void LastLineOfOneCharacterWithoutLineBreak_IsRead()
    {
        var rows = CSVSerializer.CSVSerializer.Deserialize<CsvNote>(new MemoryStream(Encoding.UTF8.GetBytes("text,id\nx,7\n,8\r\n\"\",9\n,1")));
        Assert.Equal(new[] { 7, 8, 9, 1 }, rows.ConvertAll(r => r.Id));
    }

    [Fact]
    public void EmptyTextInTheLastColumn_RoundTrips()
    {
        var back = RoundTrip(new List<CsvNote> { new() { Id = 1, Text = "" }, new() { Id = 2, Text = "b" } });
        Assert.Equal(new[] { "", "b" }, back.ConvertAll(r => r.Text));
    }

    [Theory]
    [InlineData("\"")]
    [InlineData("\"\"")]
    [InlineData("\"quoted\"")]
    [InlineData("line\rbreak")]
    public void TextWithQuotesOrCarriageReturn_RoundTrips(string text)
    {
        var back = RoundTrip(new List<CsvNote> { new() { Id = 1, Text = text }, new() { Id = 2, Text = "next" } });
        Assert.Equal(new[] { text, "next" }, back.ConvertAll(r => r.Text));
    }
}
