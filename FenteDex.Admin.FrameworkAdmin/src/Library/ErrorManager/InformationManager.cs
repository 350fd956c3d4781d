/*
 * A modal dialog that shows a block of text in a read-only, vertically scrolling multiline box and
 * closes when its single OK button is pressed. Callers construct it with the text, then call
 * ShowError, which copies the text into the box and blocks in ShowDialog until the dialog closes.
 * The OK button is both the accept and the cancel button, so Enter and Escape also dismiss it.
 */
using DevComponents.DotNetBar;
using System;
using System.Drawing;

namespace FenteDex.Admin.FrameworkAdmin.Library.ErrorManager
{
    public class InformationManager : Office2007Form
    {
        #region Atributos
        private readonly string _information;
        private readonly string _systemName;
        private readonly string _systemVersion;
        #endregion

        #region Construtor

        /// <summary>
        /// The one-argument form delegates to the full constructor with a fixed system name and a
        /// placeholder version string.
        /// </summary>
        public InformationManager(string information) : this(information, "FenteDex Admin Module", "?.?.?.?")
        { }

       

        public InformationManager(string information, string systemName, string systemVersion)
        {
            InitializeComponent();

            this._information = information;
            this._systemName = systemName;
            this._systemVersion = systemVersion;
            // Replaces the designer font with the generic monospace family at the same size, so
            // space-aligned text stays in columns; it must run after InitializeComponent, which
            // creates the text box.
            txtShortMessage.Font = new System.Drawing.Font(FontFamily.GenericMonospace, txtShortMessage.Font.Size);

        }
        #endregion

        #region Métodos Públicos

        public void ShowError()
        {
            // The text reaches the box only here, so nothing is displayed until ShowError is
            // called.
            this.txtShortMessage.Text = this._information;
            ShowDialog();
        }

        #endregion

        #region Métodos de Eventos

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private DevComponents.DotNetBar.ButtonX btnOK;
        private System.Windows.Forms.TextBox txtShortMessage;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.txtShortMessage = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(775, 374);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtShortMessage
            // 
            this.txtShortMessage.BackColor = System.Drawing.Color.FromArgb(175, 201, 235);
            this.txtShortMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtShortMessage.Location = new System.Drawing.Point(17, 20);
            this.txtShortMessage.Multiline = true;
            this.txtShortMessage.Name = "txtShortMessage";
            this.txtShortMessage.ReadOnly = true;
            this.txtShortMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtShortMessage.Size = new System.Drawing.Size(833, 348);
            this.txtShortMessage.TabIndex = 4;
            this.txtShortMessage.TabStop = false;
            // 
            // InformationManager
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(851, 401);
            this.ControlBox = false;
            this.Controls.Add(this.txtShortMessage);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.EnableGlass = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "InformationManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Informações do sistema";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
