/*
 * Extends the WinForms TextBox so it shapes, checks and reformats typed text according to a chosen
 * Format. Setting Format sets up EditMask, MaxLength, alignment, DefaultText and ValueBounds, and
 * ValueBounds in turn fills the min/max strings and can change the decimal and negative-number
 * settings. While typing, KeyDown, KeyPress and KeyUp share two flags (_canSetMaskEdition and
 * _mustReSetMaskEdition). With them they filter characters, insert mask literals and regroup
 * digits through SetMaskEdition. Enter swaps the shown text for ClipText and highlights an
 * optional label, and Leave restores the label. Validating cleans whitespace, applies the default
 * text, reformats or rejects the value through an ErrorProvider, and then checks numeric bounds.
 */
using System.Resources;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.Data.Common;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Admin.FrameworkAdmin.Library;

namespace FenteDex.Admin.FrameworkAdmin.UI
{
    /// <summary>
    /// Attaches a custom designer type to the control for the Windows Forms designer.
    /// </summary>
    [Designer(typeof(TSTextBoxActionListCollection))]
    public sealed class TSTextBox : TextBox
    {
        /// <summary>
        /// Selects which filtering, masking and Validating reformatting the box applies.
        /// </summary>
        public enum TSTextBoxFormatType
        {
            None,
            CPF,
            CNPJ,
            CPF_CNPJ,
            CEP,
            Date,
            Time,
            Standard,
            Currency,
            Percent,
            OnlyNumbers,
            LeftZero,
            PhoneNumber,
            Upper,
            Lower,
            ProperCase,
            AgencyOrAccount,
            /// <summary>
            /// Decimal and Text share the values of Standard and None, so every check against
            /// Standard also matches Decimal, and every check against None also matches Text.
            /// </summary>
            Decimal = Standard,
            Text = None
        }
        /// <summary>
        /// Selects the numeric range checked in Validating. Custom compares against the
        /// ValueBoundsMin/ValueBoundsMax strings, and Between shares its value.
        /// </summary>
        public enum TSTextBoxValueBounds
        {
            None,
            Byte,
            Int16,
            Int32,
            Int64,
            UInt16,
            UInt32,
            UInt64,
            Decimal,
            Double,
            Single,
            Custom,
            Between = Custom
        }

        /// <summary>
        /// Optional label that is restyled on Enter and Leave and that receives the mandatory flag;
        /// null turns both off.
        /// </summary>
        private Label _focusLabel = null;

        /// <summary>
        /// One provider per box; the two SetError overloads clear its message or set it for this
        /// control.
        /// </summary>
        private readonly ErrorProvider _oError = new ErrorProvider();

        /// <summary>
        /// Applied to the box's text on Enter, and only when a FocusLabel is set.
        /// </summary>
        private Color _focusForeColor = Color.DarkRed;
        private Color _focusLabelForeColor = Color.Blue;

        /// <summary>
        /// Captured on Enter and written back on Leave; these fields are meaningful only after an
        /// Enter with a FocusLabel present.
        /// </summary>
        private Color _oldFocusForeColor;
        private Color _oldFocusLabelForeColor;

        /// <summary>
        /// Decimal places used by live digit grouping, ClipText for Percent, and the C, N and P
        /// formats in Validating.
        /// </summary>
        private byte _numbersOfDecimals = 2;

        private bool _mandatoryFill = false;

        /// <summary>
        /// Label font state saved on Enter so Leave can rebuild bold and underline.
        /// </summary>
        private bool _oldFocusLabelBold;
        private bool _oldFocusLabelUnderline;

        /// <summary>
        /// Suffix built from character codes and a star. SetMandatoryFlag removes it from and
        /// appends it to the label text.
        /// </summary>
        private string _mandatoryFillFlag = "" + Strings.ChrW(32) + Strings.ChrW(40) + "*" + Strings.ChrW(41);
        /// <summary>
        /// Shown by _IsAnyMandatoryFieldEmpty on every empty mandatory sibling, not only on this
        /// box.
        /// </summary>
        private string _mandatoryFillMessage = "Este campo não pode ficar vazio!";
        /// <summary>
        /// Bounds are kept as strings. An empty or non-numeric value makes the Custom check pass,
        /// and both strings appear in the out-of-range message.
        /// </summary>
        private string _valueBoundsMax = "";
        private string _valueBoundsMin = "";

        /// <summary>
        /// A non-digit character at position i is a literal inserted when the caret reaches i. The
        /// mask length also sets MaxLength and picks a two- or four-digit year and whether seconds
        /// are shown.
        /// </summary>
        private string _editMask = "";
        /// <summary>
        /// Used in Validating when the text is blank; "$date" and "$time" are replaced with the
        /// current date or time.
        /// </summary>
        private string _defaultText = "";

        private bool _focusLabelBold = true;
        private bool _focusLabelUnderline = true;

        private bool _autoEnter = true;
        private bool _autoSelect = true;
        private bool _autoNavigate = true;
        private bool _allowSpecialSymbols = true;
        private bool _allowDecimals = true;

        /// <summary>
        /// Set by Delete in KeyDown or Backspace in KeyPress, so KeyUp re-runs masking after the
        /// deletion has been applied. While it is true, SetMaskEdition_EditMask is skipped and
        /// SetMaskEdition_Standard uses its deletion offsets.
        /// </summary>
        private bool _mustReSetMaskEdition = false;
        /// <summary>
        /// Cleared when Ctrl is down in KeyDown, so the next KeyPress passes untouched (for example
        /// a Ctrl shortcut character). That KeyPress then sets it back to true.
        /// </summary>
        private bool _canSetMaskEdition = true;

        private TSTextBoxFormatType _format = TSTextBoxFormatType.None;
        private TSTextBoxValueBounds _valueBounds = TSTextBoxValueBounds.None;

        /// <summary>
        /// Only wires handlers; all formatting settings keep their field defaults until properties
        /// are assigned.
        /// </summary>
        public TSTextBox()
        {
            // Keeps the standard shortcut keys active; KeyDown then marks Ctrl presses so KeyPress
            // doesn't filter them.
            this.ShortcutsEnabled = true;
            SetHandlers();
        }

        /// <summary>
        /// Subscribes each handler once, from the constructor only, so each event runs its handler
        /// a single time.
        /// </summary>
        private void SetHandlers()
        {
            this.Enter += new EventHandler(TSTextBox_Enter);
            this.KeyDown +=new KeyEventHandler (TSTextBox_KeyDown);
            this.KeyPress +=new KeyPressEventHandler (TSTextBox_KeyPress);
            this.KeyUp +=new KeyEventHandler (TSTextBox_KeyUp);
            this.Leave +=new EventHandler (TSTextBox_Leave);
            this.TextChanged +=new EventHandler (TSTextBox_TextChanged);
            this.Validating +=new CancelEventHandler (TSTextBox_Validating);
        }

        private void TSTextBox_Enter(object sender, EventArgs e)
        {
            // Skipped in the designer so design-time focus doesn't restyle labels or rewrite Text.
            if (this.DesignMode)
                return;

            if (_autoSelect)
                this.SelectAll();

            if (_focusLabel != null)
            {
                FontStyle FocusLabelFont_Style = FontStyle.Regular;
                // Saves the box's own color here too, because Leave restores it alongside the
                // label's.
                _oldFocusForeColor = this.ForeColor;
                _oldFocusLabelBold = _focusLabel.Font.Bold;
                _oldFocusLabelForeColor = _focusLabel.ForeColor;
                _oldFocusLabelUnderline = _focusLabel.Font.Underline;
                // When either flag is off, the label's current style is kept and the enabled
                // styles are added to it. When both are on, the style starts from Regular, so for
                // example an italic label becomes Bold|Underline without Italic.
                if (!_focusLabelBold | !_focusLabelUnderline)
                    FocusLabelFont_Style = _focusLabel.Font.Style;
                if (_focusLabelBold)
                    FocusLabelFont_Style |= FontStyle.Bold;
                if (_focusLabelUnderline)
                    FocusLabelFont_Style |= FontStyle.Underline;
                // A new Font is built from the same family and size because a Font's style can't
                // be changed in place.
                _focusLabel.Font = new Font(_focusLabel.Font.Name, _focusLabel.Font.Size, FocusLabelFont_Style);
                this.ForeColor = _focusForeColor;
                _focusLabel.ForeColor = _focusLabelForeColor;
            }

            switch (_format)
            {
                // These formats keep their punctuated text while editing. All others are replaced
                // with ClipText, so for example Currency text "R$1.234,56" becomes "1.234,56"
                // before editing starts.
                case var @case when @case == TSTextBoxFormatType.CEP || @case == TSTextBoxFormatType.CNPJ || @case == TSTextBoxFormatType.CPF || @case == TSTextBoxFormatType.OnlyNumbers:
                    {
                        // não faz nada

                        break;
                    }

                default:
                    {
                        this.Text = ClipText;

                        break;
                    }
            }

            switch (_format)
            {
                // Rebuilds the date as day/month/year. The year has two digits only when the mask
                // has 8 characters; the Date format's "99/99/9999" is 10 characters, so the year
                // has four digits.
                case TSTextBoxFormatType.Date:
                    {
                        if (this.Text.IsDate())
                            this.Text = DateTime.Parse(this.Text).ToString("dd") + "/" + DateTime.Parse(this.Text).Month.ToString().PadLeft(2, '0') + "/" + DateTime.Parse(this.Text).ToString(_editMask.Length == 8 ? "yy" : "yyyy");

                        break;
                    }

                case TSTextBoxFormatType.Time:
                    {
                        // Rebuilds as hours:minutes, adding seconds unless the mask has 5
                        // characters. The Time format's "99:99" gives, for example, "9:05:30" →
                        // "09:05".
                        if (this.Text.IsDate())
                            this.Text = DateTime.Parse(this.Text).Hour.ToString().PadLeft(2, '0') + ":" + DateTime.Parse(this.Text).Minute.ToString().PadLeft(2, '0') + (_editMask.Length == 5 ? "" : ":" + DateTime.Parse(this.Text).Second.ToString().PadLeft(2, '0'));

                        break;
                    }
            }
        }

        private void TSTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks Ctrl combinations so the following KeyPress skips filtering.
            if (e.Control)
                _canSetMaskEdition = false;

            // Up sends Shift+Tab and Down sends Tab, which moves focus to the previous or next
            // control in tab order.
            if (_autoNavigate)
            {
                if (e.KeyCode == Keys.Up)
                    SendKeys.Send("+{TAB}");
                else if (e.KeyCode == Keys.Down)
                    SendKeys.Send("{TAB}");
            }

            // The deletion happens after KeyDown, so only a flag is set here and KeyUp re-applies
            // masking to the shortened text.
            if (e.KeyCode == Keys.Delete && this.SelectionStart < this.Text.Length)
                _mustReSetMaskEdition = true;
        }

        private void TSTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (_format)
            {
                // Digit-only formats. None, Upper, Lower, ProperCase and AgencyOrAccount fall to
                // the default branch and accept any character.
                case var @case when @case == TSTextBoxFormatType.Currency || @case == TSTextBoxFormatType.Percent || @case == TSTextBoxFormatType.Standard || @case == TSTextBoxFormatType.CEP || @case == TSTextBoxFormatType.CNPJ || @case == TSTextBoxFormatType.CPF || @case == TSTextBoxFormatType.CPF_CNPJ || @case == TSTextBoxFormatType.Date || @case == TSTextBoxFormatType.LeftZero || @case == TSTextBoxFormatType.OnlyNumbers || @case == TSTextBoxFormatType.PhoneNumber || @case == TSTextBoxFormatType.Time:
                    {
                        if (_canSetMaskEdition)
                        {
                            // Keys.D0 to Keys.D9 have the same codes as the characters '0' to '9',
                            // so this branch matches typed digits.
                            if (e.KeyChar >= Convert.ToChar(Keys.D0) && e.KeyChar <= Convert.ToChar(Keys.D9))
                            {
                                // The selection is cleared and masking runs before the digit is
                                // inserted. SetMaskEdition therefore formats the text without the
                                // new digit, and its offsets allow for the digit about to be
                                // appended.
                                if (!this.ReadOnly)
                                    this.SelectedText = "";
                                SetMaskEdition();
                            }
                            else if (e.KeyChar != Convert.ToChar(Keys.Back) && e.KeyChar != Convert.ToChar(Keys.Return) && e.KeyChar != Convert.ToChar(Keys.Escape) && e.KeyChar != Convert.ToChar(Keys.Insert))
                                e.KeyChar = Convert.ToChar(Keys.None);
                            else if (e.KeyChar == Convert.ToChar(Keys.Back))
                                _mustReSetMaskEdition = true;
                            else if (e.KeyChar == Convert.ToChar(Keys.Insert) && AllowNegativeNumbers)
                            {
                                int cursorPosition = this.SelectionStart;
                                e.KeyChar = Convert.ToChar(Keys.None);
                                // If a sign or parenthesis is present, all of them are removed and
                                // the caret index is kept. Otherwise "-" is prepended and the
                                // caret moves right, for example "12,34" with caret 5 → "-12,34"
                                // with caret 6.
                                if (this.Text.IndexOf('(') != -1 | this.Text.IndexOf('-') != -1)
                                    this.Text = this.Text.Replace("-", "").Replace("(", "").Replace(")", "");
                                else
                                {
                                    this.Text = this.Text.Insert(0, "-");
                                    cursorPosition += 1;
                                }
                                this.SelectionStart = cursorPosition;
                            }
                            else if (e.KeyChar == Convert.ToChar(Keys.Insert) && !AllowNegativeNumbers)
                                e.KeyChar = Convert.ToChar(Keys.None);
                        }
                        else if (!_canSetMaskEdition)
                            _canSetMaskEdition = true;

                        break;
                    }

                default:
                    {
                        if (!_canSetMaskEdition)
                            _canSetMaskEdition = true;

                        break;
                    }
            }

            // Enter moves focus forward for every format. Return is never filtered above, so it
            // always reaches this check.
            if (_autoEnter && e.KeyChar == Convert.ToChar(Keys.Return))
                SendKeys.Send("{TAB}");
        }

        private void TSTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs after the key's edit is applied, so regrouping sees the text after the
            // deletion.
            if (_mustReSetMaskEdition)
            {
                SetMaskEdition();
                // Reset after the call, because SetMaskEdition reads the flag to choose its
                // deletion offsets.
                _mustReSetMaskEdition = false;
            }
        }

        private void TSTextBox_Leave(object sender, EventArgs e)
        {
            // Mirrors Enter's design-time skip.
            if (this.DesignMode)
                return;

            if (_focusLabel != null)
            {
                FontStyle FocusLabelFont_Style = FontStyle.Regular;
                // Rebuilds the style only from the saved bold and underline states; any other
                // style the label had before Enter is not restored.
                if (_oldFocusLabelBold)
                    FocusLabelFont_Style = FontStyle.Bold;
                if (_oldFocusLabelUnderline)
                    FocusLabelFont_Style = FocusLabelFont_Style | FontStyle.Underline;
                _focusLabel.Font = new Font(_focusLabel.Font.Name, _focusLabel.Font.Size, FocusLabelFont_Style);
                this.ForeColor = _oldFocusForeColor;
                _focusLabel.ForeColor = _oldFocusLabelForeColor;
            }
        }

        private void TSTextBox_TextChanged(object sender, EventArgs e)
        {
            // Sends Tab once the text reaches MaxLength. Because EditMask sets MaxLength to the
            // mask length, filling a CPF mask of 14 characters moves focus on.
            if (AutoTab && this.MaxLength > 0 && this.Text.Length >= this.MaxLength)
                SendKeys.Send("{TAB}");
        }

        private void TSTextBox_Validating(object sender, CancelEventArgs e)
        {
            // The three Allow*Emptys properties default to false, so unless they are enabled the
            // text is trimmed at both ends and passed through RemoveDuplicatedSpaces.
            if (!AllowBeginEmptys)
                this.Text = this.Text.TrimStart(' ');
            if (!AllowDuplicateEmptys)
                this.Text = this.Text.RemoveDuplicatedSpaces();
            if (!AllowEndEmptys)
                this.Text = this.Text.TrimEnd(' ');

            if (!_allowSpecialSymbols)
                this.Text = this.Text.RemoveIlegalCharsOnlyLetters();

            // Applies only when the text is blank and the default isn't. The index-0 check is
            // reached only when _defaultText has at least one character. The numeric formats set
            // the default to "0", so an empty Currency box is validated as zero.
            if (this.Text.Trim() == string.Empty && _defaultText.Trim() != string.Empty)
            {
                if (_defaultText[0] == '$')
                {
                    if (_defaultText == "$date")
                        this.Text = DateTime.Now.ToShortDateString();
                    else if (_defaultText == "$time")
                        this.Text = DateTime.Now.ToLongTimeString();
                    else
                        this.Text = _defaultText;
                }
                else
                    this.Text = _defaultText;
            }

            // For the numeric formats, short inputs are read as decimals only. With 2 decimals,
            // "5" → "0,05", "-5" → "-0,05" and "12" → "0,12". The default "0" becomes "0,00".
            string digits = this.Text.TrimStart('-');
            if ((_format == TSTextBoxFormatType.Currency || _format == TSTextBoxFormatType.Percent || _format == TSTextBoxFormatType.Standard) && _numbersOfDecimals > 0 && this.Text.IsNumeric() && digits.Length <= _numbersOfDecimals)
                this.Text = (digits.Length < this.Text.Length ? "-" : "") + "0," + digits.PadLeft(_numbersOfDecimals, '0');

            // Clears any earlier message first, so a value that is now valid no longer shows an
            // error.
            SetError();
            switch (_format)
            {
                // Empty text is accepted. An invalid CNPJ sets the error and cancels, which keeps
                // focus in the box.
                case TSTextBoxFormatType.CNPJ:
                    {
                        if (this.Text != string.Empty)
                        {
                            if (!this.Text.IsCnpj())
                            {
                                SetError("CNPJ informado é inválido!");
                                e.Cancel = true;
                            }
                        }

                        break;
                    }

                case TSTextBoxFormatType.CPF:
                    {
                        if (this.Text != string.Empty)
                        {
                            if (!this.Text.IsCpf())
                            {
                                SetError("CPF informado é inválido!");
                                e.Cancel = true;
                            }
                        }

                        break;
                    }

                // Strips special characters, then puts a hyphen before the last character, for
                // example "12345" → "1234-5". Non-numeric, non-empty text is rejected.
                case TSTextBoxFormatType.AgencyOrAccount:
                    {
                        this.Text = this.Text.RemoveSpecialChars();
                        if (this.Text.IsNumeric())
                            this.Text = this.Text.Insert(this.Text.Length - 1, "-");
                        else if (this.Text != string.Empty)
                        {
                            SetError("Campo precisa conter um número válido!");
                            e.Cancel = true;
                        }

                        break;
                    }
                case TSTextBoxFormatType.CPF_CNPJ:
                    {
                        // Counts characters of ClipText. Length 11 is checked as a CPF and 14
                        // as a CNPJ after ToCpfCnpj formats it. Empty text passes, and any other
                        // length is an error.
                        if (this.ClipText.Length == 11)
                        {
                            // ClipText removes '.', '/' and '-', so bare or punctuated input both
                            // count. For example, a 14-character punctuated CPF has a ClipText of
                            // 11 characters.
                            this.Text = this.ClipText.ToCpfCnpj();
                            if (!this.Text.IsCpf())
                            {
                                SetError("CPF informado é inválido!");
                                e.Cancel = true;
                            }
                        }
                        else if (this.ClipText.Length == 14)
                        {
                            this.Text = this.ClipText.ToCpfCnpj();
                            if (!this.Text.IsCnpj())
                            {
                                SetError("CNPJ informado é inválido!");
                                e.Cancel = true;
                            }
                        }
                        else if (this.Text != string.Empty)
                        {
                            SetError("Campo precisa conter um CPF / CNPJ válido!");
                            e.Cancel = true;
                        }

                        break;
                    }

                // No empty-text exemption here; empty input usually reaches this point as the "0"
                // default applied above. Formatting uses the current culture's currency pattern
                // with NumbersOfDecimals places.
                case TSTextBoxFormatType.Currency:
                    {
                        if (this.Text.IsNumeric())
                            this.Text = string.Format("{0:C" + _numbersOfDecimals.ToString() + "}", decimal.Parse(this.Text));
                        else
                        {
                            SetError("Campo precisa conter um número válido!");
                            e.Cancel = true;
                        }

                        break;
                    }

                case TSTextBoxFormatType.Date:
                    {
                        // Same rebuild as in Enter, run here on the text the user left. Non-date,
                        // non-empty text is rejected.
                        if (this.Text.IsDate())
                            this.Text = DateTime.Parse(this.Text).ToString("dd") + "/" + DateTime.Parse(this.Text).Month.ToString().PadLeft(2, '0') + "/" + DateTime.Parse(this.Text).ToString(_editMask.Length == 8 ? "yy" : "yyyy");
                        else if (this.Text != string.Empty)
                        {
                            SetError("Campo precisa conter uma data válida!");
                            e.Cancel = true;
                        }

                        break;
                    }

                case TSTextBoxFormatType.LeftZero:
                    {
                        // Pads to the current MaxLength, for example MaxLength 6 and "42" →
                        // "000042". The LeftZero format doesn't change MaxLength itself.
                        if (this.MaxLength > 0)
                            this.Text = this.Text.PadLeft(this.MaxLength, '0');

                        break;
                    }

                case TSTextBoxFormatType.Lower:
                    {
                        this.Text = this.Text.ToLower();

                        break;
                    }

                case TSTextBoxFormatType.Percent:
                    {
                        // The P specifier multiplies by 100, so a typed 0,25 is shown as 25
                        // percent with NumbersOfDecimals places.
                        if (this.Text.IsNumeric())
                            this.Text = string.Format("{0:P" + _numbersOfDecimals.ToString() + "}", decimal.Parse(this.Text));
                        else
                        {
                            SetError("Campo precisa conter um número válido!");
                            e.Cancel = true;
                        }

                        break;
                    }

                case TSTextBoxFormatType.PhoneNumber:
                    {
                        if (this.Text != string.Empty)
                        {
                            // Strips parentheses, spaces and hyphens, then chooses a pattern by
                            // digit count. Counts other than 8 to 11 keep the bare digits.
                            string _text = this.Text.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "");
                            if (_text.IsNumeric())
                            {
                                long val = Convert.ToInt64(_text);
                                string format = string.Empty;

                                switch (_text.Length)
                                {
                                    case 8:
                                        {
                                            format = "####-####";

                                            break;
                                        }

                                    case 9:
                                        {
                                            format = "#####-####";

                                            break;
                                        }

                                    case 10:
                                        {
                                            format = "(##)####-####";

                                            break;
                                        }

                                    case 11:
                                        {
                                            format = "(##)#####-####";

                                            break;
                                        }
                                }

                                // '#' is swapped for '0' so that every placeholder prints, keeping
                                // leading zeros. For example "1234567890" → "(12)3456-7890", and
                                // an 8-digit "01234567" keeps its 0.
                                this.Text = format == string.Empty ? _text : val.ToString(format.Replace('#', '0'));
                            }
                        }

                        break;
                    }

                case TSTextBoxFormatType.ProperCase:
                    {
                        // Blank text is skipped, so whitespace isn't passed to ToProperCase.
                        if (this.Text.Trim() != string.Empty)
                            this.Text = this.Text.ToProperCase();

                        break;
                    }

                case TSTextBoxFormatType.Standard:
                    {
                        // N formatting adds the culture's group separators with NumbersOfDecimals
                        // places.
                        if (this.Text.IsNumeric())
                            this.Text = string.Format("{0:N" + _numbersOfDecimals.ToString() + "}", decimal.Parse(this.Text));
                        else
                        {
                            SetError("Campo precisa conter um número válido!");
                            e.Cancel = true;
                        }

                        break;
                    }

                case TSTextBoxFormatType.Time:
                    {
                        // Checked with IsTime here, while Enter uses IsDate before the same
                        // rebuild.
                        if (this.Text.IsTime())
                            this.Text = DateTime.Parse(this.Text).Hour.ToString().PadLeft(2, '0') + ":" + DateTime.Parse(this.Text).Minute.ToString().PadLeft(2, '0') + (_editMask.Length == 5 ? "" : ":" + DateTime.Parse(this.Text).Second.ToString().PadLeft(2, '0'));
                        else if (this.Text != string.Empty)
                        {
                            SetError("Campo precisa conter uma hora válida!");
                            e.Cancel = true;
                        }

                        break;
                    }

                case TSTextBoxFormatType.Upper:
                    {
                        this.Text = this.Text.ToUpper();
                        break;
                    }
            }

            // Runs only if nothing above cancelled, and either a numeric format is active or
            // bounds are set. With ValueBounds None no case matches, so the value passes.
            if (!e.Cancel && ((_format == TSTextBoxFormatType.Currency || _format == TSTextBoxFormatType.Percent || _format == TSTextBoxFormatType.Standard) | _valueBounds != TSTextBoxValueBounds.None))
            {
                bool isValueInBounds = true;
                switch (_valueBounds)
                {
                    case TSTextBoxValueBounds.Byte:
                        {
                            // The type checks run on ClipText, so for Currency the "R" and "$"
                            // symbols are already stripped before the type check.
                            isValueInBounds = this.ClipText.IsByte();
                            break;
                        }

                    case TSTextBoxValueBounds.Custom:
                        {
                            // Applies only when both bounds are numeric; non-numeric ClipText also
                            // passes. For example, min "1", max "10" and ClipText "11" → out of
                            // range.
                            if (_valueBoundsMin.IsNumeric() && _valueBoundsMax.IsNumeric())
                            {
                                if (this.ClipText.IsNumeric())
                                {
                                    if (double.Parse(this.ClipText) >= double.Parse(_valueBoundsMin) && double.Parse(this.ClipText) <= double.Parse(_valueBoundsMax))
                                        isValueInBounds = true;
                                    else
                                        isValueInBounds = false;
                                }
                                else
                                    isValueInBounds = true;
                            }

                            break;
                        }

                    case TSTextBoxValueBounds.Decimal:
                        {
                            isValueInBounds = this.ClipText.IsDecimal();
                            break;
                        }

                    case TSTextBoxValueBounds.Double:
                        {
                            isValueInBounds = this.ClipText.IsDouble();
                            break;
                        }

                    case TSTextBoxValueBounds.Int16:
                        {
                            isValueInBounds = this.ClipText.IsInt16();
                            break;
                        }

                    case TSTextBoxValueBounds.Int32:
                        {
                            isValueInBounds = this.ClipText.IsInt32();
                            break;
                        }

                    case TSTextBoxValueBounds.Int64:
                        {
                            isValueInBounds = this.ClipText.IsInt64();
                            break;
                        }

                    case TSTextBoxValueBounds.Single:
                        {
                            isValueInBounds = this.ClipText.IsSingle();
                            break;
                        }

                    case TSTextBoxValueBounds.UInt16:
                        {
                            isValueInBounds = this.ClipText.IsUInt16();
                            break;
                        }

                    case TSTextBoxValueBounds.UInt32:
                        {
                            isValueInBounds = this.ClipText.IsUInt32();
                            break;
                        }

                    case TSTextBoxValueBounds.UInt64:
                        {
                            isValueInBounds = this.ClipText.IsUInt64();
                            break;
                        }
                }

                if (!isValueInBounds)
                {
                    // Reports both bound strings. For the built-in types these are the type's
                    // extremes as filled by SetValueBounds.
                    SetError("O número está fora da faixa permitida de no mínimo " + _valueBoundsMin + " e no máximo " + _valueBoundsMax + ".");
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Called by the FocusLabel and MandatoryFill setters. The MandatoryFillFlag setter doesn't
        /// call it, so set the flag before those two properties for the new text to be used.
        /// </summary>
        private void SetMandatoryFlag()
        {
            if (_focusLabel is null)
                return;

            if (_mandatoryFillFlag.Length == 0)
                return;

            // All existing occurrences are removed before the flag is appended again, so setting
            // MandatoryFill to true twice leaves a single flag.
            _focusLabel.Text = _focusLabel.Text.Replace(_mandatoryFillFlag, "");
            if (_mandatoryFill)
                _focusLabel.Text += _mandatoryFillFlag;
        }

        private void SetMaskEdition()
        {
            // ReadOnly boxes and Ctrl keystrokes skip masking entirely.
            if (_canSetMaskEdition && !this.ReadOnly)
            {
                // Numeric formats regroup digits. Mask formats insert literals, but only with a
                // non-empty mask and not on a deletion re-run. PhoneNumber, LeftZero and CPF_CNPJ
                // get digit filtering only.
                if (_format == TSTextBoxFormatType.Currency | _format == TSTextBoxFormatType.Percent | _format == TSTextBoxFormatType.Standard)
                    SetMaskEdition_Standard();
                else if ((_format == TSTextBoxFormatType.CEP | _format == TSTextBoxFormatType.CNPJ | _format == TSTextBoxFormatType.CPF | _format == TSTextBoxFormatType.Date | _format == TSTextBoxFormatType.OnlyNumbers | _format == TSTextBoxFormatType.Time) && _editMask != string.Empty && !_mustReSetMaskEdition)
                    SetMaskEdition_EditMask();
            }
        }

        private void SetMaskEdition_EditMask()
        {
            int cursorPosition = this.SelectionStart;
            // With the caret past the mask nothing is inserted; MaxLength equals the mask length,
            // so the TextBox itself stops further input.
            if (cursorPosition < _editMask.Length)
            {
                // Mask digits mark digit slots, and any other character is a literal. For CEP
                // "99999-999", after five digits the caret is at 5, '-' is inserted, and the typed
                // digit lands at 6.
                if (!char.IsDigit(_editMask[cursorPosition]))
                {
                    this.Text = this.Text.Insert(cursorPosition, _editMask[cursorPosition].ToString());
                    cursorPosition += 1;
                }
            }

            this.SelectionStart = cursorPosition;
        }

        private void SetMaskEdition_Standard()
        {
            int cursorPosition = this.SelectionStart;
            // A minus anywhere marks the value negative; it is stripped and re-added at the front.
            bool isNegative = (this.Text.IndexOf('-')) != -1;
            // Works on bare digits. Parentheses aren't removed here, and Insert-key toggling
            // removes them separately.
            string clipText = this.Text.Replace(".", "").Replace(",", "").Replace("-", "");
            // Nothing is regrouped until there are enough digits: NumbersOfDecimals digits (one
            // more on a deletion re-run), or 3 without decimals.
            if (!(clipText.Length < ((_allowDecimals ? _numbersOfDecimals + (_mustReSetMaskEdition ? 1 : 0) : 3))))
            {
                // With 2 decimals while typing, "12" gets a comma at index 1 → "1,2", and the
                // pending digit then gives "1,23". On a deletion re-run the comma goes N digits
                // from the end instead.
                if (_allowDecimals)
                    clipText = clipText.Insert(clipText.Length - (_numbersOfDecimals - (_mustReSetMaskEdition ? 0 : 1)), ",");
                // Thousands grouping starts once the integer part passes 3 digits (or 2 digits
                // without decimals, before the pending digit).
                if ((clipText.Length > _numbersOfDecimals + 3 & _allowDecimals) || ((_allowDecimals == false) & clipText.Length > 2))
                {
                    string finalText = "";

                    // Without decimals the first group is counted as 2 digits (3 on a re-run) to
                    // leave room for the digit about to be appended; later groups count 3.
                    bool skip_3_digits = !_allowDecimals;

                    int _skip_counter = 0;

                    // Starts just left of the comma and walks leftward. On a deletion re-run the
                    // start index lands on the comma, which the next line skips.
                    for (int z = clipText.Length - (_allowDecimals ? _numbersOfDecimals + 1 : 1); z >= 0; z -= 1)
                    {
                        if (!char.IsDigit(clipText[z]))
                            z -= 1;
                        finalText = finalText.Insert(0, clipText[z].ToString());
                        // Traced with 2 decimals: "123,45" plus a typed 6 gives "1234,5", the loop
                        // yields "1.234" plus ",5", and the pending 6 makes "1.234,56".
                        if ((_skip_counter += 1) == (skip_3_digits ? _mustReSetMaskEdition ? 3 : 2 : 3) && z > 0)
                        {
                            finalText = finalText.Insert(0, ".");
                            _skip_counter = 0;
                            skip_3_digits = false;
                        }
                    }

                    // Reattaches the comma and its decimals. After Backspace on "1.234,56" the
                    // text "1.234,5" is regrouped to "123,45".
                    clipText = finalText + (_allowDecimals ? clipText.Substring(clipText.Length - (_numbersOfDecimals + (_mustReSetMaskEdition ? 1 : 0))) : "");
                }
            }

            this.Text = ((isNegative ? "-" : "")) + clipText;
            // The caret goes to the end so the pending digit appends; on a deletion re-run it
            // stays where the user was editing.
            this.SelectionStart = _mustReSetMaskEdition ? cursorPosition : this.Text.Length;
        }

        /// <summary>
        /// Fills the min/max strings from the chosen type's extremes. Integer types force
        /// NumbersOfDecimals to 0, which also turns AllowDecimals off, and the unsigned ones and
        /// Byte also disable negatives. Custom keeps the user-entered bounds, and None clears them.
        /// </summary>
        private void SetValueBounds()
        {
            switch (_valueBounds)
            {
                case TSTextBoxValueBounds.None:
                    {
                        _valueBoundsMax = "";
                        _valueBoundsMin = "";
                        break;
                    }

                case TSTextBoxValueBounds.Byte:
                    {
                        _valueBoundsMax = byte.MaxValue.ToString();
                        _valueBoundsMin = byte.MinValue.ToString();
                        NumbersOfDecimals = 0;
                        AllowNegativeNumbers = false;
                        break;
                    }

                case TSTextBoxValueBounds.Int16:
                    {
                        _valueBoundsMax = short.MaxValue.ToString();
                        _valueBoundsMin = short.MinValue.ToString();
                        NumbersOfDecimals = 0;
                        break;
                    }

                case TSTextBoxValueBounds.Int32:
                    {
                        _valueBoundsMax = int.MaxValue.ToString();
                        _valueBoundsMin = int.MinValue.ToString();
                        NumbersOfDecimals = 0;
                        break;
                    }

                case TSTextBoxValueBounds.Int64:
                    {
                        _valueBoundsMax = long.MaxValue.ToString();
                        _valueBoundsMin = long.MinValue.ToString();
                        NumbersOfDecimals = 0;
                        break;
                    }

                case TSTextBoxValueBounds.UInt16:
                    {
                        _valueBoundsMax = ushort.MaxValue.ToString();
                        _valueBoundsMin = ushort.MinValue.ToString();
                        NumbersOfDecimals = 0;
                        AllowNegativeNumbers = false;
                        break;
                    }

                case TSTextBoxValueBounds.UInt32:
                    {
                        _valueBoundsMax = uint.MaxValue.ToString();
                        _valueBoundsMin = uint.MinValue.ToString();
                        NumbersOfDecimals = 0;
                        AllowNegativeNumbers = false;
                        break;
                    }

                case TSTextBoxValueBounds.UInt64:
                    {
                        _valueBoundsMax = ulong.MaxValue.ToString();
                        _valueBoundsMin = ulong.MinValue.ToString();
                        NumbersOfDecimals = 0;
                        AllowNegativeNumbers = false;
                        break;
                    }

                case TSTextBoxValueBounds.Double:
                    {
                        // Floating types use current-culture strings and leave the decimal
                        // settings unchanged.
                        _valueBoundsMax = double.MaxValue.ToString(CultureInfo.CurrentCulture);
                        _valueBoundsMin = double.MinValue.ToString(CultureInfo.CurrentCulture);
                        break;
                    }

                case TSTextBoxValueBounds.Single:
                    {
                        _valueBoundsMax = float.MaxValue.ToString(CultureInfo.CurrentCulture);
                        _valueBoundsMin = float.MinValue.ToString(CultureInfo.CurrentCulture);
                        break;
                    }

                case TSTextBoxValueBounds.Decimal:
                    {
                        _valueBoundsMax = decimal.MaxValue.ToString(CultureInfo.CurrentCulture);
                        _valueBoundsMin = decimal.MinValue.ToString(CultureInfo.CurrentCulture);
                        break;
                    }
            }
        }

        /// <summary>
        /// Clears the message from this box's provider; no other control uses this provider.
        /// </summary>
        internal void SetError() { _oError.Clear(); }

        internal void SetError(string msg) { _oError.SetError(this, msg); }

        /// <summary>
        /// Shows error icons by default.
        /// </summary>
        public bool IsAnyMandatoryFieldEmpty()
        {
            return _IsAnyMandatoryFieldEmpty(true);
        }

        public bool IsAnyMandatoryFieldEmpty(bool showErrorIcon)
        {
            return _IsAnyMandatoryFieldEmpty(showErrorIcon);
        }

        /// <summary>
        /// Scans only the direct siblings in Parent.Controls, so boxes in nested containers are
        /// missed, and the control must have a Parent. Each mandatory sibling whose Text is exactly
        /// empty gets this box's message, and the others are cleared. Returns true if any sibling
        /// was empty.
        /// </summary>
        private bool _IsAnyMandatoryFieldEmpty(bool showErrorIcon)
        {
            Control ControlsParent = this.Parent;
            bool IsEmptyFound = false;

            foreach (Control c in ControlsParent.Controls)
            {
                if (c is TSTextBox)
                {
                    TSTextBox txt = (TSTextBox)c;
                    if (txt.MandatoryFill && txt.Text == "")
                    {
                        if (showErrorIcon)
                            txt.SetError(_mandatoryFillMessage);
                        IsEmptyFound = true;
                    }
                    else
                    {
                        if (showErrorIcon)
                            txt.SetError();
                    }
                }
            }

            return IsEmptyFound;
        }

        // Permissions

        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá ter brancos no início da string.")]
        public bool AllowBeginEmptys
        {
            // Defaults to false, so Validating trims leading spaces unless this is enabled.
            get;
            set;
        }

        /// <summary>
        /// Also overwritten by the NumbersOfDecimals setter; set this after NumbersOfDecimals for
        /// the value to stick.
        /// </summary>
        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá conter números com casas decimais.")]
        public bool AllowDecimals
        {
            get
            {
                return _allowDecimals;
            }
            set
            {
                _allowDecimals = value;
            }
        }

        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá ter brancos duplicados na string.")]
        public bool AllowDuplicateEmptys
        {
            get;
            set;
        }

        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá ter brancos no fim da string.")]
        public bool AllowEndEmptys { get; set; }

        /// <summary>
        /// Defaults to false, so a typed minus is discarded. Integer bounds of Byte and the
        /// unsigned types also force it to false.
        /// </summary>
        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá conter números negativos.")]
        public bool AllowNegativeNumbers { get; set; }

        /// <summary>
        /// When false, Validating passes the text through RemoveIlegalCharsOnlyLetters.
        /// </summary>
        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá conter caracteres acentuados.")]
        public bool AllowSpecialSymbols
        {
            get
            {
                return _allowSpecialSymbols;
            }
            set
            {
                _allowSpecialSymbols = value;
            }
        }

        // Behavior

        [Category("FenteDex - Behavior"), Description("Define se a caixa de texto perderá o focu quando a tecla ENTER for pressionada.")]
        public bool AutoEnter
        {
            get
            {
                return _autoEnter;
            }
            set
            {
                _autoEnter = value;
            }
        }

        [Category("FenteDex - Behavior"), Description("Define se as teclas de navegação (seta para cima e para baixo) devem fazer a caixa de texto perder o focu.")]
        public bool AutoNavigate
        {
            get
            {
                return _autoNavigate;
            }
            set
            {
                _autoNavigate = value;
            }
        }

        [Category("FenteDex - Behavior"), Description("Define se a caixa de texto terá o seu conteúdo selecionado quando esta receber o focu.")]
        public bool AutoSelect
        {
            get
            {
                return _autoSelect;
            }
            set
            {
                _autoSelect = value;
            }
        }

        /// <summary>
        /// Defaults to false; when enabled, TextChanged tabs away once MaxLength is reached.
        /// </summary>
        [Category("FenteDex - Behavior"), Description("Define se a caixa de texto perderá o focu quando estiver totalmente preenchida.")]
        public bool AutoTab { get; set; }

        // Focus

        [Category("FenteDex - Focus"), Description("Cor que a fonte da caixa de texto deve ficar quando esta receber o focu.")]
        public Color FocusForeColor
        {
            get
            {
                return _focusForeColor;
            }
            set
            {
                _focusForeColor = value;
            }
        }

        [Category("FenteDex - Focus"), Description("Controle Label associado à caixa de texto.")]
        public Label FocusLabel
        {
            get
            {
                return _focusLabel;
            }
            // Assigning a label immediately marks it if MandatoryFill is already on.
            set
            {
                _focusLabel = value;
                SetMandatoryFlag();
            }
        }

        [Category("FenteDex - Focus"), Description("Controle Label deve ficar em negrito quando a caixa de texto receber o focu?")]
        public bool FocusLabelBold
        {
            get
            {
                return _focusLabelBold;
            }
            set
            {
                _focusLabelBold = value;
            }
        }

        [Category("FenteDex - Focus"), Description("Cor que a fonte do controle Label associado deve ficar quando a caixa de texto receber o focu.")]
        public Color FocusLabelForeColor
        {
            get
            {
                return _focusLabelForeColor;
            }
            set
            {
                _focusLabelForeColor = value;
            }
        }

        [Category("FenteDex - Focus"), Description("Controle Label deve ficar em sublinhado quando a caixa de texto receber o focu?")]
        public bool FocusLabelUnderline
        {
            get
            {
                return _focusLabelUnderline;
            }
            set
            {
                _focusLabelUnderline = value;
            }
        }

        // Mandatory Fill

        [Category("FenteDex - Mandatory Fill"), Description("Define se a caixa de texto é de preenchimento obrigatório.")]
        public bool MandatoryFill
        {
            get
            {
                return _mandatoryFill;
            }
            // Adds or removes the flag on the current FocusLabel right away.
            set
            {
                _mandatoryFill = value;
                SetMandatoryFlag();
            }
        }

        [Category("FenteDex - Mandatory Fill"), Description("Define a marca a ser aplicada em um Label associado para indicar que a caixa de texto é de preenchimento obrigatório.")]
        public string MandatoryFillFlag
        {
            get
            {
                return _mandatoryFillFlag;
            }
            set
            {
                _mandatoryFillFlag = value;
            }
        }

        [Category("FenteDex - Mandatory Fill"), Description("Define a mensagem a ser exibida ao usuário quando um campo de preenchimento obrigatório for deixado vazio.")]
        public string MandatoryFillMessage
        {
            get
            {
                return _mandatoryFillMessage;
            }
            set
            {
                _mandatoryFillMessage = value;
            }
        }

        // Format

        [Browsable(false)]
        public string ClipText
        {
            get
            {
                // Gives the text without display punctuation. Enter uses it for editing, and
                // Validating uses it for CPF/CNPJ length and bounds checks.
                switch (_format)
                {
                    case TSTextBoxFormatType.CPF:
                    case TSTextBoxFormatType.CNPJ:
                    case TSTextBoxFormatType.CPF_CNPJ:
                    case TSTextBoxFormatType.CEP:
                        {
                            // An 18-character punctuated CNPJ becomes its 14 digits.
                            return this.Text.Replace(".", "").Replace("/", "").Replace("-", "");
                        }

                    case TSTextBoxFormatType.Standard:
                    case TSTextBoxFormatType.Currency:
                    case TSTextBoxFormatType.OnlyNumbers:
                        {
                            // Dots and commas stay, and '(' becomes '-', so an accounting-style
                            // "(1.234,56)" reads as "-1.234,56".
                            return this.Text.Replace(" ", "").Replace("R", "").Replace("$", "").Replace("(", "-").Replace(")", "");
                        }

                    case TSTextBoxFormatType.Percent:
                        {
                            // Parses with the current culture and formats the value divided by
                            // 100. "25" becomes 0,25 under a comma-decimal culture with 2
                            // decimals, and unparsable text yields zero.
                            string clipText = this.Text.Replace(" ", "").Replace("%", "");
                            double temp;
                            double.TryParse(clipText, out temp);
                            clipText = string.Format("{0:N" + _numbersOfDecimals.ToString() + "}", temp / 100.0);
                            return clipText;
                        }

                    case TSTextBoxFormatType.PhoneNumber:
                        {
                            return this.Text.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "");
                        }

                    default:
                        {
                            return this.Text;
                        }
                }
            }
        }

        [Category("FenteDex - Format"), Description("Define um valor padrão para ser utilizado quando o controle for deixado vazio.")]
        public string DefaultText
        {
            get
            {
                return _defaultText;
            }
            set
            {
                _defaultText = value;
            }
        }

        [Category("FenteDex - Format"), Description("Define uma máscara de digitação.")]
        public string EditMask
        {
            get
            {
                return _editMask;
            }
            set
            {
                // An empty mask restores MaxLength to 32767, the TextBox default. Otherwise typing
                // is capped at the mask length.
                _editMask = value;
                this.MaxLength = value.Length == 0 ? 32767 : value.Length;
            }
        }

        [Category("FenteDex - Format"), Description("Define o tipo de formatação a ser adotada na entrada de dados (digitação).")]
        public TSTextBoxFormatType Format
        {
            get
            {
                return _format;
            }
            // The new format is stored first so the property calls below see it. Set Format before
            // custom EditMask, MaxLength, DefaultText or ValueBounds, because it overwrites them.
            set
            {
                _format = value;

                switch (value)
                {
                    case TSTextBoxFormatType.CEP:
                        {
                            // Uses the EditMask property, which also sets MaxLength; the formats
                            // that assign _editMask directly leave MaxLength unchanged.
                            this.EditMask = "99999-999";
                            this.TextAlign = HorizontalAlignment.Left;
                            _defaultText = "";
                            this.ValueBounds = TSTextBoxValueBounds.None;
                            break;
                        }

                    case TSTextBoxFormatType.CNPJ:
                        {
                            this.EditMask = "99.999.999/9999-99";
                            this.TextAlign = HorizontalAlignment.Left;
                            _defaultText = "";
                            this.ValueBounds = TSTextBoxValueBounds.None;
                            break;
                        }

                    case TSTextBoxFormatType.CPF:
                        {
                            this.EditMask = "999.999.999-99";
                            this.TextAlign = HorizontalAlignment.Left;
                            _defaultText = "";
                            this.ValueBounds = TSTextBoxValueBounds.None;
                            break;
                        }

                    case TSTextBoxFormatType.CPF_CNPJ:
                        {
                            _editMask = "";
                            this.TextAlign = HorizontalAlignment.Left;
                            // 18 is the length of the punctuated CNPJ mask, the longer of the two
                            // document patterns.
                            this.MaxLength = 18;
                            _defaultText = "";
                            this.ValueBounds = TSTextBoxValueBounds.None;
                            break;
                        }

                    case TSTextBoxFormatType.Standard:
                    case TSTextBoxFormatType.Currency:
                    case TSTextBoxFormatType.Percent:
                        {
                            _editMask = "";
                            TextAlign = HorizontalAlignment.Right;
                            // Bounds are not reset here, so the numeric formats keep any
                            // ValueBounds already chosen.
                            _defaultText = "0";
                            break;
                        }

                    case TSTextBoxFormatType.Date:
                        {
                            // A mask of 10 characters makes Enter and Validating write four-digit
                            // years.
                            this.EditMask = "99/99/9999";
                            this.TextAlign = HorizontalAlignment.Left;
                            this.ValueBounds = TSTextBoxValueBounds.None;
                            break;
                        }

                    case TSTextBoxFormatType.None:
                    case TSTextBoxFormatType.LeftZero:
                    case TSTextBoxFormatType.Upper:
                    case TSTextBoxFormatType.Lower:
                    case TSTextBoxFormatType.ProperCase:
                        {
                            _editMask = "";
                            ValueBounds = TSTextBoxValueBounds.None;
                            break;
                        }

                    case TSTextBoxFormatType.PhoneNumber:
                        {
                            _editMask = "";
                            TextAlign = HorizontalAlignment.Left;
                            // The longest phone pattern, "(##)#####-####", has 14 characters.
                            this.MaxLength = 15;
                            _defaultText = "";
                            ValueBounds = TSTextBoxValueBounds.None;
                            break;
                        }

                    case TSTextBoxFormatType.Time:
                        {
                            this.EditMask = "99:99";
                            this.TextAlign = HorizontalAlignment.Left;
                            ValueBounds = TSTextBoxValueBounds.None;
                            break;
                        }
                }
            }
        }

        [Category("FenteDex - Format"), Description("Define a quantidade de casas decimais que um número poderá ter.")]
        public byte NumbersOfDecimals
        {
            get
            {
                return _numbersOfDecimals;
            }
            // Also sets AllowDecimals to value > 0; for example, 0 switches live masking to the
            // no-decimal grouping.
            set
            {
                if (value >= 0)
                    _numbersOfDecimals = value;
                else
                    _numbersOfDecimals = 0;
                AllowDecimals = value > 0;
            }
        }

        [Category("FenteDex - Format"), Description("Define a faixa de valores (mínima/máxima) que será tolerada.")]
        public TSTextBoxValueBounds ValueBounds
        {
            get
            {
                return _valueBounds;
            }
            set
            {
                // Stored before SetValueBounds runs, because that method switches on the field.
                _valueBounds = value;
                SetValueBounds();
            }
        }

        [Category("FenteDex - Format"), Description("Maior número tolerado.")]
        public string ValueBoundsMax
        {
            get
            {
                return _valueBoundsMax;
            }
            set
            {
                // Non-numeric input is stored as empty, which makes the Custom range check pass.
                // Choosing a built-in ValueBounds later overwrites this value.
                if (value.IsNumeric())
                    _valueBoundsMax = value;
                else
                    _valueBoundsMax = "";
            }
        }

        [Category("FenteDex - Format"), Description("Menor número tolerado.")]
        public string ValueBoundsMin
        {
            get
            {
                return _valueBoundsMin;
            }
            set
            {
                // Same rule as ValueBoundsMax: non-numeric becomes empty, and built-in bounds
                // replace the value.
                if (value.IsNumeric())
                    _valueBoundsMin = value;
                else
                    _valueBoundsMin = "";
            }
        }
    }
}
