using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace RoomsHost.Utils.AutomationTester;

/// <summary>
/// Interaction logic for AutomationTesterWindow.xaml.
/// </summary>
public partial class AutomationTesterWindow : Window
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AutomationTesterWindow"/> class.
    /// </summary>
    public AutomationTesterWindow()
    {
        this.InitializeComponent();
    }

    private void SearchButton_Click(object sender, RoutedEventArgs e)
    {
        // Trim makes input that is only whitespace count as empty.
        string automationId = this.AutomationIdTextBox.Text?.Trim();

        if (string.IsNullOrEmpty(automationId))
        {
            MessageBox.Show("Please enter an AutomationId to search.", "Input Required", MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }

        StatusTextBlock.Text = $"Searching for AutomationId: {automationId}...";

        // This message stays visible only if the UI refreshes before the search finishes. The
        // search runs on the UI thread, so the window does not repaint in between.
        ResultsTextBox.Text = $"Searching...\n";

        try
        {
            var results = new StringBuilder();
            results.AppendLine("═══════════════════════════════════════════════════════");
            results.AppendLine(@$"Search Results for AutomationId: '{automationId}'");
            results.AppendLine(@$"Search Time: {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
            results.AppendLine("═══════════════════════════════════════════════════════\n");

            // Start from root to search all elements
            AutomationElement rootElement;

            // IsChecked is a nullable bool, so the indeterminate (null) state counts as unchecked
            // and widens the search to the whole desktop.
            if (SearchInCurrentWindowCheckBox.IsChecked == true)
            {
                // Search only in current window
                rootElement = AutomationElement.FromHandle(new System.Windows.Interop.WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle);
                results.AppendLine("Search Scope: Current Application Window\n");
            }
            else
            {
                // Search in entire desktop
                rootElement = AutomationElement.RootElement;
                results.AppendLine("Search Scope: Entire Desktop\n");
            }

            // Try to find element by AutomationId
            var condition = new PropertyCondition(AutomationElement.AutomationIdProperty, automationId);

            AutomationElementCollection foundElements;

            if (IncludeChildrenCheckBox.IsChecked == true)
            {
                // Descendants walks the whole subtree. On the desktop root this can be very slow,
                // because it queries every process that exposes automation.
                foundElements = rootElement.FindAll(TreeScope.Descendants, condition);
            }
            else
            {
                // Children checks only the direct children of the root, so nested elements are
                // found only when the checkbox is ticked.
                foundElements = rootElement.FindAll(TreeScope.Children, condition);
            }

            if (foundElements.Count == 0)
            {
                results.AppendLine("❌ No elements found with the specified AutomationId.\n");
                results.AppendLine("Troubleshooting Tips:");
                results.AppendLine("1. Verify the AutomationId is correct");
                results.AppendLine("2. Ensure the element is currently visible");
                results.AppendLine("3. Try checking 'Include all child elements'");
                results.AppendLine("4. Try unchecking 'Search in current window only'");
            }
            else
            {
                results.AppendLine($"✅ Found {foundElements.Count} element(s)\n");

                for (int i = 0; i < foundElements.Count; i++)
                {
                    var element = foundElements[i];

                    results.AppendLine("───────────────────────────────────────────────────────");
                    results.AppendLine($"Element #{i + 1}");
                    results.AppendLine("───────────────────────────────────────────────────────");

                    GetElementProperties(element, results);
                    TryGetWpfControlInfo(element, results);

                    results.AppendLine();
                }
            }

            ResultsTextBox.Text = results.ToString();

            StatusTextBlock.Text = $"Search completed. Found {foundElements.Count} element(s).";
        }
        catch (Exception ex)
        {
            // Any failure replaces the partial report with the error message and stack trace.
            ResultsTextBox.Text = $"Error occurred during search:\n\n{ex.Message}\n\nStack Trace:\n{ex.StackTrace}";
            StatusTextBlock.Text = "Search failed with error.";
        }
    }

    /// <summary>
    /// Get all readable properties of an AutomationElement
    /// </summary>
    private void GetElementProperties(AutomationElement element, StringBuilder results)
    {
        // A failure partway through keeps the sections already appended and then adds an error
        // line.
        try
        {
            // Basic Identification Properties
            results.AppendLine(@"📋 IDENTIFICATION PROPERTIES:");
            results.AppendLine(@$"  AutomationId:     {this.GetPropertyValue(element, AutomationElement.AutomationIdProperty)}");
            results.AppendLine(@$"  Name:      {this.GetPropertyValue(element, AutomationElement.NameProperty)}");
            results.AppendLine(@$"  ClassName:     {this.GetPropertyValue(element, AutomationElement.ClassNameProperty)}");
            results.AppendLine(@$"  ControlType:      {this.GetPropertyValue(element, AutomationElement.ControlTypeProperty)}");
            results.AppendLine(@$"  LocalizedControlType: {this.GetPropertyValue(element, AutomationElement.LocalizedControlTypeProperty)}");
            results.AppendLine();

            // Content Properties
            results.AppendLine(@"📝 CONTENT PROPERTIES:");
            results.AppendLine(@$"  HelpText:     {this.GetPropertyValue(element, AutomationElement.HelpTextProperty)}");
            results.AppendLine(@$"  ItemStatus:       {this.GetPropertyValue(element, AutomationElement.ItemStatusProperty)}");
            results.AppendLine(@$"  ItemType:         {this.GetPropertyValue(element, AutomationElement.ItemTypeProperty)}");
            results.AppendLine();

            // Layout Properties
            results.AppendLine(@"📐 LAYOUT PROPERTIES:");
            // Each Current access is a live cross-process query, so values can change between
            // lines when the element changes.
            var rect = element.Current.BoundingRectangle;
            results.AppendLine(@$"  BoundingRectangle: X={rect.X}, Y={rect.Y}, W={rect.Width}, H={rect.Height}");
            results.AppendLine(@$"  IsOffscreen:      {element.Current.IsOffscreen}");
            results.AppendLine();

            // State Properties
            results.AppendLine(@"🎯 STATE PROPERTIES:");
            results.AppendLine(@$"  IsEnabled:     {element.Current.IsEnabled}");
            results.AppendLine(@$"  IsKeyboardFocusable: {element.Current.IsKeyboardFocusable}");
            results.AppendLine(@$"  HasKeyboardFocus: {element.Current.HasKeyboardFocus}");
            results.AppendLine(@$"  IsContentElement: {element.Current.IsContentElement}");
            results.AppendLine(@$"  IsControlElement: {element.Current.IsControlElement}");
            results.AppendLine();

            // Try to get text content using TextPattern
            results.AppendLine(@"📄 TEXT CONTENT:");
            this.TryGetTextContent(element, results);
            results.AppendLine();

            // Try to get value using ValuePattern
            results.AppendLine(@"💎 VALUE CONTENT:");
            this.TryGetValueContent(element, results);
            results.AppendLine();
        }
        catch (Exception ex)
        {
            results.AppendLine(@$"  ❌ Error getting properties: {ex.Message}");
        }
    }

    /// <summary>
    /// Safely get property value as string
    /// </summary>
    private string GetPropertyValue(AutomationElement element, AutomationProperty property)
    {
        try
        {
            object value = element.GetCurrentPropertyValue(property);
            // Null, NotSupported and empty string each get their own marker so the report can tell
            // them apart.
            if (value == null)
            {
                return "<null>";
            }

            // NotSupported is a sentinel object, so reference equality is the intended test.
            if (value == AutomationElement.NotSupported)
            {
                return "<Not Supported>";
            }

            return string.IsNullOrEmpty(value.ToString()) ? "<empty>" : value.ToString();
        }
        catch (Exception ex)
        {
            return $"<Error: {ex.Message}>";
        }
    }

    /// <summary>
    /// Try to get text content using TextPattern
    /// </summary>
    private void TryGetTextContent(AutomationElement element, StringBuilder results)
    {
        try
        {
            if (element.TryGetCurrentPattern(TextPattern.Pattern, out object patternObj))
            {
                var textPattern = (TextPattern)patternObj;
                // Passing -1 returns the whole document range without a length limit.
                string text = textPattern.DocumentRange.GetText(-1); // -1 means all text
                results.AppendLine(@$"  TextPattern.Text: {(string.IsNullOrEmpty(text) ? "<empty>" : text)}");
                // The text is null-checked here even though the line above already substituted a
                // marker.
                results.AppendLine(@$"  Text Length:      {text?.Length ?? 0} characters");
            }
            else
            {
                results.AppendLine(@"  TextPattern:    <Not Supported>");
            }
        }
        catch (Exception ex)
        {
            results.AppendLine(@$"  TextPattern:      <Error: {ex.Message}>");
        }
    }

    /// <summary>
    /// Try to get value content using ValuePattern
    /// </summary>
    private void TryGetValueContent(AutomationElement element, StringBuilder results)
    {
        try
        {
            if (element.TryGetCurrentPattern(ValuePattern.Pattern, out object patternObj))
            {
                var valuePattern = (ValuePattern)patternObj;
                var valueInfo = valuePattern.Current;
                string value = valueInfo.Value;
                results.AppendLine(@$"  ValuePattern.Value: {(string.IsNullOrEmpty(value) ? "<empty>" : value)}");
            }
            else
            {
                results.AppendLine(@"  ValuePattern:       <Not Supported>");
            }
        }
        catch (Exception ex)
        {
            results.AppendLine(@$"  ValuePattern:       <Error: {ex.Message}>");
        }
    }

    /// <summary>
    /// Try to get additional WPF-specific information if the element corresponds to a WPF control.
    /// </summary>
    /// <param name="element">The automation element to inspect.</param>
    /// <param name="results">The string builder to collect the information.</param>
    private void TryGetWpfControlInfo(AutomationElement element, StringBuilder results)
    {
        try
        {
            results.AppendLine(@"🔧 WPF CONTROL INFO (if accessible):");

            // Try to get the actual WPF control by using the AutomationElement's native window handle
            object nativeHandleObj = element.GetCurrentPropertyValue(AutomationElement.NativeWindowHandleProperty);
            // The handle property is reported only when the provider exposes one. Most WPF
            // elements inside a window have none of their own.
            if (nativeHandleObj != null && nativeHandleObj != AutomationElement.NotSupported)
            {
                // The boxed value is an int, so it is unboxed as int before the implicit
                // conversion to IntPtr.
                IntPtr hwnd = (int)nativeHandleObj;
                results.AppendLine(@$"  Window Handle:    0x{hwnd:X}");
            }

            string automationId = element.Current.AutomationId;
            // This lookup is skipped when the element has no AutomationId, because such an element
            // could only match by chance. A match is looked for only in this application's main
            // window, even when the element came from another process.
            if (!string.IsNullOrEmpty(automationId) && Application.Current?.MainWindow != null)
            {
                // Try to find the corresponding WPF element in the current window
                DependencyObject wpfControl = this.FindElementByAutomationId(Application.Current.MainWindow, automationId);
                if (wpfControl != null)
                {
                    results.AppendLine(@$"  ✓ Found WPF Element: {wpfControl.GetType().Name}");
                    results.AppendLine(@$"  WPF Name Property:    {(wpfControl as FrameworkElement)?.Name ?? "<not set>"}");
                    results.AppendLine(@$"  WPF Tag Property:     {(wpfControl as FrameworkElement)?.Tag ?? "<not set>"}");
                    results.AppendLine(@$"  WPF AutomationProperties.AutomationId: {AutomationProperties.GetAutomationId(wpfControl) ?? "<not set>"}");
                    results.AppendLine(@$"  WPF AutomationProperties.Name:        {AutomationProperties.GetName(wpfControl) ?? "<not set>"}");
                    results.AppendLine(@$"  WPF AutomationProperties.HelpText:    {AutomationProperties.GetHelpText(wpfControl) ?? "<not set>"}");

                    // Try to get RichTextBox content directly
                    if (wpfControl is RichTextBox richTextBox)
                    {
                        // The text is read from the document itself, which may differ from what
                        // the TextPattern exposed.
                        string content = new System.Windows.Documents.TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd).Text;
                        results.AppendLine(@$"  RichTextBox Document Text: {(string.IsNullOrWhiteSpace(content) ? "<empty>" : content.Trim())}");
                    }
                }
                else
                {
                    results.AppendLine(@"  ⚠️ Could not find corresponding WPF element in current window");
                }
            }
        }
        catch (Exception ex)
        {
            results.AppendLine(@$"  ❌ Error getting WPF control info: {ex.Message}");
        }
    }

    /// <summary>
    /// Recursively search WPF visual tree for element with matching AutomationId
    /// </summary>
    private DependencyObject FindElementByAutomationId(DependencyObject root, string automationId)
    {
        // The caller already checks for a missing main window. This check protects against null
        // children during recursion.
        if (root == null)
        {
            return null;
        }

        // Check if this element matches
        if (AutomationProperties.GetAutomationId(root) == automationId)
        {
            return root;
        }

        // Recursively search children
        int childCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(root);
        // Only the visual tree is searched, so logical-only content, and elements not yet
        // templated or realized, are never found.
        for (int i = 0; i < childCount; i++)
        {
            DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(root, i);
            DependencyObject result = this.FindElementByAutomationId(child, automationId);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }
}
