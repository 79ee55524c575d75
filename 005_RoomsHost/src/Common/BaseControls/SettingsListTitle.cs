using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RoomsHost.Common.BaseControls;

/// <summary>
/// The leading column of a settings row: icon, title and an optional description under it.
/// </summary>
public class SettingsListTitle : UserControl
{
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register(nameof(Title), typeof(string), typeof(SettingsListTitle),
            new PropertyMetadata(string.Empty, (d, e) => ((SettingsListTitle)d).titleText.Text = e.NewValue as string));

    public static readonly DependencyProperty IconImageSourceProperty =
        DependencyProperty.Register(nameof(IconImageSource), typeof(string), typeof(SettingsListTitle),
            new PropertyMetadata(string.Empty, (d, e) => ((SettingsListTitle)d).UpdateIcon()));

    public static readonly DependencyProperty DescProperty =
        DependencyProperty.Register(nameof(Desc), typeof(string), typeof(SettingsListTitle),
            new PropertyMetadata(string.Empty, (d, e) => ((SettingsListTitle)d).UpdateDesc()));

    private readonly Image icon = new Image { Width = 24, Height = 24, Margin = new Thickness(0, 0, 12, 0), VerticalAlignment = VerticalAlignment.Top, Visibility = Visibility.Collapsed };
    private readonly TextBlock titleText = new TextBlock { FontSize = 14, FontWeight = FontWeights.Bold, Foreground = Brushes.White, TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock descText = new TextBlock { FontSize = 12, Opacity = 0.5, Foreground = Brushes.White, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 4, 0, 0), Visibility = Visibility.Collapsed };

    public SettingsListTitle()
    {
        Width = 280;
        var texts = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        texts.Children.Add(titleText);
        texts.Children.Add(descText);
        var row = new DockPanel();
        row.Children.Add(icon);
        row.Children.Add(texts);
        Content = row;
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    /// <summary>
    /// A resource key of an image, or an image URI.
    /// </summary>
    public string IconImageSource
    {
        get => (string)GetValue(IconImageSourceProperty);
        set => SetValue(IconImageSourceProperty, value);
    }

    public string Desc
    {
        get => (string)GetValue(DescProperty);
        set => SetValue(DescProperty, value);
    }

    private void UpdateDesc()
    {
        descText.Text = Desc;
        descText.Visibility = string.IsNullOrEmpty(Desc) ? Visibility.Collapsed : Visibility.Visible;
    }

    private void UpdateIcon()
    {
        ImageSource source = null;
        if (!string.IsNullOrEmpty(IconImageSource))
        {
            source = TryFindResource(IconImageSource) as ImageSource;
            if (source == null && Uri.TryCreate(IconImageSource, UriKind.RelativeOrAbsolute, out var uri) && (uri.IsAbsoluteUri || IconImageSource.Contains('/')))
            {
                try
                {
                    source = new BitmapImage(uri);
                }
                catch (Exception ex)
                {
                    Log.Instance.Error($"SettingsListTitle,icon {IconImageSource} not loaded,{ex.Message}");
                }
            }
        }
        icon.Source = source;
        icon.Visibility = source == null ? Visibility.Collapsed : Visibility.Visible;
    }
}
