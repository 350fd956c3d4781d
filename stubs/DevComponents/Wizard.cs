// Stand-in for the DevComponents.DotNetBar Wizard and WizardPage (the outside WinForms suite is not served):
// a panel of pages with Back/Next/Finish/Cancel buttons. Moving to a page raises its BeforePageDisplayed (which
// may cancel the move) and AfterPageDisplayed. Header/footer styles are kept as set and do not change the drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eWizardButtonState { Auto, True, False }
    public enum eStyleBackgroundImage { Stretch, Tile, TopLeft }
    public enum eWizardPageChangeSource { BackButton, NextButton, Code }

    public class WizardPageChangeEventArgs : EventArgs
    {
        public WizardPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource source)
        { NewPage = newPage; OldPage = oldPage; PageChangeSource = source; }
        public WizardPage NewPage { get; set; }
        public WizardPage OldPage { get; }
        public eWizardPageChangeSource PageChangeSource { get; }
    }

    public class WizardCancelPageChangeEventArgs : WizardPageChangeEventArgs
    {
        public WizardCancelPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource source)
            : base(newPage, oldPage, source) { }
        public bool Cancel { get; set; }
    }

    public delegate void WizardPageChangeEventHandler(object sender, WizardPageChangeEventArgs e);
    public delegate void WizardCancelPageChangeEventHandler(object sender, WizardCancelPageChangeEventArgs e);

    public class WizardStyle : ElementStyle
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderTopColor { get; set; }
        public Image BackgroundImage { get; set; }
        public eStyleBackgroundImage BackgroundImagePosition { get; set; }
    }

    public class WizardPage : Panel
    {
        public bool AntiAlias { get; set; }
        /// <summary>
        /// InteriorPage, PageTitle and PageDescription are only stored, because this stub draws no
        /// header, unlike DotNetBar, which shows the title and description above interior pages.
        /// </summary>
        public bool InteriorPage { get; set; } = true;
        public string PageTitle { get; set; }
        public string PageDescription { get; set; }
        public DialogResult DialogResult { get; set; }
        public eWizardButtonState BackButtonEnabled { get; set; }
        public eWizardButtonState NextButtonEnabled { get; set; }
        public eWizardButtonState FinishButtonEnabled { get; set; }
        public WizardStyle Style { get; } = new WizardStyle();
        public WizardStyle StyleMouseDown { get; } = new WizardStyle();
        public WizardStyle StyleMouseOver { get; } = new WizardStyle();
        public event WizardCancelPageChangeEventHandler BeforePageDisplayed;
        public event WizardPageChangeEventHandler AfterPageDisplayed;
        public event System.ComponentModel.CancelEventHandler NextButtonClick;
        public event System.ComponentModel.CancelEventHandler BackButtonClick;
        public event System.ComponentModel.CancelEventHandler FinishButtonClick;
        public event System.ComponentModel.CancelEventHandler CancelButtonClick;
        internal void OnBefore(WizardCancelPageChangeEventArgs e) => BeforePageDisplayed?.Invoke(this, e);
        internal void OnAfter(WizardPageChangeEventArgs e) => AfterPageDisplayed?.Invoke(this, e);
        internal void OnNext(System.ComponentModel.CancelEventArgs e) => NextButtonClick?.Invoke(this, e);
        internal void OnBack(System.ComponentModel.CancelEventArgs e) => BackButtonClick?.Invoke(this, e);
        internal void OnFinish(System.ComponentModel.CancelEventArgs e) => FinishButtonClick?.Invoke(this, e);
        internal void OnCancel(System.ComponentModel.CancelEventArgs e) => CancelButtonClick?.Invoke(this, e);
    }

    public class WizardPageCollection : List<WizardPage>
    {
        private readonly Wizard _owner;
        internal WizardPageCollection(Wizard owner) => _owner = owner;
        public void AddRange(WizardPage[] pages) { foreach (var p in pages) Add(p); }
        public new void Add(WizardPage page)
        {
            base.Add(page);
            page.Visible = Count == 1;
            page.Dock = DockStyle.Fill;
            _owner.PagesPanel.Controls.Add(page);
            if (Count == 1) _owner.SetPage(page);
        }
    }

    public class Wizard : UserControl
    {
        private readonly Button _back = new Button(), _next = new Button(), _finish = new Button(), _cancel = new Button(), _help = new Button();
        private WizardPage _selected;
        internal readonly Panel PagesPanel = new Panel { Dock = DockStyle.Fill };

        public Wizard()
        {
            WizardPages = new WizardPageCollection(this);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(new Control[] { _cancel, _finish, _next, _back, _help });
            Controls.Add(PagesPanel);
            Controls.Add(bar);
            _back.Click += (s, e) => GoBack();
            _next.Click += (s, e) => GoNext();
            _finish.Click += (s, e) => Finish();
            _cancel.Click += (s, e) => Cancel();
            BackButtonText = "< Back"; NextButtonText = "Next >"; FinishButtonText = "Finish"; CancelButtonText = "Cancel";
        }

        public WizardPageCollection WizardPages { get; }
        public string LicenseKey { get; set; }
        public Image HeaderImage { get; set; }
        public Size HeaderImageSize { get; set; }
        public Font HeaderCaptionFont { get; set; }
        public Font HeaderDescriptionFont { get; set; }
        public int SelectedPageIndex
        {
            get => WizardPages.IndexOf(_selected);
            set => SelectedPage = WizardPages[value];
        }
        public WizardStyle HeaderStyle { get; } = new WizardStyle();
        public WizardStyle FooterStyle { get; } = new WizardStyle();
        public bool HelpButtonVisible { get => _help.Visible; set => _help.Visible = value; }
        public string HelpButtonText { get => _help.Text; set => _help.Text = value; }
        public string BackButtonText { get => _back.Text; set => _back.Text = value; }
        public string NextButtonText { get => _next.Text; set => _next.Text = value; }
        public string FinishButtonText { get => _finish.Text; set => _finish.Text = value; }
        public string CancelButtonText { get => _cancel.Text; set => _cancel.Text = value; }
        public int FinishButtonTabIndex { get => _finish.TabIndex; set => _finish.TabIndex = value; }
        public event WizardCancelPageChangeEventHandler WizardPageChanging;
        public event WizardPageChangeEventHandler WizardPageChanged;
        public event System.ComponentModel.CancelEventHandler NextButtonClick;
        public event System.ComponentModel.CancelEventHandler BackButtonClick;
        public event System.ComponentModel.CancelEventHandler FinishButtonClick;
        public event System.ComponentModel.CancelEventHandler CancelButtonClick;

        /// <summary>Setting the page from code shows it at once, with its display events.</summary>
        public WizardPage SelectedPage
        {
            get => _selected;
            set => Navigate(value, eWizardPageChangeSource.Code);
        }

        public void GoNext()
        {
            var i = WizardPages.IndexOf(_selected);
            if (i < 0 || i + 1 >= WizardPages.Count) return;
            var e = new System.ComponentModel.CancelEventArgs();
            var from = _selected;
            NextButtonClick?.Invoke(this, e);
            if (!e.Cancel) from.OnNext(e);
            if (!e.Cancel && _selected == from) Navigate(WizardPages[i + 1], eWizardPageChangeSource.NextButton);
        }

        public void GoBack()
        {
            var i = WizardPages.IndexOf(_selected);
            if (i <= 0) return;
            var e = new System.ComponentModel.CancelEventArgs();
            var from = _selected;
            BackButtonClick?.Invoke(this, e);
            if (!e.Cancel) from.OnBack(e);
            if (!e.Cancel && _selected == from) Navigate(WizardPages[i - 1], eWizardPageChangeSource.BackButton);
        }

        public void Finish()
        {
            var e = new System.ComponentModel.CancelEventArgs();
            _selected?.OnFinish(e);
            if (!e.Cancel) FinishButtonClick?.Invoke(this, e);
        }

        public void Cancel()
        {
            var e = new System.ComponentModel.CancelEventArgs();
            _selected?.OnCancel(e);
            if (!e.Cancel) CancelButtonClick?.Invoke(this, e);
        }

        private void Navigate(WizardPage page, eWizardPageChangeSource source)
        {
            if (page == null || page == _selected) return;
            var e = new WizardCancelPageChangeEventArgs(page, _selected, source);
            WizardPageChanging?.Invoke(this, e);
            if (e.Cancel) return;
            page.OnBefore(e);
            if (e.Cancel) return;
            SetPage(e.NewPage);
            var after = new WizardPageChangeEventArgs(e.NewPage, e.OldPage, source);
            e.NewPage.OnAfter(after);
            WizardPageChanged?.Invoke(this, after);
        }

        internal void SetPage(WizardPage page)
        {
            if (_selected != null) _selected.Visible = false;
            _selected = page;
            page.Visible = true;
            var i = WizardPages.IndexOf(page);
            _back.Enabled = page.BackButtonEnabled == eWizardButtonState.True || (page.BackButtonEnabled == eWizardButtonState.Auto && i > 0);
            // NextButtonEnabled and FinishButtonEnabled are ignored here, unlike DotNetBar, which
            // applies these page settings: Next is enabled whenever a later page exists, and
            // Finish is never disabled.
            _next.Enabled = i + 1 < WizardPages.Count;
        }
    }
}
