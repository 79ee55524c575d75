/*
 * The base item model and the selector that maps items to views. Each item supplies its own
 * DataTemplate through Template, and the selector returns it. Anything else, null included, gets
 * one shared empty template.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class TextMultiSeletorItemTemplateSelector : DataTemplateSelector
    {
        static DataTemplate Empty { get; } = new DataTemplate();

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return item is TextMultiSeletorItemAbstract data ? data.Template : Empty;
        }
    }

    public abstract class TextMultiSeletorItemAbstract : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public abstract DataTemplate Template { get; }

        private string _text;
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                // PropertyChanged is raised as "Text" through CallerMemberName on every set, even
                // when the value has not changed.
                OnPropertyChanged();
            }
        }
    }
}
