/*
 * A ListBox that builds its items from a list of BannerEntity through a pluggable
 * IBannerItemProvider; assigning BannerEventSource regenerates the items shown.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Banners
{
    /// <summary>
    /// 横幅控件
    /// </summary>
    public class BannerListBox : ListBox
    {
        public static readonly DependencyProperty BannerEventSourceProperty = DependencyProperty.Register(
            nameof(BannerEventSource), typeof(List<BannerEntity>), typeof(BannerListBox),
            new FrameworkPropertyMetadata(new List<BannerEntity>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (s, e) =>
            {

                // Runs only when a new list instance is assigned and a provider is already set;
                // setting the provider later, or changing the same list in place, does not rebuild
                // the items.
                if (s is BannerListBox ctrl && e.NewValue is List<BannerEntity> roomsEvents && ctrl.BannerItemProvider is not null)
                {
                    // Reuses the current ObservableCollection when ItemsSource already is one and
                    // otherwise installs a new one, then clears and refills it.
                    if (ctrl.ItemsSource is not ObservableCollection<Items.BannerItemAbstract> observableCollection)
                    {
                        observableCollection = new ObservableCollection<Items.BannerItemAbstract>();
                        ctrl.ItemsSource = observableCollection;
                    }
                    observableCollection.Clear();
                    foreach (var item in ctrl.BannerItemProvider.GetBannerItems(roomsEvents))
                    {
                        observableCollection.Add(item);
                    }
                }
            }));


        /// <summary>
        /// Has no change callback, so the provider must be set before BannerEventSource for items
        /// to appear.
        /// </summary>
        public static readonly DependencyProperty BannerItemProviderProperty = DependencyProperty.Register(
          nameof(BannerItemProvider), typeof(IBannerItemProvider), typeof(BannerListBox),
          new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));



        public List<BannerEntity> BannerEventSource
        {
            get => (List<BannerEntity>)GetValue(BannerEventSourceProperty);
            set => SetValue(BannerEventSourceProperty, value);
        }

        public IBannerItemProvider BannerItemProvider
        {
            get => (IBannerItemProvider)GetValue(BannerItemProviderProperty);
            set => SetValue(BannerItemProviderProperty, value);
        }
    }
}
