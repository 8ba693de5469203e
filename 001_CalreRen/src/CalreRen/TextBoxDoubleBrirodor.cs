/*
 * A WinForms TextBox for numeric entry. KeyPress drops characters that cannot belong to a number,
 * the Text property reformats the value as an integer or to DecimalPlace decimals, and on Leave
 * the value is checked against MinValue and MaxValue, clearing the box with a message if it fails.
 * IsInt drives all three steps. MinValue and MaxValue are truncated only if IsInt is already true
 * when they are set, so IsInt should be set first.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CalreRen
{
    /// <summary>
    /// 当离开光标时，检查输入的数据是否合法，Double
    /// </summary>
    public class TextBoxDoubleBrirodor:TextBox
    {
  
        /// <summary>
        /// Both bounds start at 0, so until they are set the Leave check accepts only a value of
        /// exactly 0.
        /// </summary>
        private double _maxValue = 0;
        private double _minValue = 0;
        private bool _isInt = false;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextBoxDoubleBrirodor()
        {
            this.KeyPress += new KeyPressEventHandler(this.textBox_KeyPress);
            this.Leave += this.textBox_Leave;
        }
        /// <summary>
        /// Any negative value, the default -1 included, means no fixed decimals; Text then uses
        /// double.ToString's default formatting.
        /// </summary>
        [Description("显示的小数位数")]
        [Category("自定义")]
        public int DecimalPlace { get; set; } = -1;
        [Description("是否是Int类型")]
        [Category("自定义")]
        public bool IsInt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isInt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only stores the flag. Bounds set earlier keep any fractional part.
                bool isSame = this._isInt == value;
                if (!isSame)
                {
                    this._isInt = value;
                }
            }
        }
        [Description("显示的最大值")]
        [Category("自定义")]
        public double MaxValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._maxValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bool isSame = this._maxValue == value;
                if (!isSame)
                {
                    // With IsInt the cast truncates toward zero, so 9.8 becomes 9 and -2.5 becomes
                    // -2.
                    bool isInt = this._isInt;
                    if (isInt)
                    {
                        this._maxValue = (int)value;
                    }
                    else
                    {
                        this._maxValue = value;
                    }
                }
            }
        }
        [Description("显示的最小值")]
        [Category("自定义")]
        public double MinValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._minValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bool isSame = this._minValue == value;
                if (!isSame)
                {
                    bool isInt = this._isInt;
                    if (isInt)
                    {
                        this._minValue = (int)value;
                    }
                    else
                    {
                        this._minValue = value;
                    }
                }
            }
        }
        public override string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reformats base.Text on every read without changing it. Empty or non-numeric text
                // comes back unchanged, IsInt truncates, and DecimalPlace 2 turns "3.14159" into
                // "3.14". KeyPress and checkText therefore see the formatted value, not the raw
                // characters.
                string baseText = base.Text;
                if (string.IsNullOrEmpty(baseText))
                {
                    return baseText;
                }
                double parsedValue;
                if (!double.TryParse(baseText, out parsedValue))
                {
                    return baseText;
                }
                bool isInt = this._isInt;
                string formatted;
                if (isInt)
                {
                    string @string = ((int)Convert.ToDouble(baseText)).ToString();
                    formatted = @string;
                }
                else
                {
                    bool hasDecimalPlace = this.DecimalPlace >= 0;
                    string text2;
                    if (hasDecimalPlace)
                    {
                        double value = Convert.ToDouble(baseText);
                        string format = string.Format("F{0}", this.DecimalPlace);
                        string text = value.ToString(format);
                        text2 = text;
                    }
                    else
                    {
                        text2 = Convert.ToDouble(baseText).ToString();
                    }
                    formatted = text2;
                }
                return formatted;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    base.Text = value;
                    return;
                }
                bool isInt = this._isInt;
                if (isInt)
                {
                    int intValue = (int)Convert.ToDouble(value);
                    base.Text = intValue.ToString();
                }
                else
                {
                    bool hasDecimalPlace = this.DecimalPlace >= 0;
                    if (hasDecimalPlace)
                    {
                        double value2 = Convert.ToDouble(value);
                        string format = string.Format("F{0}", this.DecimalPlace);
                        string text = value2.ToString(format);
                        base.Text = text;
                    }
                    else
                    {
                        base.Text = Convert.ToDouble(value).ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Lets through digits and editing keys, one decimal point when the box is not IsInt, and a
        /// minus sign as the first character.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters include Backspace, so editing keys always pass.
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                return;
            }
            // A second decimal point is blocked by checking the current Text; with IsInt no point
            // is allowed at all.
            if (e.KeyChar == '.' && !this._isInt && !this.Text.Contains("."))
            {
                return;
            }
            // SelectionStart 0 means the caret is before the first character, so a minus sign can
            // only start the number, and only once.
            if (e.KeyChar == '-' && this.SelectionStart == 0 && !this.Text.Contains("-"))
            {
                return;
            }
            // Setting Handled to true discards the character before it reaches the box.
            e.Handled = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBox_Leave(object sender, EventArgs e)
        {
            this.checkText();
        }
        /// <summary>
        /// Runs on every Leave. Empty text shows a message; text that fails to parse or lies
        /// outside the inclusive range from MinValue to MaxValue is cleared and reported. Example
        /// with MinValue 0 and MaxValue 10: "12" is cleared and "10" is kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkText()
        {
            string info = "";
            if (this.Text == "")
            {
                this.Text = "";
                info = "文本为空";

                MessageBox.Show(info);
            }
            else
            {
                double value;
                if (!double.TryParse(this.Text, out value) || value < this._minValue || value > this._maxValue)
                {
                    this.Text = "";
                    info = "最小值小于 " + this._minValue.ToString() + " 或者 最大值大于" + this._maxValue.ToString();
                    this.Text = "";
                    MessageBox.Show(info);
                }
            }
        }
        public int IntValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (int)Convert.ToDouble(this.Text);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.Text = value.ToString();
            }
        }
        /// <summary>
        /// The setter goes through the Text setter, so IsInt and DecimalPlace formatting apply. The
        /// getter throws on empty text, as IntValue does.
        /// </summary>
        public double DoubleValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Convert.ToDouble(this.Text);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.Text = value.ToString();
            }
        }
    }

}
