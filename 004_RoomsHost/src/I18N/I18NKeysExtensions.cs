using System.Runtime.CompilerServices;

namespace RoomsHost.I18N
{
    public static class I18NKeysExtensions
    {
        /// <summary>
        /// The non-localized table wins; otherwise the current culture's text, falling back to
        /// en-US. With pseudo mode on, localized text is shown in brackets.
        /// </summary>
        public static string GetLocalizationRawValue(this I18NKeys i18NKey)
        {
            I18NKeyValue nonLocalized = I18NManager.KeyValues.GetNonLocalizedKeyValue(i18NKey);
            if (nonLocalized != null)
            {
                return nonLocalized.Value;
            }
            string value = I18NManager.KeyValues.GetKeyValue(i18NKey).Value;
            return I18NManager.EnablePseudo ? $"[{value}]" : value;
        }

        public static string GetLocalizationString(this I18NKeys i18NKey, params string[] formatParams)
        {
            return I18NKeyValue.Format(i18NKey.GetLocalizationRawValue(), formatParams);
        }

        /// <summary>
        /// The text split at its placeholders: literal text at even positions, parameters at odd.
        /// </summary>
        public static IEnumerable<string> GetLocalizationBlock(this I18NKeys i18NKey, params string[] formatParams)
        {
            return I18NKeyValue.Split(i18NKey.GetLocalizationRawValue(), formatParams);
        }

        /// <summary>
        /// Fills the placeholders of a text that is not in a table, e.g. "{syrevel_any}".
        /// </summary>
        public static string Format(this string content, params string[] formatParams)
        {
            return I18NKeyValue.Format(content, formatParams);
        }

        private static readonly ConditionalWeakTable<object, List<ExpressionDataI18NKeys>> bindingExpressionMap = new ConditionalWeakTable<object, List<ExpressionDataI18NKeys>>();

        /// <summary>
        /// Sets the named property to the localized text now and again on every culture change.
        /// </summary>
        public static void BindingExpression<T>(this I18NKeys i18NKey, T source, System.Linq.Expressions.Expression<Func<T, object>> property, params string[] formatParams)
        {
            if (!bindingExpressionMap.TryGetValue(source!, out var bindingExpressionDatas))
            {
                bindingExpressionDatas = new List<ExpressionDataI18NKeys>();
                bindingExpressionMap.Add(source!, bindingExpressionDatas);
            }
            if (property.Body is System.Linq.Expressions.MemberExpression memberExpression &&
                memberExpression.Member is System.Reflection.PropertyInfo propertyInfo)
            {
                ExpressionDataI18NKeys? bindingExpressionData = bindingExpressionDatas.FirstOrDefault(b => b.Equals(source!, propertyInfo));
                if (bindingExpressionData is null)
                {
                    bindingExpressionData = new ExpressionDataI18NKeys(i18NKey, source!, propertyInfo, formatParams);
                    bindingExpressionDatas.Add(bindingExpressionData);
                }
                else
                {
                    bindingExpressionData.BindingObject = i18NKey;
                    bindingExpressionData.FormatParams = formatParams;
                }
                bindingExpressionData.ReceiveWeakEvent();
            }
        }

        private class ExpressionDataI18NKeys : ExpressionData<I18NKeys>
        {
            public ExpressionDataI18NKeys(I18NKeys i18NKey, object sender, System.Reflection.PropertyInfo propertyInfo, params string[] formatParams) : base(i18NKey, sender, propertyInfo, formatParams) { }
            protected override void ReceiveEvent()
            {
                propertyInfo?.SetValue(sender, GetLocalizationString(this.BindingObject, this.FormatParams));
            }
        }
    }
}
