/*
 * Extension methods on path strings that test whether a file exists and report the answer as a
 * CommonResult. That result logs the answer and, when allowFail is false, throws on a missing
 * file.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace RoomsHost.Utils.Extension
{
    public static class FileUtil
    {
        public static CommonResult<string> GetAbsolutePath(this string relativePath, bool allowFail = true)
        {
            string _keyword = $"relativePath={relativePath},allowFail={allowFail}";

            // Path.Combine returns relativePath unchanged when it is already rooted, so an
            // absolute path does not use the base directory.
            string _result = Path.Combine(Global.BaseDirectory, relativePath);

            if (!File.Exists(_result))
            {
                // The combined path stays in Data even on failure, so callers can still show which
                // path was tried.
                return new CommonResult<string>(_keyword, allowFail, _result, new FileNotFoundException("Can't found file path=" + _result), FileFailType.FileNotFound);
            }

            return new CommonResult<string>(_keyword, allowFail, _result);
        }

        public static CommonResult<string> CheckExists(this string absolutePath, bool allowFail = true)
        {
            string _keyword = $"absolutePath={absolutePath},allowFail={allowFail}";

            if (!File.Exists(absolutePath))
            {
                return new CommonResult<string>(_keyword, allowFail, absolutePath, new FileNotFoundException("Can't found file path=" + absolutePath), FileFailType.FileNotFound);
            }
            return new CommonResult<string>(_keyword, allowFail, absolutePath);
        }
    }
}
