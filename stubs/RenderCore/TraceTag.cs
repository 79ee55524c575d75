// Stands in for Render.Core.TraceTag (vendor renderer): the tags that open, close and cut short a traced method's log lines.
namespace Render.Core;

public static class TraceTag
{
    public const string Start = "Start";
    public const string End = "End";
    public const string Return = "Return";
}
