using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.Utils;

public class LoggerTests
{
    [Fact]
    public void NewTransactionTokenIsFkWithFiveCharactersAndNestsByDepth()
    {
        var root = new LogTransInfo();
        // A new root token is "FK" plus five upper-case letters or digits.
        Assert.Matches("^FK[A-Z0-9]{5}$", root.TransInfo);

        var child = new LogTransInfo(root);
        var grandChild = new LogTransInfo(child);
        // Each level appends "-" and its depth: root, then "-1", then "-1-2". The grandchild's
        // DeepLength is therefore 2.
        Assert.Equal(root.TransInfo + "-1", child.TransInfo);
        Assert.Equal(root.TransInfo + "-1-2", grandChild.TransInfo);
        Assert.Equal(2, grandChild.DeepLength);
    }

    [Fact]
    public void NullableTokenNestsWhenSetAndStartsAnewWhenNot()
    {
        LogTransInfo? parent = new LogTransInfo("FKABCDE");
        Assert.Equal("FKABCDE-1", new LogTransInfo(parent).TransInfo);

        // A null parent starts a fresh root token at depth 0 instead of throwing.
        LogTransInfo? none = null;
        var fresh = new LogTransInfo(none);
        Assert.Matches("^FK[A-Z0-9]{5}$", fresh.TransInfo);
        Assert.Equal(0, fresh.DeepLength);
    }

    [Fact]
    public void CallerMethodNameJoinsFileNameAndMethod()
    {
        Assert.Equal("Program.cs::Main", Log.GetCallerMethodName("/src/app/Program.cs", "Main"));
        // A null or empty path gives an empty file part before "::".
        Assert.Equal("::Main", Log.GetCallerMethodName(null, "Main"));
        Assert.Equal("::Main", Log.GetCallerMethodName(string.Empty, "Main"));
    }
}
