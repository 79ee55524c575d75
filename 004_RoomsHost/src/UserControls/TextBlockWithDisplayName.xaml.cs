/*
 * Displays a localized sentence with a person's display name put in place of a placeholder. The
 * text is spread over three text blocks, before, middle and after, so the name sits alone in the
 * middle block. Each update method takes either an I18NKeys value, which is localized and then
 * forwarded, or a raw string. The caller's member name and file path pass through for the log
 * lines.
 */
using System.Windows.Controls;
using RoomsHost.I18N;
using System.Runtime.CompilerServices;
using RoomsHost.Utils.Logger;
using RoomsHost.Common.Extensions;
using System.Text.RegularExpressions;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// TextBlockWithDisplayname.xaml 的交互逻辑
    /// </summary>
    public partial class TextBlockWithDisplayName : UserControl
    {
        public TextBlockWithDisplayName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default placeholder is "{rcrooms_somebody}"; a call site can pass another token that
        /// appears in its text.
        /// </summary>
        public void UpdateTextWithFormatParam(I18NKeys i18NKey, string displayName, string formatParam = "{rcrooms_somebody}", [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string source = i18NKey.GetLocalizationString();
            UpdateTextWithFormatParam(source, displayName, formatParam, callerMemberName, callerFilePath);
        }
        public void UpdateTextWithFormatParam(string source, string displayName, string formatParam = "{rcrooms_somebody}", [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            // The display name is logged only after SensitiveDesensitization.
            Log.Instance.Info($"Start,caller={callerMethodName},source={source},displayName={displayName.SensitiveDesensitization()},formatParam={formatParam}");
            string description = string.Empty;
            // No placeholder: the whole source goes into the middle block and displayName is not
            // used.
            if (!source.Contains(formatParam))
            {
                textBlockBefore.Text = string.Empty;
                textBlocMiddle.Text = source;
                textBlockAfter.Text = string.Empty;
                description = "source does not contain formatParam,use source directly";
            }
            else if (source.Equals(formatParam))
            {
                textBlockBefore.Text = string.Empty;
                textBlocMiddle.Text = displayName;
                textBlockAfter.Text = string.Empty;
                description = "source equals formatParam,use displayName directly";
            }
            else
            {
                // The capture group makes Regex.Split keep the matched placeholder as its own
                // element. For example, "Hi {p} there" splits into "Hi ", "{p}", " there". A
                // placeholder at the start still gives three parts, the first empty. Two
                // placeholders give five parts, which no branch below handles, so the blocks keep
                // their earlier text and the log ends with an empty description.
                var segments = Regex.Split(source,"("+formatParam+")");
                if(segments.Length == 2)
                {
                    if(segments[0].Equals(formatParam))
                    {
                        textBlockBefore.Text = string.Empty;
                        textBlocMiddle.Text = displayName;
                        textBlockAfter.Text = segments[1];
                        description = "segments=2,segments[0] equals displayName";
                    }
                    else if(segments[1].Equals(formatParam))
                    {
                        textBlockBefore.Text = segments[0];
                        textBlocMiddle.Text = displayName;
                        textBlockAfter.Text = string.Empty;
                        description = "segments=2,segments[1] equals displayName";
                    }
                }
                else if(segments.Length == 3)
                {
                    // segments[1] is the placeholder itself, so the name replaces it and the text
                    // on each side goes to the outer blocks.
                    textBlockBefore.Text = segments[0];
                    textBlocMiddle.Text = displayName;
                    textBlockAfter.Text = segments[2];
                    description = "segments=3,segments[1] equals displayName";
                }
            }
            Log.Instance.Info($"End,{description}");
        }

        public void UpdateText(I18NKeys i18NKey, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string source = i18NKey.GetLocalizationString();
            UpdateText(source, callerMemberName, callerFilePath);
        }
        public void UpdateText(string source, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            Log.Instance.Info($"Start,caller={callerMethodName},source={source}");
            // Clears the outer blocks so text left over from an earlier name substitution does not
            // remain.
            textBlockBefore.Text = string.Empty;
            textBlocMiddle.Text = source;
            textBlockAfter.Text = string.Empty;
            Log.Instance.Info("End");
        }
    }
}
