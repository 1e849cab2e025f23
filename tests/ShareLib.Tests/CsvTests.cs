// CSV rows, lists and files.
using System;
using System.Collections.Generic;
using System.IO;
using ShareLib.CSVSerializer;
using Xunit;

namespace ShareLib.Tests;

/// <summary>
/// Saves two CsvItem rows to items.csv in a temporary folder and loads them back keyed by Id. The
/// test checks the header order and the long, TimeSpan, bool and enum fields, plus a name holding a
/// comma, quotes and a line break.
/// </summary>
public enum Grade { NONE, SILVER, GOLD }

public class CsvItem : ICSVRowSerializer
{
    public int Id; public string Name = ""; public long Big; public TimeSpan Cool; public bool On; public Grade Grade;

    public void Serialize(ICSVRowWriter w)
    {
        w.Write("id", Id); w.Write("name", Name); w.Write("big", Big); w.Write("cool", Cool); w.Write("on", On); w.WriteEnum("grade", Grade);
    }

    public void Deserializer(ICSVRowReader r)
    {
        r.Read("id", ref Id); r.Read("name", ref Name); r.Read("big", ref Big); r.Read("cool", ref Cool); r.Read("on", ref On, null); r.ReadEnum("grade", ref Grade);
    }
}

public class CsvTests
{
    [Fact]
    public void List_SavedToFileAndLoaded_KeepsRowsWithQuotedText()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var rows = new List<CsvItem>
        {
            new() { Id = 1, Name = "plain", Big = 1L << 40, Cool = TimeSpan.FromMinutes(90), On = true, Grade = Grade.GOLD },
            new() { Id = 2, Name = "with, comma and \"quote\"\nand a new line", Big = -5, Cool = TimeSpan.Zero, On = false, Grade = Grade.SILVER },
        };

        CSVSerializer.CSVSerializer.SaveFile(new RelocateResourcePath(dir), "items.csv", rows);
        // The rows come back keyed by x.Id, so back[1] and back[2] look up ids 1 and 2, not list
        // positions.
        var back = CSVSerializer.CSVSerializer.LoadFile<int, CsvItem>(new RelocateResourcePath(dir), "items.csv", x => x.Id, null);

        // TrimStart removes a UTF-8 byte order mark if there is one, so the header check holds
        // either way.
        Assert.StartsWith("id,name,big,cool,on,grade", File.ReadAllText(Path.Combine(dir, "items.csv")).TrimStart('\uFEFF'));
        Assert.Equal(2, back.Count);
        Assert.Equal(rows[1].Name, back[2].Name);
        // 1L << 40 is 1099511627776, a value too large for an int.
        Assert.Equal(1L << 40, back[1].Big);
        Assert.Equal(TimeSpan.FromMinutes(90), back[1].Cool);
        Assert.True(back[1].On);
        Assert.Equal(Grade.SILVER, back[2].Grade);
    }
}
