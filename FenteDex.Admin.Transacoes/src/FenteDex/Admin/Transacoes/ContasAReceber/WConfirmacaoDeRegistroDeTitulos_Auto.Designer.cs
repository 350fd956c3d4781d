namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    partial class WConfirmacaoDeRegistroDeTitulos_Auto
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WConfirmacaoDeRegistroDeTitulos_Auto));
            Janus.Windows.GridEX.GridEXLayout gridEX_Titulos_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.wizardPage_Resumo = new DevComponents.DotNetBar.WizardPage();
            this.labelInfo_Concluir = new System.Windows.Forms.Label();
            this.wizardPage_Lista = new DevComponents.DotNetBar.WizardPage();
            this.gridEX_Titulos = new Janus.Windows.GridEX.GridEX();
            this.wizardPage_Arquivo = new DevComponents.DotNetBar.WizardPage();
            this.labelUltimoNFSe = new System.Windows.Forms.Label();
            this.labelLinhas = new System.Windows.Forms.Label();
            this.labelArquivos = new System.Windows.Forms.Label();
            this.labelAguarde = new System.Windows.Forms.Label();
            this.buttonSelecaoPastaProcessados = new System.Windows.Forms.Button();
            this.textBoxPastaProcessados = new System.Windows.Forms.TextBox();
            this.label_PastaProcessados = new System.Windows.Forms.Label();
            this.buttonSelecaoArquivo = new System.Windows.Forms.Button();
            this.textBoxPastaAProcessar = new System.Windows.Forms.TextBox();
            this.labelArquivo = new System.Windows.Forms.Label();
            this.wizardPage_Info = new DevComponents.DotNetBar.WizardPage();
            this.chkEsconderBoasVindas = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.wizard1 = new DevComponents.DotNetBar.Wizard();
            this.wizardPage_Progress = new DevComponents.DotNetBar.WizardPage();
            this.lblComunicado1 = new System.Windows.Forms.Label();
            this.lblComunicado = new System.Windows.Forms.Label();
            this.lblIndividuais = new System.Windows.Forms.Label();
            this.progressBarIndividuais = new System.Windows.Forms.ProgressBar();
            this.lblTitulos = new System.Windows.Forms.Label();
            this.progressBarTitulos = new System.Windows.Forms.ProgressBar();
            this.cbContaBancaria = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.wizardPage_Resumo.SuspendLayout();
            this.wizardPage_Lista.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_Titulos)).BeginInit();
            this.wizardPage_Arquivo.SuspendLayout();
            this.wizardPage_Info.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.wizard1.SuspendLayout();
            this.wizardPage_Progress.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardPage_Resumo
            // 
            this.wizardPage_Resumo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Resumo.AntiAlias = false;
            this.wizardPage_Resumo.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.wizardPage_Resumo.Controls.Add(this.labelInfo_Concluir);
            this.wizardPage_Resumo.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Resumo.Name = "wizardPage_Resumo";
            this.wizardPage_Resumo.PageDescription = "Clique em CONCLUIR para processar o registro do(s) título(s) ou em CANCELAR para fechar o assistente e cancelar o processo.";
            this.wizardPage_Resumo.PageTitle = "Processar a baixa";
            this.wizardPage_Resumo.Size = new System.Drawing.Size(1042, 400);
            this.wizardPage_Resumo.TabIndex = 0;
            this.wizardPage_Resumo.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Resumo_FinishButtonClick);
            // 
            // labelInfo_Concluir
            // 
            this.labelInfo_Concluir.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_Concluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo_Concluir.Location = new System.Drawing.Point(88, 9);
            this.labelInfo_Concluir.Name = "labelInfo_Concluir";
            this.labelInfo_Concluir.Size = new System.Drawing.Size(876, 361);
            this.labelInfo_Concluir.TabIndex = 23;
            this.labelInfo_Concluir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // wizardPage_Lista
            // 
            this.wizardPage_Lista.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Lista.AntiAlias = false;
            this.wizardPage_Lista.Controls.Add(this.gridEX_Titulos);
            this.wizardPage_Lista.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Lista.Name = "wizardPage_Lista";
            this.wizardPage_Lista.PageDescription = "Confirme o(s) título(s) a ser(em) registrado(s)";
            this.wizardPage_Lista.PageTitle = "Títulos listados";
            this.wizardPage_Lista.Size = new System.Drawing.Size(1042, 400);
            this.wizardPage_Lista.TabIndex = 7;
            this.wizardPage_Lista.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizardPage_Lista_BeforePageDisplayed);
            this.wizardPage_Lista.BackButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Lista_BackButtonClick);
            this.wizardPage_Lista.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Lista_NextButtonClick);
            // 
            // gridEX_Titulos
            // 
            this.gridEX_Titulos.AlternatingColors = true;
            this.gridEX_Titulos.BuiltInTextsData = resources.GetString("gridEX_Titulos.BuiltInTextsData");
            this.gridEX_Titulos.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            gridEX_Titulos_DesignTimeLayout.LayoutString = resources.GetString("gridEX_Titulos_DesignTimeLayout.LayoutString");
            this.gridEX_Titulos.DesignTimeLayout = gridEX_Titulos_DesignTimeLayout;
            this.gridEX_Titulos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEX_Titulos.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.gridEX_Titulos.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.gridEX_Titulos.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridEX_Titulos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gridEX_Titulos.GroupByBoxVisible = false;
            this.gridEX_Titulos.Location = new System.Drawing.Point(0, 0);
            this.gridEX_Titulos.Name = "gridEX_Titulos";
            this.gridEX_Titulos.RecordNavigator = true;
            this.gridEX_Titulos.Size = new System.Drawing.Size(1042, 400);
            this.gridEX_Titulos.TabIndex = 16;
            this.gridEX_Titulos.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.gridEX_Titulos.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX_Titulos_ColumnButtonClick);
            this.gridEX_Titulos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelectSpaceEvents);
            // 
            // wizardPage_Arquivo
            // 
            this.wizardPage_Arquivo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Arquivo.AntiAlias = false;
            this.wizardPage_Arquivo.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.wizardPage_Arquivo.Controls.Add(this.cbContaBancaria);
            this.wizardPage_Arquivo.Controls.Add(this.label4);
            this.wizardPage_Arquivo.Controls.Add(this.labelUltimoNFSe);
            this.wizardPage_Arquivo.Controls.Add(this.labelLinhas);
            this.wizardPage_Arquivo.Controls.Add(this.labelArquivos);
            this.wizardPage_Arquivo.Controls.Add(this.labelAguarde);
            this.wizardPage_Arquivo.Controls.Add(this.buttonSelecaoPastaProcessados);
            this.wizardPage_Arquivo.Controls.Add(this.textBoxPastaProcessados);
            this.wizardPage_Arquivo.Controls.Add(this.label_PastaProcessados);
            this.wizardPage_Arquivo.Controls.Add(this.buttonSelecaoArquivo);
            this.wizardPage_Arquivo.Controls.Add(this.textBoxPastaAProcessar);
            this.wizardPage_Arquivo.Controls.Add(this.labelArquivo);
            this.wizardPage_Arquivo.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Arquivo.Name = "wizardPage_Arquivo";
            this.wizardPage_Arquivo.PageDescription = "Selecione a pasta onde o(s) arquivo(s) de registro do titulo está(ão)";
            this.wizardPage_Arquivo.PageTitle = "Localização de arquivo(s)";
            this.wizardPage_Arquivo.Size = new System.Drawing.Size(1042, 400);
            this.wizardPage_Arquivo.TabIndex = 0;
            this.wizardPage_Arquivo.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizardPage_Arquivo_BeforePageDisplayed);
            this.wizardPage_Arquivo.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Arquivo_NextButtonClick);
            // 
            // labelUltimoNFSe
            // 
            this.labelUltimoNFSe.AutoSize = true;
            this.labelUltimoNFSe.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUltimoNFSe.ForeColor = System.Drawing.Color.Red;
            this.labelUltimoNFSe.Location = new System.Drawing.Point(63, 0);
            this.labelUltimoNFSe.Name = "labelUltimoNFSe";
            this.labelUltimoNFSe.Size = new System.Drawing.Size(382, 31);
            this.labelUltimoNFSe.TabIndex = 15;
            this.labelUltimoNFSe.Tag = "Ultimo Numero de NFSe: {0}";
            this.labelUltimoNFSe.Text = "Ultimo Numero de NFSe: {0}";
            // 
            // labelLinhas
            // 
            this.labelLinhas.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLinhas.ForeColor = System.Drawing.Color.Red;
            this.labelLinhas.Location = new System.Drawing.Point(272, 365);
            this.labelLinhas.Name = "labelLinhas";
            this.labelLinhas.Size = new System.Drawing.Size(528, 35);
            this.labelLinhas.TabIndex = 15;
            this.labelLinhas.Tag = "Linha {0} de {1}...";
            this.labelLinhas.Text = "Linha {0} de {1}...";
            this.labelLinhas.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelLinhas.Visible = false;
            // 
            // labelArquivos
            // 
            this.labelArquivos.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArquivos.ForeColor = System.Drawing.Color.Red;
            this.labelArquivos.Location = new System.Drawing.Point(272, 319);
            this.labelArquivos.Name = "labelArquivos";
            this.labelArquivos.Size = new System.Drawing.Size(528, 35);
            this.labelArquivos.TabIndex = 14;
            this.labelArquivos.Tag = "Arquivo {0} de {1}...";
            this.labelArquivos.Text = "Arquivo {0} de {1}...";
            this.labelArquivos.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelArquivos.Visible = false;
            // 
            // labelAguarde
            // 
            this.labelAguarde.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAguarde.ForeColor = System.Drawing.Color.Red;
            this.labelAguarde.Location = new System.Drawing.Point(272, 273);
            this.labelAguarde.Name = "labelAguarde";
            this.labelAguarde.Size = new System.Drawing.Size(528, 35);
            this.labelAguarde.TabIndex = 13;
            this.labelAguarde.Text = "Aguarde, Lendo Arquivos...";
            this.labelAguarde.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelAguarde.Visible = false;
            // 
            // buttonSelecaoPastaProcessados
            // 
            this.buttonSelecaoPastaProcessados.Location = new System.Drawing.Point(759, 161);
            this.buttonSelecaoPastaProcessados.Name = "buttonSelecaoPastaProcessados";
            this.buttonSelecaoPastaProcessados.Size = new System.Drawing.Size(24, 20);
            this.buttonSelecaoPastaProcessados.TabIndex = 10;
            this.buttonSelecaoPastaProcessados.Text = "...";
            this.buttonSelecaoPastaProcessados.UseVisualStyleBackColor = true;
            this.buttonSelecaoPastaProcessados.Click += new System.EventHandler(this.buttonSelecaoPastaProcessados_Click);
            // 
            // textBoxPastaProcessados
            // 
            this.textBoxPastaProcessados.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPastaProcessados.Enabled = false;
            this.textBoxPastaProcessados.Location = new System.Drawing.Point(295, 161);
            this.textBoxPastaProcessados.Name = "textBoxPastaProcessados";
            this.textBoxPastaProcessados.Size = new System.Drawing.Size(458, 20);
            this.textBoxPastaProcessados.TabIndex = 9;
            // 
            // label_PastaProcessados
            // 
            this.label_PastaProcessados.AutoSize = true;
            this.label_PastaProcessados.Location = new System.Drawing.Point(293, 146);
            this.label_PastaProcessados.Name = "label_PastaProcessados";
            this.label_PastaProcessados.Size = new System.Drawing.Size(361, 13);
            this.label_PastaProcessados.TabIndex = 8;
            this.label_PastaProcessados.Text = "Pasta para armazenar arquivo(s) de confirmação de registros processados.¹";
            // 
            // buttonSelecaoArquivo
            // 
            this.buttonSelecaoArquivo.Location = new System.Drawing.Point(758, 111);
            this.buttonSelecaoArquivo.Name = "buttonSelecaoArquivo";
            this.buttonSelecaoArquivo.Size = new System.Drawing.Size(24, 20);
            this.buttonSelecaoArquivo.TabIndex = 7;
            this.buttonSelecaoArquivo.Text = "...";
            this.buttonSelecaoArquivo.UseVisualStyleBackColor = true;
            this.buttonSelecaoArquivo.Click += new System.EventHandler(this.buttonSelecaoArquivo_Click);
            // 
            // textBoxPastaAProcessar
            // 
            this.textBoxPastaAProcessar.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPastaAProcessar.Enabled = false;
            this.textBoxPastaAProcessar.Location = new System.Drawing.Point(294, 111);
            this.textBoxPastaAProcessar.Name = "textBoxPastaAProcessar";
            this.textBoxPastaAProcessar.Size = new System.Drawing.Size(458, 20);
            this.textBoxPastaAProcessar.TabIndex = 6;
            // 
            // labelArquivo
            // 
            this.labelArquivo.AutoSize = true;
            this.labelArquivo.Location = new System.Drawing.Point(292, 96);
            this.labelArquivo.Name = "labelArquivo";
            this.labelArquivo.Size = new System.Drawing.Size(299, 13);
            this.labelArquivo.TabIndex = 5;
            this.labelArquivo.Text = "Pasta com o(s) arquivo(s) para efeutar confirmação do registro";
            // 
            // wizardPage_Info
            // 
            this.wizardPage_Info.AllowDrop = true;
            this.wizardPage_Info.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Info.Controls.Add(this.chkEsconderBoasVindas);
            this.wizardPage_Info.Controls.Add(this.pictureBox1);
            this.wizardPage_Info.Controls.Add(this.label1);
            this.wizardPage_Info.Controls.Add(this.label2);
            this.wizardPage_Info.Controls.Add(this.label3);
            this.wizardPage_Info.InteriorPage = false;
            this.wizardPage_Info.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_Info.Name = "wizardPage_Info";
            this.wizardPage_Info.Size = new System.Drawing.Size(1056, 484);
            this.wizardPage_Info.Style.BackColor = System.Drawing.Color.White;
            this.wizardPage_Info.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
            this.wizardPage_Info.TabIndex = 0;
            // 
            // chkEsconderBoasVindas
            // 
            this.chkEsconderBoasVindas.AutoSize = true;
            this.chkEsconderBoasVindas.BackColor = System.Drawing.Color.Transparent;
            this.chkEsconderBoasVindas.Checked = global::FenteDex.Admin.Transacoes.Properties.Settings.Default.WBaixaDeTitulos_EsconderBoasVindas;
            this.chkEsconderBoasVindas.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::FenteDex.Admin.Transacoes.Properties.Settings.Default, "WBaixaDeTitulos_EsconderBoasVindas", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkEsconderBoasVindas.Location = new System.Drawing.Point(213, 239);
            this.chkEsconderBoasVindas.Name = "chkEsconderBoasVindas";
            this.chkEsconderBoasVindas.Size = new System.Drawing.Size(172, 17);
            this.chkEsconderBoasVindas.TabIndex = 2;
            this.chkEsconderBoasVindas.Text = "&Não exibir esta tela novamente";
            this.chkEsconderBoasVindas.UseVisualStyleBackColor = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(201, 386);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F);
            this.label1.Location = new System.Drawing.Point(210, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(832, 66);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bem vindo ao Assistente de Confirmação de Registro de Título";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(210, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(831, 278);
            this.label2.TabIndex = 1;
            this.label2.Text = "Este assistente lhe guiará através do processo de confirmação com o banco os títulos que foram registrados da entidade de relacionamento do tipo cliente.";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(210, 461);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(200, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Para continuar, clique em Próximo.";
            // 
            // wizard1
            // 
            this.wizard1.BackButtonText = "< Anterior";
            this.wizard1.CancelButtonText = "Cancelar";
            this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.FinishButtonTabIndex = 3;
            this.wizard1.FinishButtonText = "Concluir";
            this.wizard1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BackColorGradientAngle = 90;
            this.wizard1.FooterStyle.BorderBottomWidth = 1;
            this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderLeftWidth = 1;
            this.wizard1.FooterStyle.BorderRightWidth = 1;
            this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderTopWidth = 1;
            this.wizard1.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.wizard1.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wizard1.HeaderImage")));
            this.wizard1.HeaderImageSize = new System.Drawing.Size(32, 32);
            this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.HeaderStyle.BorderBottomWidth = 1;
            this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.HeaderStyle.BorderLeftWidth = 1;
            this.wizard1.HeaderStyle.BorderRightWidth = 1;
            this.wizard1.HeaderStyle.BorderTopWidth = 1;
            this.wizard1.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.wizard1.HelpButtonText = "Ajuda";
            this.wizard1.HelpButtonVisible = false;
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.NextButtonText = "Próximo >";
            this.wizard1.Size = new System.Drawing.Size(1056, 530);
            this.wizard1.TabIndex = 4;
            this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizardPage_Info,
            this.wizardPage_Arquivo,
            this.wizardPage_Lista,
            this.wizardPage_Progress,
            this.wizardPage_Resumo});
            // 
            // wizardPage_Progress
            // 
            this.wizardPage_Progress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Progress.AntiAlias = false;
            this.wizardPage_Progress.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.wizardPage_Progress.Controls.Add(this.lblComunicado1);
            this.wizardPage_Progress.Controls.Add(this.lblComunicado);
            this.wizardPage_Progress.Controls.Add(this.lblIndividuais);
            this.wizardPage_Progress.Controls.Add(this.progressBarIndividuais);
            this.wizardPage_Progress.Controls.Add(this.lblTitulos);
            this.wizardPage_Progress.Controls.Add(this.progressBarTitulos);
            this.wizardPage_Progress.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Progress.Name = "wizardPage_Progress";
            this.wizardPage_Progress.PageDescription = "Progresso de Geração de Titulos";
            this.wizardPage_Progress.PageTitle = "Progresso";
            this.wizardPage_Progress.Size = new System.Drawing.Size(1042, 400);
            this.wizardPage_Progress.TabIndex = 8;
            this.wizardPage_Progress.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.WizardPage_Progress_AfterPageDisplayed);
            this.wizardPage_Progress.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardPage_Progress_NextButtonClick);
            // 
            // lblComunicado1
            // 
            this.lblComunicado1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComunicado1.ForeColor = System.Drawing.Color.Red;
            this.lblComunicado1.Location = new System.Drawing.Point(211, 287);
            this.lblComunicado1.Name = "lblComunicado1";
            this.lblComunicado1.Size = new System.Drawing.Size(605, 31);
            this.lblComunicado1.TabIndex = 22;
            this.lblComunicado1.Tag = "";
            this.lblComunicado1.Text = "DENTRO DE 1 MINUTO TENTAREMOS NOVAMENTE...";
            this.lblComunicado1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblComunicado1.Visible = false;
            // 
            // lblComunicado
            // 
            this.lblComunicado.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComunicado.ForeColor = System.Drawing.Color.Red;
            this.lblComunicado.Location = new System.Drawing.Point(211, 258);
            this.lblComunicado.Name = "lblComunicado";
            this.lblComunicado.Size = new System.Drawing.Size(605, 29);
            this.lblComunicado.TabIndex = 21;
            this.lblComunicado.Tag = "";
            this.lblComunicado.Text = "SEFAZ MUNICIPAL FORA DO AR AGUARDE!!!";
            this.lblComunicado.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblComunicado.Visible = false;
            // 
            // lblIndividuais
            // 
            this.lblIndividuais.Location = new System.Drawing.Point(211, 230);
            this.lblIndividuais.Name = "lblIndividuais";
            this.lblIndividuais.Size = new System.Drawing.Size(605, 13);
            this.lblIndividuais.TabIndex = 20;
            this.lblIndividuais.Tag = "";
            this.lblIndividuais.Text = "Documento";
            this.lblIndividuais.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBarIndividuais
            // 
            this.progressBarIndividuais.Location = new System.Drawing.Point(211, 172);
            this.progressBarIndividuais.Name = "progressBarIndividuais";
            this.progressBarIndividuais.Size = new System.Drawing.Size(605, 55);
            this.progressBarIndividuais.TabIndex = 19;
            // 
            // lblTitulos
            // 
            this.lblTitulos.Location = new System.Drawing.Point(211, 139);
            this.lblTitulos.Name = "lblTitulos";
            this.lblTitulos.Size = new System.Drawing.Size(605, 13);
            this.lblTitulos.TabIndex = 18;
            this.lblTitulos.Tag = "";
            this.lblTitulos.Text = "RazaoSocial (Cnpj)";
            this.lblTitulos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBarTitulos
            // 
            this.progressBarTitulos.Location = new System.Drawing.Point(211, 75);
            this.progressBarTitulos.Name = "progressBarTitulos";
            this.progressBarTitulos.Size = new System.Drawing.Size(605, 55);
            this.progressBarTitulos.TabIndex = 17;
            // 
            // cbContaBancaria
            // 
            this.cbContaBancaria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContaBancaria.Location = new System.Drawing.Point(295, 214);
            this.cbContaBancaria.Name = "cbContaBancaria";
            this.cbContaBancaria.Size = new System.Drawing.Size(457, 21);
            this.cbContaBancaria.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(292, 198);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(305, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Conta bancária (Default), caso cliente não tenha parametrizado";
            // 
            // WConfirmacaoDeRegistroDeTitulos_Auto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1056, 530);
            this.ControlBox = false;
            this.Controls.Add(this.wizard1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "WConfirmacaoDeRegistroDeTitulos_Auto";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "BaixaEmTitulos_Auto";
            this.Text = "Assistente de Confirmação de Registro de Títulos";
            this.Load += new System.EventHandler(this.WBaixaDeTitulos_Auto_Load);
            this.wizardPage_Resumo.ResumeLayout(false);
            this.wizardPage_Lista.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_Titulos)).EndInit();
            this.wizardPage_Arquivo.ResumeLayout(false);
            this.wizardPage_Arquivo.PerformLayout();
            this.wizardPage_Info.ResumeLayout(false);
            this.wizardPage_Info.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.wizard1.ResumeLayout(false);
            this.wizardPage_Progress.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private DevComponents.DotNetBar.WizardPage wizardPage_Resumo;
        private System.Windows.Forms.Label labelInfo_Concluir;
        private DevComponents.DotNetBar.WizardPage wizardPage_Lista;
        private Janus.Windows.GridEX.GridEX gridEX_Titulos;
        private DevComponents.DotNetBar.WizardPage wizardPage_Arquivo;
        private System.Windows.Forms.Button buttonSelecaoPastaProcessados;
        private System.Windows.Forms.TextBox textBoxPastaProcessados;
        private System.Windows.Forms.Label label_PastaProcessados;
        private System.Windows.Forms.Button buttonSelecaoArquivo;
        private System.Windows.Forms.TextBox textBoxPastaAProcessar;
        private System.Windows.Forms.Label labelArquivo;
        private DevComponents.DotNetBar.WizardPage wizardPage_Info;
        private System.Windows.Forms.CheckBox chkEsconderBoasVindas;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.Wizard wizard1;
        private DevComponents.DotNetBar.WizardPage wizardPage_Progress;
        private System.Windows.Forms.ProgressBar progressBarTitulos;
        private System.Windows.Forms.Label lblIndividuais;
        private System.Windows.Forms.ProgressBar progressBarIndividuais;
        private System.Windows.Forms.Label lblTitulos;
        private System.Windows.Forms.Label lblComunicado;
        private System.Windows.Forms.Label labelAguarde;
        private System.Windows.Forms.Label labelLinhas;
        private System.Windows.Forms.Label labelArquivos;
        private System.Windows.Forms.Label labelUltimoNFSe;
        private System.Windows.Forms.Label lblComunicado1;
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox cbContaBancaria;
        private System.Windows.Forms.Label label4;
    }
}
