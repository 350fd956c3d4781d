namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    partial class WGeracaoTitulos
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WGeracaoTitulos));
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.WzGeracaoTitulos = new DevComponents.DotNetBar.Wizard();
            this.wizardPage1 = new DevComponents.DotNetBar.WizardPage();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.wizardPage3 = new DevComponents.DotNetBar.WizardPage();
            this.cbRenovacao = new System.Windows.Forms.CheckBox();
            this.clCompetencia = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.wizardPage2 = new DevComponents.DotNetBar.WizardPage();
            this.gridEX1 = new Janus.Windows.GridEX.GridEX();
            this.WzGeracaoTitulos.SuspendLayout();
            this.wizardPage1.SuspendLayout();
            this.wizardPage3.SuspendLayout();
            this.wizardPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            this.SuspendLayout();
            // 
            // WzGeracaoTitulos
            // 
            this.WzGeracaoTitulos.BackButtonText = "< Voltar";
            this.WzGeracaoTitulos.CancelButtonText = "Cancelar";
            this.WzGeracaoTitulos.Cursor = System.Windows.Forms.Cursors.Default;
            this.WzGeracaoTitulos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WzGeracaoTitulos.FinishButtonTabIndex = 3;
            this.WzGeracaoTitulos.FinishButtonText = "Concluir";
            this.WzGeracaoTitulos.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.WzGeracaoTitulos.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.WzGeracaoTitulos.FooterStyle.BackColorGradientAngle = 90;
            this.WzGeracaoTitulos.FooterStyle.BorderBottomWidth = 1;
            this.WzGeracaoTitulos.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WzGeracaoTitulos.FooterStyle.BorderLeftWidth = 1;
            this.WzGeracaoTitulos.FooterStyle.BorderRightWidth = 1;
            this.WzGeracaoTitulos.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WzGeracaoTitulos.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.WzGeracaoTitulos.FooterStyle.BorderTopWidth = 1;
            this.WzGeracaoTitulos.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WzGeracaoTitulos.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WzGeracaoTitulos.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WzGeracaoTitulos.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WzGeracaoTitulos.HeaderDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WzGeracaoTitulos.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.WzGeracaoTitulos.HeaderStyle.BackColorGradientAngle = 90;
            this.WzGeracaoTitulos.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WzGeracaoTitulos.HeaderStyle.BorderBottomWidth = 1;
            this.WzGeracaoTitulos.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WzGeracaoTitulos.HeaderStyle.BorderLeftWidth = 1;
            this.WzGeracaoTitulos.HeaderStyle.BorderRightWidth = 1;
            this.WzGeracaoTitulos.HeaderStyle.BorderTopWidth = 1;
            this.WzGeracaoTitulos.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WzGeracaoTitulos.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WzGeracaoTitulos.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WzGeracaoTitulos.HelpButtonVisible = false;
            this.WzGeracaoTitulos.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.WzGeracaoTitulos.Location = new System.Drawing.Point(0, 0);
            this.WzGeracaoTitulos.Name = "WzGeracaoTitulos";
            this.WzGeracaoTitulos.NextButtonText = "Próximo >";
            this.WzGeracaoTitulos.Size = new System.Drawing.Size(1178, 539);
            this.WzGeracaoTitulos.TabIndex = 0;
            this.WzGeracaoTitulos.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizardPage1,
            this.wizardPage3,
            this.wizardPage2});
            this.WzGeracaoTitulos.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_NextButtonClick);
            this.WzGeracaoTitulos.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WzGeracaoTitulos_FinishButtonClick);
            // 
            // wizardPage1
            // 
            this.wizardPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage1.Controls.Add(this.label1);
            this.wizardPage1.Controls.Add(this.label2);
            this.wizardPage1.Controls.Add(this.label3);
            this.wizardPage1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.wizardPage1.InteriorPage = false;
            this.wizardPage1.Location = new System.Drawing.Point(0, 0);
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Size = new System.Drawing.Size(1178, 493);
            this.wizardPage1.Style.BackColor = System.Drawing.Color.White;
            this.wizardPage1.Style.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wizardPage1.Style.BackgroundImage")));
            this.wizardPage1.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
            this.wizardPage1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage1.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F);
            this.label1.Location = new System.Drawing.Point(210, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(954, 66);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bem vindo ao assistente de geração de titulos de contas a receber.";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(210, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(953, 361);
            this.label2.TabIndex = 1;
            this.label2.Text = "O assistente irá auxiliar na geração de titulos de clientes, clique em proximo para continuar.";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(210, 470);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(175, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Para continuar, clique em proximo.";
            // 
            // wizardPage3
            // 
            this.wizardPage3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage3.AntiAlias = false;
            this.wizardPage3.Controls.Add(this.cbRenovacao);
            this.wizardPage3.Controls.Add(this.clCompetencia);
            this.wizardPage3.Controls.Add(this.label4);
            this.wizardPage3.Location = new System.Drawing.Point(7, 72);
            this.wizardPage3.Name = "wizardPage3";
            this.wizardPage3.PageDescription = "Seleciona a data de competência/vencimento dos títulos.";
            this.wizardPage3.PageTitle = "Data de competência dos Títulos";
            this.wizardPage3.Size = new System.Drawing.Size(1164, 409);
            this.wizardPage3.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage3.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage3.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage3.TabIndex = 9;
            // 
            // cbRenovacao
            // 
            this.cbRenovacao.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRenovacao.AutoSize = true;
            this.cbRenovacao.Location = new System.Drawing.Point(480, 206);
            this.cbRenovacao.Name = "cbRenovacao";
            this.cbRenovacao.Size = new System.Drawing.Size(204, 17);
            this.cbRenovacao.TabIndex = 2;
            this.cbRenovacao.Text = "Gerar titulos de renovação contratual.";
            this.cbRenovacao.UseVisualStyleBackColor = true;
            this.cbRenovacao.Visible = false;
            // 
            // clCompetencia
            // 
            this.clCompetencia.CustomFormat = "MM/yyyy";
            this.clCompetencia.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.clCompetencia.Location = new System.Drawing.Point(641, 177);
            this.clCompetencia.Name = "clCompetencia";
            this.clCompetencia.Size = new System.Drawing.Size(80, 20);
            this.clCompetencia.TabIndex = 1;
            this.clCompetencia.ValueChanged += new System.EventHandler(this.clCompetencia_ValueChanged);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(466, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(171, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Gerar boletos com vencimento em:";
            // 
            // wizardPage2
            // 
            this.wizardPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage2.AntiAlias = false;
            this.wizardPage2.Controls.Add(this.gridEX1);
            this.wizardPage2.Location = new System.Drawing.Point(7, 72);
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.PageDescription = "Selecione os clientes para geração de títulos.";
            this.wizardPage2.PageTitle = "Clientes para geração de títulos";
            this.wizardPage2.Size = new System.Drawing.Size(1164, 409);
            this.wizardPage2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage2.TabIndex = 8;
            // 
            // gridEX1
            // 
            this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridEX1.AlternatingColors = true;
            this.gridEX1.BackColor = System.Drawing.Color.Gainsboro;
            this.gridEX1.BuiltInTextsData = resources.GetString("gridEX1.BuiltInTextsData");
            this.gridEX1.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            gridEX1_DesignTimeLayout.LayoutString = resources.GetString("gridEX1_DesignTimeLayout.LayoutString");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEX1.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.gridEX1.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.gridEX1.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.gridEX1.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridEX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.Location = new System.Drawing.Point(0, 0);
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.RecordNavigator = true;
            this.gridEX1.Size = new System.Drawing.Size(1164, 409);
            this.gridEX1.TabIndex = 1;
            this.gridEX1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // WGeracaoTitulos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1178, 539);
            this.ControlBox = false;
            this.Controls.Add(this.WzGeracaoTitulos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WGeracaoTitulos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Assistente de geração de títulos.";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WGeracaoTitulos_FormClosing);
            this.WzGeracaoTitulos.ResumeLayout(false);
            this.wizardPage1.ResumeLayout(false);
            this.wizardPage3.ResumeLayout(false);
            this.wizardPage3.PerformLayout();
            this.wizardPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.Wizard WzGeracaoTitulos;
        private DevComponents.DotNetBar.WizardPage wizardPage1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.WizardPage wizardPage2;
        protected internal Janus.Windows.GridEX.GridEX gridEX1;
        private DevComponents.DotNetBar.WizardPage wizardPage3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbRenovacao;
        private System.Windows.Forms.DateTimePicker clCompetencia;
    }
}
