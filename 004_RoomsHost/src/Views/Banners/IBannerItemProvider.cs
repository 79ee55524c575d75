/*
 * Builds banner items from a list of banner entities. The candidates are concrete
 * BannerItemAbstract subclasses found by reflection in the running assembly. Each candidate's
 * BannerItemMatchAttribute supplies an EventMap that turns an entity into a group id. Entities are
 * grouped by that id, and for each group the first type whose map matches the id is created
 * through its parameterless constructor and loaded with the group's first entity. The mask-layer
 * and list providers share this pipeline and differ only in the sub-namespace their candidate
 * types must live in.
 */
using RoomsHost.Common.Models;
using RoomsHost.Views.Banners.Items;
using System.Reflection;

namespace RoomsHost.Views.Banners
{
    // IBannerItemProvider
    public interface IBannerItemProvider
    {
        IEnumerable<BannerItemAbstract> GetBannerItems(List<BannerEntity> roomsUiEvents);

        /// <summary>
        /// Matches every concrete subclass under "RoomsHost.Views.Banners.Items", so it covers both
        /// the BannerMaskLayers and the BannerLists sub-namespaces.
        /// </summary>
        public static IEnumerable<Type> AllBannerItemTypes { get; } =
            Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.IsSubclassOf(typeof(BannerItemAbstract)))
                .Where(t => !t.IsAbstract)
                .Where(t => t.Namespace?.StartsWith($"{typeof(IBannerItemProvider).Namespace}.Items") == true);

        public static IBannerItemProvider BannerItemMaskLayer { get; } = new BannerItemMaskLayerProvider();
        public static IBannerItemProvider BannerItemList { get; } = new BannerItemListProvider();


        private abstract class BannerItemProviderAbstract : IBannerItemProvider
        {
            protected abstract IEnumerable<Type> BannerItemTypes { get; }

            public IEnumerable<BannerItemAbstract> GetBannerItems(List<BannerEntity> roomsUiEvents) =>
                GetBannerItemsByTypes(roomsUiEvents, BannerItemTypes);

            /// <summary>
            /// Asks every candidate type's map for a group id. Types with no attribute, or whose
            /// map gives null, are dropped, so one entity yields one (id, entity) pair for each map
            /// that accepts it.
            /// </summary>
            private IEnumerable<(Guid, BannerEntity)> GetEventGroups(BannerEntity roomsUiEvent, IEnumerable<Type> types) =>
                types
                    .Select(b => (b.GetCustomAttribute<BannerItemMatchAttribute>()?.EventMap.GetGroupId(roomsUiEvent), roomsUiEvent))
                    .Where(t => t.Item1.HasValue)
                    .Select(t => (t.Item1!.Value, t.Item2))
                ;

            private IEnumerable<BannerItemAbstract> GetBannerItemsByTypes(List<BannerEntity> roomsEvents, IEnumerable<Type> types)
            {
                // Grouping by id collapses entities that share an id into one banner, loaded from
                // whichever of them comes first in list order.
                var results = roomsEvents
                    .SelectMany(e => GetEventGroups(e, types))
                    .GroupBy(g => g.Item1)
                    .Select(x =>
                    {
                        // The type is chosen by IsMatch on the group id, not by which type
                        // produced that id; the first match in type order wins.
                        var type = types.FirstOrDefault(t => t.GetCustomAttribute<BannerItemMatchAttribute>()?.EventMap.IsMatch(x.Key) == true);
                        // When no type matches, or the type is not a BannerItemAbstract, a null
                        // element is produced.
                        var instance = type is null ? null : Activator.CreateInstance(type) as BannerItemAbstract;
                        instance?.Load(x.First().Item2);
                        return instance;
                    })
                ;

                // The query is deferred, so each enumeration of the result creates and loads new
                // item instances.
                return results!;
            }
        }

        private class BannerItemMaskLayerProvider : BannerItemProviderAbstract
        {
            private IEnumerable<Type>? _bannerItemTypes;
            /// <summary>
            /// GetType().Namespace of this nested type is "RoomsHost.Views.Banners", so the filter
            /// prefix is "RoomsHost.Views.Banners.Items.BannerMaskLayers".
            /// </summary>
            protected override IEnumerable<Type> BannerItemTypes => _bannerItemTypes ??=
                Assembly.GetExecutingAssembly().GetTypes()
                    .Where(t => t.IsSubclassOf(typeof(BannerItemAbstract)))
                    .Where(t => !t.IsAbstract)
                    .Where(t => t.Namespace?.StartsWith($"{GetType().Namespace}.Items.BannerMaskLayers") == true)
                ;
        }

        private class BannerItemListProvider : BannerItemProviderAbstract
        {
            private IEnumerable<Type>? _bannerItemTypes;
            protected override IEnumerable<Type> BannerItemTypes => _bannerItemTypes ??=
                Assembly.GetExecutingAssembly().GetTypes()
                    .Where(t => t.IsSubclassOf(typeof(BannerItemAbstract)))
                    .Where(t => !t.IsAbstract)
                    .Where(t => t.Namespace?.StartsWith($"{GetType().Namespace}.Items.BannerLists") == true)
                ;
        }
    }
}
