/*
 * Resolves a font key to its current value and keeps object properties in step with it.
 * BindingExpression records a sender/property pair in a ConditionalWeakTable keyed by the sender,
 * so the list lives only as long as the sender does. It then writes the current font into the
 * property at once. Later culture-change notifications to the stored entries write it again.
 */
using System.Runtime.CompilerServices;

namespace RoomsHost.I18N
{
    public static class I18NFontsExtensions
    {
        public static I18NFontValue GetLocalizationFont(this I18NFonts I18NFont, params string[] formatParams)
        {
            return I18NManager.FontValues.GetFontValue(I18NFont);
        }


        /// <summary>
        /// Weak keys keep this table from holding senders alive.
        /// </summary>
        private static readonly ConditionalWeakTable<object, List<ExpressionDataI18NFonts>> bindingExpressionMap = new ConditionalWeakTable<object, List<ExpressionDataI18NFonts>>();

        public static void BindingExpression<T>(this I18NFonts i18NFont, T sender, System.Linq.Expressions.Expression<Func<T, object>> memberLambda, params string[] formatParams)
        {
            if (!bindingExpressionMap.TryGetValue(sender!, out var bindingExpressionDatas))
            {
                bindingExpressionDatas = new List<ExpressionDataI18NFonts>();
                bindingExpressionMap.Add(sender!, bindingExpressionDatas);
            }
            // Only lambdas whose body is a plain property access, such as x => x.Font, are
            // handled. For any other lambda the sender's list is still created, but nothing is
            // added to it.
            if (memberLambda.Body is System.Linq.Expressions.MemberExpression memberExpression &&
                memberExpression.Member is System.Reflection.PropertyInfo property)
            {
                // There is at most one entry per sender and property. A repeated call updates that
                // entry's key and parameters instead of adding another.
                ExpressionDataI18NFonts? bindingExpressionData = bindingExpressionDatas.FirstOrDefault(b => b.Equals(sender!, property));
                if (bindingExpressionData is null)
                {
                    bindingExpressionData = new ExpressionDataI18NFonts(i18NFont, sender!, property, formatParams);
                    bindingExpressionDatas.Add(bindingExpressionData);
                }
                else
                {
                    if (bindingExpressionData.BindingObject != i18NFont)
                        bindingExpressionData.BindingObject = i18NFont;
                    // The arrays are compared by reference, so a new params array is always taken.
                    if (bindingExpressionData.FormatParams != formatParams)
                        bindingExpressionData.FormatParams = formatParams;
                }
                // The value is applied now instead of waiting for the next culture change.
                bindingExpressionData.ReceiveWeakEvent();
            }
        }


        private class ExpressionDataI18NFonts : ExpressionData<I18NFonts>
        {
            public ExpressionDataI18NFonts(I18NFonts I18NFont, object sender, System.Reflection.PropertyInfo propertyInfo, params string[] formatParams) : base(I18NFont, sender, propertyInfo, formatParams) { }
            protected override void ReceiveEvent()
            {
                propertyInfo?.SetValue(sender, I18NFontsExtensions.GetLocalizationFont(this.BindingObject, this.FormatParams));
            }
        }
    }
}
