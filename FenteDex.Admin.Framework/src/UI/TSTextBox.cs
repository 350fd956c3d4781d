/*
 * Windows Forms text box that reshapes typed input into masks and number layouts, checks the value
 * when focus leaves, and highlights an associated label while it has focus. Keystrokes go through
 * KeyDown, KeyPress and KeyUp. KeyPress filters keys for numeric formats and calls SetMaskEdition
 * before the typed character lands, while Delete and Backspace raise a flag so KeyUp reformats
 * after the text has already changed. On Enter the displayed text is stripped back to raw form
 * through ClipText. Validating cleans spaces, applies DefaultText, formats or rejects the value by
 * Format, then checks ValueBounds, cancelling validation and showing an error icon on failure. The
 * Format, EditMask, NumbersOfDecimals and ValueBounds setters change each other's state, so the
 * order in which they are assigned matters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FenteDex.Admin.Framework.UI
{
    /// <summary>
    /// Control EditMask customizado.
    /// 
    /// Valores possíveis da propriedade "Format":
    /// None
    /// CPF
    /// CNPJ
    /// CEP
    /// Date
    /// Time
    /// Standard
    /// Percent
    /// OnlyNumbers
    /// LeftZero
    /// PhoneNumber
    /// Upper
    /// Lower
    /// ProperCase
    /// </summary>
    [Designer(typeof(TSTextBoxActionListCollection))]
    public sealed class TSTextBox : TextBox
    {
        /// <summary>
        /// Each instance owns its own error provider, so SetError() clears only the icon of this
        /// control; other text boxes keep theirs.
        /// </summary>
        private readonly ErrorProvider _oError = new ErrorProvider();

        /// <summary>
        /// Optional label that is restyled while this box has focus and that receives the
        /// mandatory-fill flag text; every use of it checks for null first.
        /// </summary>
        private Label _focusLabel = null;
        private Color _focusForeColor = Color.DarkRed;
        private Color _focusLabelForeColor = Color.Blue;
        /// <summary>
        /// The four _old* fields are written in the Enter handler and read back in the Leave
        /// handler; they hold meaningful values only after the first Enter.
        /// </summary>
        private Color _oldFocusForeColor = new Color();
        private Color _oldFocusLabelForeColor = new Color();
        /// <summary>
        /// Decimal places used for the typing layout, the N/C/P format strings, the short-number
        /// expansion in Validating and the Percent branch of ClipText.
        /// </summary>
        private byte _numbersOfDecimals = 2;
        private bool _mandatoryFill = false;
        private bool _focusLabelBold = true;
        private bool _oldFocusLabelBold = new Boolean();
        private bool _focusLabelUnderline = true;
        private bool _oldFocusLabelUnderline = new Boolean();
        private bool _autoEnter = true;
        private bool _autoSelect = true;
        private bool _autoNavigate = true;
        private bool _allowSpecialSymbols = true;
        private bool _allowDecimals = true;
        /// <summary>
        /// Cleared by KeyDown whenever Ctrl is held, so the next KeyPress (for example the control
        /// character produced by Ctrl+V or Ctrl+C) skips digit filtering; that KeyPress sets it
        /// back to true.
        /// </summary>
        private bool _canSetMaskEdition = true;
        /// <summary>
        /// Set by Backspace and by Delete before the end of the text. KeyUp then reformats and
        /// clears it. While it is true, SetMaskEdition_Standard uses offsets for text that has
        /// already changed, and the edit-mask path is skipped.
        /// </summary>
        private bool _mustReSetMaskEdition = false;
        /// <summary>
        /// Appended to FocusLabel's text when MandatoryFill is true; SetMandatoryFlag removes it by
        /// plain string replacement, so a flag that also occurs elsewhere in the label text is
        /// removed there too.
        /// </summary>
        private string _mandatoryFillFlag = " (*)";
        private string _mandatoryFillMessage = "Este campo não pode ficar vazio!";
        /// <summary>
        /// Limits are kept as strings. They are parsed as double only in the Custom bounds check
        /// and are otherwise used in the out-of-range error message.
        /// </summary>
        private string _valueBoundsMax = "";
        private string _valueBoundsMin = "";
        private string _editMask = "";
        /// <summary>
        /// When the trimmed text is empty at validation, this value is used; the tokens "$date" and
        /// "$time" are replaced by the current short date or long time.
        /// </summary>
        private string _defaultText = "";
        private TSTextBoxFormatType _format;
        private TSTextBoxValueBounds _valueBounds;

        public TSTextBox()
        {
            // Handlers are attached in the constructor, so every instance, including one placed on
            // a designer surface, runs the same event chain.
            ShortcutsEnabled = true;
            SetHandlers();
        }

        #region Events handlers

        /// <summary>
        /// Each handler is attached exactly once here; the class relies on the Enter → KeyDown →
        /// KeyPress → KeyUp → Leave/Validating order raised by Windows Forms.
        /// </summary>
        private void SetHandlers()
        {
            Enter += TSTextBox_Enter;
            KeyDown += TSTextBox_KeyDown;
            KeyPress += TSTextBox_KeyPress;
            KeyUp += TSTextBox_KeyUp;
            Leave += TSTextBox_Leave;
            TextChanged += TSTextBox_TextChanged;
            Validating += TSTextBox_Validating;
        }

        /// <param name="sender">Origem do evento.</param>
        /// <param name="e">Informações adicionais relativas ao evento.</param>
        private void TSTextBox_Enter(object sender, EventArgs e)
        {
            // In the designer, the label styling and text rewriting below would alter design-time
            // property values, so the handler stops here.
            if (DesignMode) return;

            // SelectAll runs before Text is rewritten below; assigning Text afterwards may change
            // the selection that the user sees.
            if (_autoSelect) SelectAll();

            // Before restyling, the current box colour and the label's colour, bold and underline
            // are saved so the Leave handler can put them back.
            if (_focusLabel != null)
            {
                FontStyle fstyle = FontStyle.Regular;

                _oldFocusForeColor = ForeColor;
                _oldFocusLabelBold = _focusLabel.Font.Bold;
                _oldFocusLabelForeColor = _focusLabel.ForeColor;
                _oldFocusLabelUnderline = _focusLabel.Font.Underline;

                // When both bold and underline are requested, the style is rebuilt from Regular;
                // otherwise the label's existing style is kept and the requested flags are added
                // to it, so an italic label stays italic in that case.
                if (!_focusLabelBold || !_focusLabelUnderline) fstyle = _focusLabel.Font.Style;
                if (_focusLabelBold) fstyle = fstyle | FontStyle.Bold;
                if (_focusLabelUnderline) fstyle = fstyle | FontStyle.Underline;

                // Font is immutable in System.Drawing, so a new Font with the same name and size
                // is built to change the style.
                _focusLabel.Font = new Font(_focusLabel.Font.Name, _focusLabel.Font.Size, fstyle);

                // The box colour and label colour are only switched after the old values have been
                // saved above.
                ForeColor = _focusForeColor;
                _focusLabel.ForeColor = _focusLabelForeColor;
            }

            // For the remaining formats the displayed value is replaced by ClipText, so the user
            // edits raw digits without currency symbols, percent signs or phone punctuation. For
            // example, a Currency box showing "R$ 1.234,50" becomes "1.234,50". Percent passes
            // through ClipText's divide-by-100 branch instead.
            if (_format != TSTextBoxFormatType.CEP &&
                _format != TSTextBoxFormatType.CNPJ &&
                _format != TSTextBoxFormatType.CPF &&
                _format != TSTextBoxFormatType.OnlyNumbers) Text = ClipText;

            // Re-renders a valid date as dd/MM with a two- or four-digit year. The two-digit year
            // is used only when EditMask is 8 characters long; the Date format's own mask
            // "99/99/9999" is 10, so it gets yyyy.
            if (_format == TSTextBoxFormatType.Date)
            {
                if (FenteDex.Admin.Framework.Library.Validation.IsDate(Text))
                {
                    // DateTime.Parse uses the current culture, so the day and month order accepted
                    // here follows the machine's settings while the output is always
                    // day/month/year.
                    Text = DateTime.Parse(Text).ToString("dd") + "/" +
                           DateTime.Parse(Text).Month.ToString().PadLeft(2, '0') + "/" +
                           DateTime.Parse(Text).ToString(_editMask.Length == 8 ? "yy" : "yyyy");
                }
            }

            // Times are padded to HH:mm, plus :ss unless EditMask is exactly 5 characters (the
            // "99:99" mask set by the Time format). For example, "9:5" becomes "09:05".
            if (_format == TSTextBoxFormatType.Time)
            {
                if (FenteDex.Admin.Framework.Library.Validation.IsDate(Text))
                {
                    Text = DateTime.Parse(Text).Hour.ToString().PadLeft(2, '0') + ":" +
                           DateTime.Parse(Text).Minute.ToString().PadLeft(2, '0') +
                           (_editMask.Length == 5 ? "" : ":" + DateTime.Parse(Text).Second.ToString().PadLeft(2, '0'));
                }
            }
        }

        /// <param name="sender">Origem do evento.</param>
        /// <param name="e">Informações adicionais relativas ao evento.</param>
        private void TSTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Holding Ctrl marks the next KeyPress as a shortcut so it is not filtered or
            // reformatted.
            if (e.Control) _canSetMaskEdition = false;

            if (_autoNavigate)
            {
                // Up and Down arrows move focus to the previous or next control by simulating
                // Shift+Tab or Tab through SendKeys.
                if (e.KeyCode == Keys.Up)
                {
                    SendKeys.Send("+{TAB}");
                }
                else
                    if (e.KeyCode == Keys.Down)
                    {
                        SendKeys.Send("{TAB}");
                    }
            }

            // A Delete with text to the caret's right will remove characters, so KeyUp must re-run
            // the layout on the changed text; Delete at the end changes nothing and is not
            // flagged.
            if (e.KeyCode == Keys.Delete && SelectionStart < Text.Length) _mustReSetMaskEdition = true;
        }

        /// <param name="sender">Origem do evento.</param>
        /// <param name="e">Informações adicionais relativas ao evento.</param>
        private void TSTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only these formats restrict keystrokes; None, Upper, Lower, ProperCase and
            // AgencyOrAccount accept any character.
            if (_format == TSTextBoxFormatType.Currency ||
                _format == TSTextBoxFormatType.Percent ||
                _format == TSTextBoxFormatType.Standard ||
                _format == TSTextBoxFormatType.CEP ||
                _format == TSTextBoxFormatType.CNPJ ||
                _format == TSTextBoxFormatType.CPF ||
                _format == TSTextBoxFormatType.CPF_CNPJ ||
                _format == TSTextBoxFormatType.Date ||
                _format == TSTextBoxFormatType.LeftZero ||
                _format == TSTextBoxFormatType.OnlyNumbers ||
                _format == TSTextBoxFormatType.PhoneNumber ||
                _format == TSTextBoxFormatType.Time)
            {
                // When the flag is false (Ctrl was down at KeyDown), the key is passed through
                // untouched and the else branch re-arms the flag for the next key.
                if (_canSetMaskEdition)
                {
                    // Keys.D0 and Keys.D9 have the values of the characters '0' and '9', so this
                    // tests for a typed digit.
                    if (e.KeyChar >= Convert.ToChar(Keys.D0) && e.KeyChar <= Convert.ToChar(Keys.D9))
                    {
                        // The current selection is deleted first so a typed digit replaces
                        // selected text before the layout is recomputed; KeyPress still inserts
                        // the digit after this handler returns.
                        if (!ReadOnly) SelectedText = "";
                        // Runs before the digit is inserted, so SetMaskEdition works on the text
                        // without the new character and leaves the caret where the digit will
                        // land.
                        SetMaskEdition();
                    }
                    else
                        if (e.KeyChar != Convert.ToChar(Keys.Back) &&
                            e.KeyChar != Convert.ToChar(Keys.Enter) &&
                            e.KeyChar != Convert.ToChar(Keys.Escape) &&
                            e.KeyChar != Convert.ToChar(Keys.Insert))
                        {
                            // Any other character except Backspace, Enter, Escape and the
                            // Keys.Insert value is replaced by the null character (Keys.None is
                            // 0), so letters and punctuation are not typed into numeric formats.
                            e.KeyChar = Convert.ToChar(Keys.None);
                        }
                        else
                            if (e.KeyChar == Convert.ToChar(Keys.Back))
                            {
                                // Backspace is left to delete normally; the flag makes KeyUp
                                // reformat the shortened text afterward.
                                _mustReSetMaskEdition = true;
                            }
                            else
                                if (e.KeyChar == Convert.ToChar(Keys.Insert) && AllowNegativeNumbers)
                                {
                                    // Keys.Insert has the same value as the '-' character, so
                                    // typing a minus toggles the sign. The character itself is
                                    // cancelled, and the caret position is kept and shifted by one
                                    // when a sign is added.
                                    int start = SelectionStart;
                                    e.KeyChar = Convert.ToChar(Keys.None);
                                    // A value that is already negative, whether written with a
                                    // leading '-' or in parentheses, loses every '-', '(' and ')';
                                    // otherwise a '-' is put in front.
                                    if (Text.IndexOf('(') != -1 || Text.IndexOf('-') != -1)
                                    {
                                        Text = Text.Replace("-", "").Replace("(", "").Replace(")", "");
                                    }
                                    else
                                    {
                                        Text = Text.Insert(0, "-");
                                        start += 1;
                                    }
                                    // Assigning Text resets the caret, so the saved position is
                                    // restored here.
                                    SelectionStart = start;
                                }
                                else
                                    if (e.KeyChar == Convert.ToChar(Keys.Insert) && !AllowNegativeNumbers)
                                        e.KeyChar = Convert.ToChar(Keys.None);
                }
                else
                    _canSetMaskEdition = true;
            }
            else
                if (!_canSetMaskEdition) _canSetMaskEdition = true;

            // Enter moves focus to the next control through a simulated Tab when AutoEnter is on;
            // this runs for every format, after the filtering above.
            if (_autoEnter && e.KeyChar == Convert.ToChar(Keys.Enter)) SendKeys.Send("{TAB}");
        }

        /// <param name="sender">Origem do evento</param>
        /// <param name="e">Informações adicionais relativas ao evento</param>
        private void TSTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs after Backspace or Delete has already changed the text. SetMaskEdition sees the
            // flag set, so Standard formats reformat with the caret left in place, while edit-mask
            // formats skip reformatting.
            if (_mustReSetMaskEdition)
            {
                SetMaskEdition();
                _mustReSetMaskEdition = false;
            }
        }

        /// <param name="sender">Origem do evento.</param>
        /// <param name="e">Informações adicionais relativas ao evento.</param>
        private void TSTextBox_Leave(object sender, EventArgs e)
        {
            // Mirrors the Enter handler's designer guard.
            if (DesignMode) return;

            if (_focusLabel != null)
            {
                FontStyle fstyle = FontStyle.Regular;

                // The label font is rebuilt only from the saved bold and underline flags; other
                // style bits present before Enter, such as italic, are not part of the rebuilt
                // style.
                if (_oldFocusLabelBold) fstyle = FontStyle.Bold;
                if (_oldFocusLabelUnderline) fstyle = fstyle | FontStyle.Underline;

                // The colours and font saved in Enter are put back here; if Leave runs before any
                // Enter, the saved colours are still their default empty values.
                _focusLabel.Font = new Font(_focusLabel.Font.Name, _focusLabel.Font.Size, fstyle);

                ForeColor = _oldFocusForeColor;
                _focusLabel.ForeColor = _oldFocusLabelForeColor;
            }
        }

        /// <param name="sender">Origem do evento.</param>
        /// <param name="e">Informações adicionais relativas ao evento.</param>
        private void TSTextBox_TextChanged(object sender, EventArgs e)
        {
            // When the text reaches MaxLength, focus jumps to the next control. Text assignments
            // made by this class also raise TextChanged, so a programmatic rewrite that fills the
            // box can trigger the jump too.
            if (AutoTab && MaxLength > 0 && Text.Length >= MaxLength) SendKeys.Send("{TAB}");
        }

        /// <param name="sender">Origem do evento.</param>
        /// <param name="e">Informações adicionais relativas ao evento.</param>
        private void TSTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Space cleanup runs first so the emptiness test and the format checks below see the
            // cleaned text; each Allow* property defaults to false, so all three cleanups run
            // unless enabled.
            if (!AllowBeginEmptys) Text = Text.TrimStart(' ');
            // Runs of spaces are collapsed by the library helper only when duplicates are not
            // allowed.
            if (!AllowDuplicateEmptys) Text = FenteDex.Admin.Framework.Library.Strings.RemoveDuplicateEmptys(Text);
            if (!AllowEndEmptys) Text = Text.TrimEnd(' ');
            if (!_allowSpecialSymbols) Text = FenteDex.Admin.Framework.Library.Strings.RemoveSpecialSymbols(Text);

            // The default applies when the text is blank after trimming. For example, with Format
            // Currency the Format setter makes DefaultText "0", so an empty box becomes "0" and
            // then goes through the Currency formatting below.
            if (Text.Trim() == String.Empty && _defaultText.Trim() != String.Empty)
            {
                // Only the exact tokens "$date" and "$time" are expanded; any other text starting
                // with '$' is used literally.
                if (_defaultText[0] == '$')
                {
                    if (_defaultText == "$date")
                        Text = DateTime.Now.ToShortDateString();
                    else
                        if (_defaultText == "$time")
                            Text = DateTime.Now.ToLongTimeString();
                        else
                            Text = _defaultText;
                }
                else
                    Text = _defaultText;
            }

            if (_format == TSTextBoxFormatType.Currency || _format == TSTextBoxFormatType.Percent || _format == TSTextBoxFormatType.Standard)
            {
                // A short numeric entry is read as cents-style decimals. With 2 decimals, "5"
                // becomes "0,05", "12" becomes "0,12" and "-7" becomes "-0,07"; "123" is longer
                // than the decimal count and is left unchanged. The comma separator is written
                // literally.
                if (_numbersOfDecimals > 0)
                {
                    string digits = Text.TrimStart('-');
                    // digits excludes leading minus signs, so comparing its length with Text's
                    // length tells whether the value was negative.
                    if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(Text) && digits.Length <= _numbersOfDecimals)
                        Text = (digits.Length < Text.Length ? "-" : "") + "0," + digits.PadLeft(_numbersOfDecimals, '0');
                }
            }

            // Any previous error icon is cleared before the format checks, so only errors from
            // this validation remain visible.
            SetError();
            switch (_format)
            {
                // The CPF and CNPJ cases accept an empty box and otherwise cancel validation,
                // which keeps focus in the box, when the library check fails.
                case TSTextBoxFormatType.CNPJ:
                    if (Text != String.Empty)
                    {
                        if (!FenteDex.Admin.Framework.Library.Validation.IsCnpj(Text))
                        {
                            SetError("CNPJ informado é inválido!");
                            e.Cancel = true;
                        }
                    }
                    break;

                case TSTextBoxFormatType.CPF:
                    if (Text != String.Empty)
                    {
                        if (!FenteDex.Admin.Framework.Library.Validation.IsCpf(Text))
                        {
                            SetError("CPF informado é inválido!");
                            e.Cancel = true;
                        }
                    }
                    break;

                case TSTextBoxFormatType.AgencyOrAccount:
                    // Special characters are stripped first, then a numeric value gets a '-'
                    // before its last digit. For example, "12345" becomes "1234-5", and a value
                    // already written "1234-5" is first stripped back to digits so the dash is not
                    // doubled.
                    Text = Library.Strings.RemoveSpecialChars(Text);
                    if (Library.Validation.IsNumeric(Text))
                    {
                        Text = Text.Insert(Text.Length - 1, "-");
                    }
                    else if (Text != String.Empty)
                    {
                        SetError("Campo precisa conter um número válido!");
                        e.Cancel = true;
                    }
                    break;

                case TSTextBoxFormatType.CPF_CNPJ:
                    // The branch is chosen by text length: 11 characters is treated as a CPF and
                    // masked, 14 as a CNPJ and masked. Any other non-empty length is rejected, and
                    // empty is accepted.
                    if (Text.Length == 11)
                    {
                        Text = FenteDex.Admin.Framework.Library.Validation.SetMask_CPF(Text);
                        if (!FenteDex.Admin.Framework.Library.Validation.IsCpf(Text))
                        {
                            SetError("CPF informado é inválido!");
                            e.Cancel = true;
                        }
                    }
                    else
                        if (Text.Length == 14)
                        {
                            Text = FenteDex.Admin.Framework.Library.Validation.SetMask_CNPJ(Text);
                            if (!FenteDex.Admin.Framework.Library.Validation.IsCnpj(Text))
                            {
                                SetError("CNPJ informado é inválido!");
                                e.Cancel = true;
                            }
                        }
                        else
                            if (Text != String.Empty)
                            {
                                SetError("Campo precisa conter um CPF / CNPJ válido!");
                                e.Cancel = true;
                            }
                    break;

                case TSTextBoxFormatType.Currency:
                    if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(Text))
                    {
                        // Formatted with the current culture's currency pattern and
                        // NumbersOfDecimals places. ClipText later strips "R", "$", spaces and
                        // parentheses to get back to the number.
                        Text = String.Format("{0:C" + _numbersOfDecimals + "}", decimal.Parse(Text));
                    }
                    else
                    {
                        SetError("Campo precisa conter um número válido!");
                        e.Cancel = true;
                    }
                    break;

                case TSTextBoxFormatType.Date:
                    // Same day/month/year rendering as the Enter handler; a non-empty value that
                    // IsDate rejects cancels validation.
                    if (FenteDex.Admin.Framework.Library.Validation.IsDate(Text))
                    {
                        Text = DateTime.Parse(Text).ToString("dd") + "/" +
                               DateTime.Parse(Text).Month.ToString().PadLeft(2, '0') + "/" +
                               DateTime.Parse(Text).ToString(_editMask.Length == 8 ? "yy" : "yyyy");
                    }
                    else
                        if (Text != String.Empty)
                        {
                            SetError("Campo precisa conter uma data válida!");
                            e.Cancel = true;
                        }
                    break;

                case TSTextBoxFormatType.LeftZero:
                    // Pads to MaxLength with zeros. For example, with MaxLength 6, "42" becomes
                    // "000042"; with MaxLength 0 the text is left unchanged.
                    if (MaxLength > 0) Text = Text.PadLeft(MaxLength, '0');
                    break;

                case TSTextBoxFormatType.Lower:
                    Text = Text.ToLower();
                    break;

                case TSTextBoxFormatType.Percent:
                    if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(Text))
                    {
                        // The "P" format multiplies by 100, so a typed 15 is shown as 1.500% in a
                        // culture using those separators. ClipText's Percent branch divides by 100
                        // to undo this on the next Enter.
                        Text = String.Format("{0:P" + _numbersOfDecimals + "}", decimal.Parse(Text));
                    }
                    else
                    {
                        SetError("Campo precisa conter um número válido!");
                        e.Cancel = true;
                    }

                    break;

                case TSTextBoxFormatType.PhoneNumber:
                    if (Text != String.Empty)
                    {
                        // Existing phone punctuation is removed so an already formatted number is
                        // laid out again from plain digits.
                        string tmp = Text.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "");
                        if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(tmp))
                        {
                            long value = Convert.ToInt64(tmp);
                            string format = string.Empty;
                            // The layout is picked by digit count: 8 gives ####-####, 9 gives
                            // #####-####, 10 and 11 add a two-digit area code in parentheses. For
                            // example, "11987654321" becomes "(11)98765-4321". Other lengths keep
                            // the empty format, which prints the plain number.
                            switch (tmp.Length)
                            {
                                case 8:
                                    format = "####-####";
                                    break;
                                case 9:
                                    format = "#####-####";
                                    break;
                                case 10:
                                    format = "(##)####-####";
                                    break;
                                case 11:
                                    format = "(##)#####-####";
                                    break;
                            }

                            // The digits are parsed into a long and laid out with a custom numeric
                            // format, so digits are taken from the right into the # positions.
                            Text = value.ToString(format);
                        }
                    }
                    break;

                case TSTextBoxFormatType.ProperCase:
                    // Blank text is skipped so it is not passed to the proper-case helper.
                    if (Text.Trim() != String.Empty) Text = Library.Strings.ToProperCase(Text);
                    break;

                case TSTextBoxFormatType.Standard:
                    if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(Text))
                    {
                        // "N" adds group separators and NumbersOfDecimals places in the current
                        // culture; a non-numeric value, including an empty one, cancels
                        // validation.
                        Text = String.Format("{0:N" + _numbersOfDecimals + "}", decimal.Parse(Text));
                    }
                    else
                    {
                        SetError("Campo precisa conter um número válido!");
                        e.Cancel = true;
                    }

                    break;

                case TSTextBoxFormatType.Time:
                    if (FenteDex.Admin.Framework.Library.Validation.IsDate(Text))
                    {
                        // Same HH:mm[:ss] rendering as the Enter handler, again choosing seconds
                        // by EditMask length.
                        Text = DateTime.Parse(Text).Hour.ToString().PadLeft(2, '0') + ":" +
                               DateTime.Parse(Text).Minute.ToString().PadLeft(2, '0') +
                               (_editMask.Length == 5 ? "" : ":" + DateTime.Parse(Text).Second.ToString().PadLeft(2, '0'));
                    }
                    else
                        if (Text != String.Empty)
                        {
                            SetError("Campo precisa conter uma hora válida!");
                            e.Cancel = true;
                        }
                    break;

                case TSTextBoxFormatType.Upper:
                    Text = Text.ToUpper();
                    break;
            }

            if (!e.Cancel)
            {
                // Bounds are checked only when no earlier step failed. They are checked for every
                // numeric-display format and for any other format with a ValueBounds set. With
                // ValueBounds None the switch has no matching case, so isInBounds stays true.
                if (_format == TSTextBoxFormatType.Currency || _format == TSTextBoxFormatType.Percent || _format == TSTextBoxFormatType.Standard || _valueBounds != TSTextBoxValueBounds.None)
                {
                    bool isInBounds = true;

                    // Each check runs on ClipText, not Text, so currency symbols, group separators
                    // and percent signs are removed before the range test.
                    switch (_valueBounds)
                    {
                        case TSTextBoxValueBounds.Byte:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsByte(ClipText);
                            break;

                        case TSTextBoxValueBounds.Custom:
                            // A Custom range applies only when both limits are numeric, and a
                            // non-numeric value passes. For example, with min "0" and max "100",
                            // "150" fails and "50" passes.
                            if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(_valueBoundsMin) &&
                                FenteDex.Admin.Framework.Library.Validation.IsNumeric(_valueBoundsMax))
                            {
                                if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(ClipText))
                                {
                                    // double.Parse uses the current culture, as do the values
                                    // stored in the limit strings.
                                    if (double.Parse(ClipText) >= double.Parse(_valueBoundsMin) &&
                                        double.Parse(ClipText) <= double.Parse(_valueBoundsMax))
                                        isInBounds = true;
                                    else
                                        isInBounds = false;
                                }
                                else
                                    isInBounds = true;
                            }
                            break;

                        case TSTextBoxValueBounds.Decimal:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsDecimal(ClipText);
                            break;

                        case TSTextBoxValueBounds.Double:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsDouble(ClipText);
                            break;

                        case TSTextBoxValueBounds.Int16:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsInt16(ClipText);
                            break;

                        case TSTextBoxValueBounds.Int32:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsInt32(ClipText);
                            break;

                        case TSTextBoxValueBounds.Int64:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsInt64(ClipText);
                            break;

                        case TSTextBoxValueBounds.Single:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsSingle(ClipText);
                            break;

                        case TSTextBoxValueBounds.UInt16:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsUInt16(ClipText);
                            break;

                        case TSTextBoxValueBounds.UInt32:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsUInt32(ClipText);
                            break;

                        case TSTextBoxValueBounds.UInt64:
                            isInBounds = FenteDex.Admin.Framework.Library.Validation.IsUInt64(ClipText);
                            break;
                    }

                    // The message embeds the limit strings, which SetValueBounds fills from the
                    // type's MinValue and MaxValue; they are empty for Custom bounds that were
                    // never set.
                    if (!isInBounds)
                    {
                        SetError("O número está fora da faixa permitida de no mínimo " + _valueBoundsMin + " e no máximo " + _valueBoundsMax + ".");
                        e.Cancel = true;
                    }
                }
            }
        }

        #endregion

        #region "Set" routines

        /// <summary>
        /// Keeps FocusLabel's text ending with exactly one flag when MandatoryFill is true and none
        /// when it is false. Removing first makes repeated calls harmless.
        /// </summary>
        private void SetMandatoryFlag()
        {
            if (_focusLabel == null) return;
            if (_mandatoryFillFlag.Length == 0) return;

            // Only the FocusLabel and MandatoryFill setters call this; changing MandatoryFillFlag
            // alone leaves the old flag on the label until one of them runs again, and the old
            // flag text is then no longer removed.
            _focusLabel.Text = _focusLabel.Text.Replace(_mandatoryFillFlag, "");

            if (_mandatoryFill) _focusLabel.Text += _mandatoryFillFlag;
        }

        /// <summary>
        /// Routes to the decimal layout for Standard, Currency and Percent, or to the
        /// literal-insertion edit mask for the fixed-pattern formats. CPF_CNPJ, LeftZero and
        /// PhoneNumber pass the KeyPress filter but get no live layout here.
        /// </summary>
        private void SetMaskEdition()
        {
            if (_canSetMaskEdition && !ReadOnly)
            {
                // Read-only boxes and keystrokes with Ctrl held never reach either layout routine.
                if (_format == TSTextBoxFormatType.Currency || _format == TSTextBoxFormatType.Percent || _format == TSTextBoxFormatType.Standard)
                {
                    SetMaskEdition_Standard();
                }
                else
                    if (_format == TSTextBoxFormatType.CEP ||
                        _format == TSTextBoxFormatType.CNPJ ||
                        _format == TSTextBoxFormatType.CPF ||
                        _format == TSTextBoxFormatType.Date ||
                        _format == TSTextBoxFormatType.OnlyNumbers ||
                        _format == TSTextBoxFormatType.Time)
                    {
                        // The edit mask is applied only while typing digits, not after Backspace
                        // or Delete, so deleting a digit does not reinsert the separator just
                        // removed.
                        if (_editMask != String.Empty && !_mustReSetMaskEdition)
                        {
                            SetMaskEdition_EditMask();
                        }
                    }
            }
        }

        /// <summary>
        /// Inserts one literal mask character at the caret when the mask position there is not a
        /// digit placeholder. For CPF mask "999.999.999-99" with "123" typed and the caret at 3,
        /// typing '4' first turns the text into "123." with the caret at 4, then KeyPress appends
        /// the 4.
        /// </summary>
        private void SetMaskEdition_EditMask()
        {
            // Mantém com controle do local onde a edição está sendo feita
            int start = SelectionStart;

            // Only one literal is inserted per keystroke, and only when the caret is within the
            // mask length; past the end of the mask nothing is added.
            if (start < _editMask.Length && !Char.IsDigit(_editMask[start]))
            {
                Text = Text.Insert(start, _editMask[start].ToString());
                ++start;
            }

            // Setting Text moves the caret, so the adjusted position is put back for the pending
            // character.
            SelectionStart = start;
        }

        /// <summary>
        /// Rebuilds the number from its bare digits, placing the decimal comma and thousand dots.
        /// When called from KeyPress the new digit is not yet in the text, so offsets are one
        /// short. With 2 decimals, typing 1 through 6 gives "1", "12", "1,23", "12,34", "123,45",
        /// "1.234,56".
        /// </summary>
        private void SetMaskEdition_Standard()
        {
            // Mantém com controle do local onde a edição está sendo feita, 
            // e se o número é negativo
            int start = SelectionStart;

            // The sign is remembered before every '-', '.' and ',' is stripped to leave only the
            // digits in tmp.
            bool isNegative = (Text.IndexOf('-') == -1 ? false : true);
            string tmp = Text.Replace(".", "").Replace(",", "").Replace("-", "");

            // The comma appears once tmp has at least NumbersOfDecimals digits (one more after a
            // deletion), or, without decimals, once there are at least 3 digits. It is inserted
            // one position later while typing, because the pending digit will fill the last
            // decimal place.
            if (tmp.Length >= (_allowDecimals ? _numbersOfDecimals + (_mustReSetMaskEdition ? 1 : 0) : 3))
            {
                // Insere vírgula nas casas corretas
                if (_allowDecimals) tmp = tmp.Insert(tmp.Length - (_numbersOfDecimals - (_mustReSetMaskEdition ? 0 : 1)), ",");

                // Thousand dots are needed only when more than three digits come before the
                // decimal part, or more than two digits when decimals are off.
                if ((tmp.Length > _numbersOfDecimals + 3 && _allowDecimals) || (!_allowDecimals && tmp.Length > 2))
                {
                    string text = "";
                    // With decimals off, the first group from the right is closed after 2 digits
                    // while typing, because the pending keystroke adds the third; after a
                    // deletion, or when decimals are on, groups are always 3.
                    bool allowInputOrSum = !_allowDecimals;
                    // The loop that follows walks the integer digits from right to left, starting
                    // just left of the comma (or at the last digit), and prepends a dot after each
                    // completed group unless it has reached the first digit.
                    int count = 0;

                    // Insere pontos nas casas corretas
                    for (int i = tmp.Length - (_allowDecimals ? _numbersOfDecimals + 1 : 1); i >= 0; i--)
                    {
                        // After a deletion the starting index can land on the comma, and this
                        // skips one non-digit position so the comma is not copied into the integer
                        // part.
                        if (!Char.IsDigit(tmp[i])) --i;

                        text = text.Insert(0, tmp[i].ToString());

                        // Trace for "12345" while typing with 2 decimals: tmp is "1234,5", the
                        // loop reads 4, 3, 2, adds a dot, then reads 1, giving "1.234". The tail
                        // ",5" is then appended, and KeyPress adds the typed digit.
                        if (++count == (allowInputOrSum ? (_mustReSetMaskEdition ? 3 : 2) : 3) && i > 0)
                        {
                            text = text.Insert(0, ".");
                            count = 0;
                            allowInputOrSum = false;
                        }
                    }

                    // The decimal tail, comma included, is copied back from tmp; its length is
                    // NumbersOfDecimals while typing and one more after a deletion.
                    tmp = text + (_allowDecimals ? tmp.Substring(tmp.Length - (_numbersOfDecimals + (_mustReSetMaskEdition ? 1 : 0))) : "");
                }
            }

            // Text always gets a single leading '-' when the original contained one, wherever it
            // was placed.
            Text = (isNegative ? "-" : "") + tmp;
            // After a deletion the caret returns to where the user was; while typing it goes to
            // the end, where KeyPress will append the digit.
            SelectionStart = (_mustReSetMaskEdition ? start : Text.Length);
        }

        /// <summary>
        /// Fills the limit strings from the chosen numeric type. Integer types force
        /// NumbersOfDecimals to 0, which also turns AllowDecimals off, and unsigned types and Byte
        /// also turn AllowNegativeNumbers off. Custom has no case here, so existing limits are
        /// kept.
        /// </summary>
        private void SetValueBounds()
        {
            switch (_valueBounds)
            {
                // None clears both limits. The Format setter assigns None for most formats, so
                // ValueBoundsMin and ValueBoundsMax must be set after Format to survive.
                case TSTextBoxValueBounds.None:
                    _valueBoundsMax = "";
                    _valueBoundsMin = "";
                    break;

                // The integer cases use the invariant-looking ToString of integer
                // MinValue/MaxValue, which has no separators, so these limit strings read as plain
                // digits.
                case TSTextBoxValueBounds.Byte:
                    _valueBoundsMax = Byte.MaxValue.ToString();
                    _valueBoundsMin = Byte.MinValue.ToString();
                    NumbersOfDecimals = 0;
                    AllowNegativeNumbers = false;
                    break;

                case TSTextBoxValueBounds.Int16:
                    _valueBoundsMax = Int16.MaxValue.ToString();
                    _valueBoundsMin = Int16.MinValue.ToString();
                    NumbersOfDecimals = 0;
                    break;

                case TSTextBoxValueBounds.Int32:
                    _valueBoundsMax = Int32.MaxValue.ToString();
                    _valueBoundsMin = Int32.MinValue.ToString();
                    NumbersOfDecimals = 0;
                    break;

                case TSTextBoxValueBounds.Int64:
                    _valueBoundsMax = Int64.MaxValue.ToString();
                    _valueBoundsMin = Int64.MinValue.ToString();
                    NumbersOfDecimals = 0;
                    break;

                case TSTextBoxValueBounds.UInt16:
                    _valueBoundsMax = UInt16.MaxValue.ToString();
                    _valueBoundsMin = UInt16.MinValue.ToString();
                    NumbersOfDecimals = 0;
                    AllowNegativeNumbers = false;
                    break;

                case TSTextBoxValueBounds.UInt32:
                    _valueBoundsMax = UInt32.MaxValue.ToString();
                    _valueBoundsMin = UInt32.MinValue.ToString();
                    NumbersOfDecimals = 0;
                    AllowNegativeNumbers = false;
                    break;

                case TSTextBoxValueBounds.UInt64:
                    _valueBoundsMax = UInt64.MaxValue.ToString();
                    _valueBoundsMin = UInt64.MinValue.ToString();
                    NumbersOfDecimals = 0;
                    AllowNegativeNumbers = false;
                    break;

                // Floating-point and decimal limits are written with the current culture; they
                // appear in the error message, while the range test itself uses the type's own
                // validation helper on ClipText.
                case TSTextBoxValueBounds.Double:
                    _valueBoundsMax = Double.MaxValue.ToString(CultureInfo.CurrentCulture);
                    _valueBoundsMin = Double.MinValue.ToString(CultureInfo.CurrentCulture);
                    break;

                case TSTextBoxValueBounds.Single:
                    _valueBoundsMax = Single.MaxValue.ToString(CultureInfo.CurrentCulture);
                    _valueBoundsMin = Single.MinValue.ToString(CultureInfo.CurrentCulture);
                    break;

                case TSTextBoxValueBounds.Decimal:
                    _valueBoundsMax = Decimal.MaxValue.ToString(CultureInfo.CurrentCulture);
                    _valueBoundsMin = Decimal.MinValue.ToString(CultureInfo.CurrentCulture);
                    break;
            }
        }

        /// <summary>
        /// Clears every error on this control's own provider.
        /// </summary>
        internal void SetError()
        {
            _oError.Clear();
        }

        /// <summary>
        /// Shows msg next to this control through its own provider; the mandatory-field scan calls
        /// it on other TSTextBox instances so each uses its own provider.
        /// </summary>
        internal void SetError(string msg)
        {
            _oError.SetError(this, msg);
        }

        #endregion

        #region Revisão de integridade dos campos

        /// <summary>
        /// Solicita a revisão por parte do controle da integridade dos campos existentes
        /// no formulário para tornar formalmente válidos os de preenchimento obrigatório.
        /// Quando é encontrado um campo vazio é exibida uma mensagem ao usuário informando-o 
        /// que aquele campo deve ser preenchido obrigatoriamente e exibido um ícone de erro.
        /// </summary>
        /// <returns>Indica a existência de campos de preenchimento obrigatório não preenchidos.</returns>
        public bool IsAnyMandatoryFieldEmpty()
        {
            return _IsAnyMandatoryFieldEmpty(true);
        }

        /// <summary>
        /// Solicita a revisão por parte do controle da integridade dos campos existentes
        /// no formulário para tornar formalmente válidos os de preenchimento obrigatório.
        /// Quando é encontrado um campo vazio é exibida uma mensagem ao usuário informando-o 
        /// que aquele campo deve ser preenchido obrigatoriamente.
        /// </summary>
        /// <param name="showErrorIcon">Indica para o controle se o mesmo deve exibir o ícone de erro 
        /// para campos de preenchimento obrigatório que não foram preenchidos.</param>
        /// <returns>Indica a existência de campos de preenchimento obrigatório não preenchidos.</returns>
        public bool IsAnyMandatoryFieldEmpty(bool showErrorIcon)
        {
            return _IsAnyMandatoryFieldEmpty(showErrorIcon);
        }

        /// <summary>
        /// Needs the control to be on a parent; only the parent's direct children are scanned, so
        /// boxes inside nested containers are not checked.
        /// </summary>
        private bool _IsAnyMandatoryFieldEmpty(bool showErrorIcon)
        {
            Control c = Parent;
            bool isAnyMandatoryFieldEmpty = false;

            // Every TSTextBox sibling is visited, including this one, and its error icon is set or
            // cleared regardless of how earlier siblings turned out.
            foreach (Control control in c.Controls)
            {
                if (control is TSTextBox)
                {
                    TSTextBox txt = (TSTextBox)control;

                    // Only an exactly empty Text counts as missing, so a box holding just spaces
                    // is treated as filled.
                    if (txt.MandatoryFill && txt.Text == "")
                    {
                        // The message comes from the control running the check, not from each
                        // sibling's own MandatoryFillMessage.
                        if (showErrorIcon) txt.SetError(_mandatoryFillMessage);
                        isAnyMandatoryFieldEmpty = true;
                    }
                    else
                        if (showErrorIcon) txt.SetError();
                }
            }

            return isAnyMandatoryFieldEmpty;
        }

        #endregion

        #region Enumarações

        /// <summary>
        /// Formatos de exibição dos números inseridos em uma caixa de texto.
        /// </summary>
        public enum TSTextBoxFormatType
        {
            None,
            CPF,
            CNPJ,
            /// <summary>
            /// Accepts either an 11-character CPF or a 14-character CNPJ, decided by length at
            /// validation.
            /// </summary>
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
            /// <summary>
            /// Bank agency or account number: digits with a '-' inserted before the check digit at
            /// validation.
            /// </summary>
            AgencyOrAccount
        }

        /// <summary>
        /// Tipos de valores tolerados por uma caixa de texto.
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
            /// <summary>
            /// Range given by ValueBoundsMin and ValueBoundsMax, used only when both are numeric.
            /// </summary>
            Custom
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Permitir espaços em branco no início da string?
        /// </summary>
        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá ter brancos no início da string.")]
        public bool AllowBeginEmptys { get; set; }

        /// <summary>
        /// Permitir números decimais?
        /// (Muda para false quando NumbersOfDecimals esté configurado como 0.)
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

        /// <summary>
        /// Permitir brancos duplicados na string?
        /// </summary>
        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá ter brancos duplicados na string.")]
        public bool AllowDuplicateEmptys { get; set; }

        /// <summary>
        /// Permitir espaços em branco no final da string?
        /// </summary>
        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá ter brancos no fim da string.")]
        public bool AllowEndEmptys { get; set; }

        /// <summary>
        /// Permitir números negativos?
        /// </summary>
        [Category("FenteDex - Permissions"), Description("Define se a caixa de texto poderá conter números negativos.")]
        public bool AllowNegativeNumbers { get; set; }

        /// <summary>
        /// Permitir caracteres acentuados?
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

        /// <summary>
        /// Perder o focu quando a tecla Enter for pressionada?
        /// </summary>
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

        /// <summary>
        /// Perder o focu quando a tecla de navegação (para cima ou para baixo) for pressionada?
        /// </summary>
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

        /// <summary>
        /// Selecionar o texto no recebimento do focu?
        /// </summary>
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
        /// Perder o focu quando o texto estiver totalmente preenchido?
        /// </summary>
        [Category("FenteDex - Behavior"), Description("Define se a caixa de texto perderá o focu quando estiver totalmente preenchida.")]
        public bool AutoTab { get; set; }

        /// <summary>
        /// Cor da fonte dos caracteres no recebimento do focu.
        /// </summary>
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

        /// <summary>
        /// Label a ser alterado no recebimento do focu.
        /// </summary>
        [Category("FenteDex - Focus"), Description("Controle Label associado à caixa de texto.")]
        public Label FocusLabel
        {
            get
            {
                return _focusLabel;
            }
            set
            {
                _focusLabel = value;
                // The mandatory flag is applied to the newly assigned label; a label that is
                // replaced keeps any flag already added to it.
                SetMandatoryFlag();
            }
        }

        /// <summary>
        /// Label deve ficar em negrito no recebimento do focu?
        /// </summary>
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

        /// <summary>
        /// Cor da fonte do Label a ser alterado no recebimento do focu.
        /// </summary>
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

        /// <summary>
        /// Label deve ficar sublinhado no recebimento do focu?
        /// </summary>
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

        /// <summary>
        /// Campo de preenchimento obrigatório?
        /// </summary>
        [Category("FenteDex - Mandatory Fill"), Description("Define se a caixa de texto é de preenchimento obrigatório.")]
        public bool MandatoryFill
        {
            get
            {
                return _mandatoryFill;
            }
            set
            {
                _mandatoryFill = value;
                // Updates the label immediately, so toggling this at run time adds or removes the
                // flag right away.
                SetMandatoryFlag();
            }
        }

        /// <summary>
        /// Flag que deve aparecer no label associado caso o campo seja de preenchimento obrigatório.
        /// </summary>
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

        /// <summary>
        /// Mensgaem a ser exibida caso o campo seja de preenchimento obrigatório e esteja vazio.
        /// </summary>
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

        /// <summary>
        /// The value without display decoration, used by the Enter handler to restore raw text and
        /// by the bounds checks in Validating.
        /// </summary>
        [Browsable(false)]
        public string ClipText
        {
            get
            {
                string text;

                // Each case strips only the decoration its format adds, and the default returns
                // Text unchanged.
                switch (_format)
                {
                    case TSTextBoxFormatType.CPF:
                    case TSTextBoxFormatType.CNPJ:
                    case TSTextBoxFormatType.CPF_CNPJ:
                    case TSTextBoxFormatType.CEP:
                        // Document and postal-code masks lose their '.', '/' and '-' characters.
                        // For example, "123.456.789-01" becomes "12345678901".
                        text = Text.Replace(".", "").Replace("/", "").Replace("-", "");
                        break;

                    case TSTextBoxFormatType.Standard:
                    case TSTextBoxFormatType.Currency:
                    case TSTextBoxFormatType.OnlyNumbers:
                        // "R" and "$" are removed from the currency symbol, and parentheses become
                        // a leading minus, so a negative currency shown as "(R$ 5,00)" reads
                        // "-5,00". Group separators are kept.
                        text = Text.Replace(" ", "").Replace("R", "").Replace("$", "").Replace("(", "-").Replace(")", "");
                        break;

                    // The percent sign is removed and the number divided by 100, undoing the "P"
                    // format. For example, with 2 decimals "1.500,00%" parses to 1500 and gives
                    // "15,00" in a culture using those separators. A failed parse leaves n at 0.
                    case TSTextBoxFormatType.Percent:
                        text = Text.Replace(" ", "").Replace("%", "");

                        double n;
                        double.TryParse(text, out n);

                        text = String.Format("{0:N" + _numbersOfDecimals + "}", (n / (double)100));
                        break;

                    case TSTextBoxFormatType.PhoneNumber:
                        // Phone punctuation and spaces are removed, leaving the plain digits.
                        text = Text.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "");
                        break;

                    default:
                        text = Text;
                        break;
                }

                return text;
            }
        }

        /// <summary>
        /// Valor a ser exibido caso o campo for deixado vazio.
        /// </summary>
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
                _editMask = value;
                // MaxLength follows the mask length, and an empty mask sets 32767. Format cases
                // that write _editMask directly skip this and keep or set MaxLength themselves.
                MaxLength = (value.Length == 0 ? 32767 : value.Length);
            }
        }

        [Category("FenteDex - Format"), Description("Define o tipo de formatação a ser adotada na entrada de dados (digitação).")]
        public TSTextBoxFormatType Format
        {
            get
            {
                return _format;
            }
            set
            {
                // The format is stored first, then the switch assigns mask, alignment, default
                // text and bounds. Assigning ValueBounds here clears any limits set earlier.
                _format = value;

                switch (value)
                {
                    case TSTextBoxFormatType.CPF:
                        EditMask = "999.999.999-99";
                        TextAlign = HorizontalAlignment.Left;
                        _defaultText = "";
                        ValueBounds = TSTextBoxValueBounds.None;
                        break;

                    case TSTextBoxFormatType.CNPJ:
                        EditMask = "99.999.999/9999-99";
                        TextAlign = HorizontalAlignment.Left;
                        _defaultText = "";
                        ValueBounds = TSTextBoxValueBounds.None;
                        break;

                    case TSTextBoxFormatType.CPF_CNPJ:
                        // The mask field is cleared directly, so MaxLength is set by hand to 18,
                        // the length of a masked CNPJ.
                        _editMask = "";
                        TextAlign = HorizontalAlignment.Left;
                        MaxLength = 18;
                        _defaultText = "";
                        ValueBounds = TSTextBoxValueBounds.None;
                        break;

                    case TSTextBoxFormatType.CEP:
                        EditMask = "99.999-999";
                        TextAlign = HorizontalAlignment.Left;
                        _defaultText = "";
                        ValueBounds = TSTextBoxValueBounds.None;
                        break;

                    case TSTextBoxFormatType.Date:
                        EditMask = "99/99/9999";
                        TextAlign = HorizontalAlignment.Left;
                        ValueBounds = TSTextBoxValueBounds.None;
                        break;

                    case TSTextBoxFormatType.Time:
                        EditMask = "99:99";
                        TextAlign = HorizontalAlignment.Left;
                        ValueBounds = TSTextBoxValueBounds.None;
                        break;

                    // Numeric display formats are right-aligned and default to "0"; they leave
                    // ValueBounds as it was and do not reset MaxLength.
                    case TSTextBoxFormatType.Standard:
                    case TSTextBoxFormatType.Currency:
                    case TSTextBoxFormatType.Percent:
                        _editMask = "";
                        TextAlign = HorizontalAlignment.Right;
                        _defaultText = "0";
                        break;

                    // OnlyNumbers leaves mask, alignment, default text and bounds exactly as they
                    // were before.
                    case TSTextBoxFormatType.OnlyNumbers:
                        break;

                    case TSTextBoxFormatType.None:
                    case TSTextBoxFormatType.LeftZero:
                    case TSTextBoxFormatType.Upper:
                    case TSTextBoxFormatType.Lower:
                    case TSTextBoxFormatType.ProperCase:
                        _editMask = "";
                        ValueBounds = TSTextBoxValueBounds.None;
                        break;

                    // MaxLength 15 is set directly because the mask field is cleared without going
                    // through EditMask.
                    case TSTextBoxFormatType.PhoneNumber:
                        _editMask = "";
                        TextAlign = HorizontalAlignment.Left;
                        MaxLength = 15;
                        _defaultText = "";
                        ValueBounds = TSTextBoxValueBounds.None;
                        break;
                }
            }
        }

        /// <summary>
        /// Inteiro indicando a quantidade de casas decimais a serem exibidas quando o tipo 
        /// de formatação for percentual ou dinheiro.
        /// </summary>
        [Category("FenteDex - Format"), Description("Define a quantidade de casas decimais que um número poderá ter.")]
        public byte NumbersOfDecimals
        {
            get
            {
                return _numbersOfDecimals;
            }
            set
            {
                if (value >= 0)
                {
                    _numbersOfDecimals = value;
                }
                else
                {
                    _numbersOfDecimals = 0;
                }
                // Setting 0 turns AllowDecimals off, and any positive count turns it on, replacing
                // whatever AllowDecimals held before.
                AllowDecimals = value > 0;
            }
        }

        /// <summary>
        /// Tipo de tratamento a ser dado aos valores inseridos na caixa de texto.
        /// </summary>
        [Category("FenteDex - Format"), Description("Define a faixa de valores (mínima/máxima) que será tolerada.")]
        public TSTextBoxValueBounds ValueBounds
        {
            get
            {
                return _valueBounds;
            }
            set
            {
                _valueBounds = value;
                // Every assignment re-derives the limit strings; assigning Custom keeps the
                // current limits, while every other value overwrites or clears them.
                SetValueBounds();
            }
        }

        /// <summary>
        /// Maior valor tolerado por uma caixa de texto.
        /// </summary>
        [Category("FenteDex - Format"), Description("Maior número tolerado.")]
        public string ValueBoundsMax
        {
            get
            {
                return _valueBoundsMax;
            }
            set
            {
                // Values that the library does not accept as numeric are stored as an empty
                // string, which makes the Custom range check pass any value.
                if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(value))
                    _valueBoundsMax = value;
                else
                    _valueBoundsMax = "";
            }
        }

        /// <summary>
        /// Menor valor tolerado por uma caixa de texto.
        /// </summary>
        [Category("FenteDex - Format"), Description("Menor número tolerado.")]
        public string ValueBoundsMin
        {
            get
            {
                return _valueBoundsMin;
            }
            set
            {
                if (FenteDex.Admin.Framework.Library.Validation.IsNumeric(value))
                    _valueBoundsMin = value;
                else
                    _valueBoundsMin = "";
            }
        }

        #endregion
    }
}
