/*
 * Init and Clean lifecycle pair, inherited by each view model interface shown here.
 */
namespace DranoNex.ViewModels {
    public interface IViewModel {
        void Init();
        void Clean();
    }
}
