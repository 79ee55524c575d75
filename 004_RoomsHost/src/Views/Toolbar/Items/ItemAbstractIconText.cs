/*
 * Gives a toolbar item a localized caption on top of the icon item: the constructor and
 * UpdateI18NKey pass the abstract I18NKey and a selector for Text to BindingExpression, and Text
 * raises change notification for the view.
 */
using RoomsHost.I18N;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.Views.Toolbar.Items
{
    public abstract class ItemAbstractIconText<TItemTemplateType, TViewModel> : ItemAbstractIcon<TItemTemplateType, TViewModel>, IButtonItem
        where TItemTemplateType : Visual
        where TViewModel : class
    {
        public abstract I18NKeys I18NKey { get; }

        public string Text
        {
            get
            {
                return _text;
            }
            protected set
            {
                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        private string _text = string.Empty;


        public ItemAbstractIconText(int index) : base(index)
        {
            // I18NKey is abstract, so this runs the subclass override before the subclass
            // constructor body; overrides must not depend on subclass fields.
            I18NKey.BindingExpression(this, x => x.Text);
        }

        public void UpdateI18NKey()
        {
            I18NKey.BindingExpression(this, x => x.Text);
        }

        public virtual void OnClick()
        {
        }

    }
}
