/*
 * A TextBox that keeps the real password in _password while showing one PwdChar per character,
 * unless IsShowRealText is on. OnTextChanged maps each edit of the masked text back onto _password
 * and then rewrites the visible text through BaseText. BaseText raises dirtyBaseText around that
 * write so that the re-entrant TextChanged is ignored. RealText mirrors the password as a bindable
 * dependency property, and the Text property declared here hides TextBox.Text and returns the
 * plain password.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class SecurePasswordBox : TextBox
    {
        private string _password = string.Empty;

        /// <summary>
        /// This is true only while BaseText's setter is writing base.Text, so the masking writes
        /// made here are not mistaken for user input.
        /// </summary>
        private bool dirtyBaseText = false;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            //显示实际输入
            if (this.IsShowRealText)
            {
                //真实字符串处理
                this._password = this.BaseText;

                this.RealText = this._password;

                base.OnTextChanged(e);
                return;
            }

            //若是程序自动调用 则直接返回
            if (dirtyBaseText)
            {
                return;
            }

            string tempStr = this.BaseText;
            // This is the caret position after the edit. It marks where characters were removed
            // and is restored after re-masking.
            int curIndex = this.SelectionStart;
            //如果删除
            if (tempStr.Length < _password.Length)
            {
                // Example: the password "abcd" shows as "●●●●". Backspacing the third bullet
                // leaves "●●●" with the caret at 2, and Remove(2, 1) gives "abd".
                _password = _password.Remove(curIndex, _password.Length - tempStr.Length);
                //密码框的明文
                this.RealText = _password;
            }

            if (!string.IsNullOrEmpty(tempStr))
            {
                for (int i = 0; i < tempStr.Length; i++)
                {
                    //筛选选出新增加的字符
                    if (tempStr[i] != this.PwdChar)
                    {
                        //中间插入情况
                        if (this.BaseText.Length == _password.Length)
                        {
                            // When the lengths are equal, the typed character replaces the one at
                            // i. For example, selecting the second bullet of "abcd" and typing x
                            // gives "axcd".
                            _password = _password.Remove(i, 1).Insert(i, tempStr[i].ToString());
                        }
                        //末尾添加情况
                        else
                        {
                            // When the text grew, the character is inserted at i. For example,
                            // "ab" shown as "●●c" becomes "abc".
                            _password = _password.Insert(i, tempStr[i].ToString());
                        }
                    }
                }

                this.RealText = _password;
                // The whole box is re-masked without re-entering this handler, and the caret is
                // then put back at curIndex.
                this.BaseText = new string(this.PwdChar, _password.Length);

                this.SelectionStart = curIndex;
            }

            // The base handler runs after masking, so TextChanged listeners see only mask
            // characters in base.Text.
            base.OnTextChanged(e);
        }

        private string BaseText
        {
            get => base.Text;
            set
            {
                dirtyBaseText = true;
                base.Text = value;
                dirtyBaseText = false;
            }
        }

        /// <summary>
        /// 密码明文
        /// </summary>
        public string Text
        {
            get => _password;
            set
            {
                // All three copies are written together: _password, RealText, and the visible
                // text, which is plain or masked according to IsShowRealText.
                _password = value;
                this.RealText = value;
                // Throws on null in masked mode because the mask length is read from value.
                BaseText = this.IsShowRealText ? value : new string(this.PwdChar, value.Length);
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FrameworkElementAutomationPeer(this);
        }


        #region 依赖属性
        //明文
        public static readonly DependencyProperty RealTextProperty = DependencyProperty.RegisterAttached(
            "RealText", typeof(string), typeof(SecurePasswordBox), new UIPropertyMetadata(""));
        /// <summary>
        /// The setter only stores the value; setting RealText from outside does not change
        /// _password or the visible text.
        /// </summary>
        public string RealText
        {
            get => (string)GetValue(RealTextProperty);
            set => SetValue(RealTextProperty, value);
        }

        public static readonly DependencyProperty IsShowRealTextProperty =
                DependencyProperty.Register(nameof(IsShowRealText),
                typeof(bool),
                typeof(SecurePasswordBox),
                new FrameworkPropertyMetadata(false, (s, e) =>
                {
                    if (s is SecurePasswordBox box)
                    {
                        box.UpdateIsShowRealText((bool)e.NewValue);
                    }
                }));

        /// <summary>
        /// This swaps the visible text between the password and a mask of the same length. Because
        /// BaseText suppresses OnTextChanged, _password is unchanged, and the caret index stays
        /// valid because both forms have the same length.
        /// </summary>
        public void UpdateIsShowRealText(bool isShowRealText)
        {
            int startIndex = this.SelectionStart;

            if (isShowRealText)
            {
                this.BaseText = _password;
            }
            else
            {
                this.BaseText = new string(this.PwdChar, _password.Length);
            }

            this.SelectionStart = startIndex;
        }

        public bool IsShowRealText
        {
            get => (bool)GetValue(IsShowRealTextProperty);
            set => SetValue(IsShowRealTextProperty, value);
        }


        public static readonly DependencyProperty PwdCharProperty =
           DependencyProperty.Register("PwdChar",
               typeof(char),
               typeof(SecurePasswordBox),
               new PropertyMetadata('●'));

        /// <summary>
        /// Changing PwdChar does not re-mask text that is already shown; the new character appears
        /// only after the next edit or visibility toggle.
        /// </summary>
        public char PwdChar
        {
            get => (char)GetValue(PwdCharProperty);
            set => SetValue(PwdCharProperty, value);
        }

        #endregion
    }

}
