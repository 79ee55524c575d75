using System.Collections.Concurrent;
using RoomsHost.Extension;
using Xunit;

namespace RoomsHost.Tests.Tracking;

public class DictionaryExtensionTests
{
    /// <summary>
    /// Passing also means null targets are ignored: any exception from the last two calls fails the
    /// test.
    /// </summary>
    [Fact]
    public void AddValueOverwritesAndIgnoresNullTarget()
    {
        IDictionary<string, object> plain = new Dictionary<string, object> { ["a"] = 1 };
        // AddValue replaces an existing key rather than throwing as Dictionary.Add does.
        plain.AddValue("a", 2);
        var concurrent = new ConcurrentDictionary<string, object>();
        concurrent.AddValue("a", 1);
        concurrent.AddValue("a", 3);
        Assert.Equal(2, plain["a"]);
        Assert.Equal(3, concurrent["a"]);

        ((ConcurrentDictionary<string, object>)null).AddValue("a", 1);
        ((IDictionary<string, object>)null).AddValue("a", 1);
    }

    [Fact]
    public void ConvertersTurnNullIntoEmptyAndNullValuesIntoNullStrings()
    {
        // A null source gives an empty dictionary, not null.
        Assert.Empty(((Dictionary<string, string>)null).ConvertToObjectDict());
        Assert.Empty(((ConcurrentDictionary<string, object>)null).ConvertToStringDict());

        var source = new ConcurrentDictionary<string, object> { ["n"] = 5, ["none"] = null };
        var strings = source.ConvertToStringDict();
        Assert.Equal("5", strings["n"]);
        // A null value stays null rather than becoming "" or "null".
        Assert.Null(strings["none"]);
        Assert.Equal("5", strings.ConvertToObjectDict()["n"]);
    }

    [Fact]
    public void AddRangeLetsNewItemsWinAndMakesATargetForNull()
    {
        var merged = new Dictionary<string, object> { ["k"] = "old", ["keep"] = 1 }
            .AddRange(new Dictionary<string, object> { ["k"] = "new" });
        Assert.Equal("new", merged["k"]);
        Assert.Equal(1, merged["keep"]);

        // A null target gets a new dictionary. With duplicate keys the later item wins, so "b"
        // stays.
        var fromNull = ((ConcurrentDictionary<string, object>)null)
            .AddRange(new[] { KeyValuePair.Create("k", (object)"a"), KeyValuePair.Create("k", (object)"b") });
        Assert.Equal("b", fromNull["k"]);
        // Null items return the same instance unchanged.
        Assert.Same(merged, merged.AddRange(null));
    }
}
