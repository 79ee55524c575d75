/*
 * Extends TabItem with three dependency properties: corner radius, icon source and header text.
 * RoomsSettingsPanel binds HeaderText and IconImageSource to each tab's entity. The CLR properties
 * only wrap GetValue and SetValue, because bindings and styles write the dependency properties
 * directly and would bypass any extra logic placed in the wrappers.
 */
using System.Net.Mime;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    public partial class SettingsTabItem: TabItem
    {
        public SettingsTabItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 圆角Default=0,0,0,0
        /// </summary>
        public CornerRadius CornerRadius
        {
            // The registered default is default(CornerRadius), so every corner stays at 0 unless a
            // setter or binding supplies a value.
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Tab图标Default=""
        /// 注意静态资源路径，以及添加build action
        /// "Pack URI(../../../Resources/SettingsTabItem/Voice_icon.png)"
        /// </summary>
        public string IconImageSource
        {
            // Held as a string path, not an ImageSource; it stays empty until the entity's
            // IconImage arrives through the binding.
            get { return (string)GetValue(IconImageSourceProperty); }
            set { SetValue(IconImageSourceProperty, value); }
        }

        /// <summary>
        /// Tab内容
        /// </summary>
        public string HeaderText
        {
            // Registered with an empty-string default, so an unbound tab reads an empty string
            // rather than null.
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        /// <summary>
        /// 绑定设置的圆角和边框大小属性
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
           DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius),
               typeof(SettingsTabItem), new PropertyMetadata(default(CornerRadius)));

        /// <summary>
        /// 绑定设置的图标属性
        /// </summary>
        public static readonly DependencyProperty IconImageSourceProperty =
                    DependencyProperty.Register(nameof(IconImageSource), typeof(string),
                                    typeof(SettingsTabItem), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 绑定设置的文本属性
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty =
           DependencyProperty.Register(nameof(HeaderText), typeof(string),
             typeof(SettingsTabItem), new PropertyMetadata(string.Empty));
    }
}
