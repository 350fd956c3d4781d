namespace FenteDex.Admin.Framework.UI.SeachForm
{
    partial class SeachForm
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
            Janus.Windows.GridEX.GridEXLayout gdPesquisa_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeachForm));
            this.gdPesquisa = new Janus.Windows.GridEX.GridEX();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gdPesquisa)).BeginInit();
            this.SuspendLayout();
            // 
            // gdPesquisa
            // 
            this.gdPesquisa.AllowCardSizing = false;
            this.gdPesquisa.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gdPesquisa.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gdPesquisa.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            gdPesquisa_DesignTimeLayout.LayoutString = resources.GetString("gdPesquisa_DesignTimeLayout.LayoutString");
            this.gdPesquisa.DesignTimeLayout = gdPesquisa_DesignTimeLayout;
            this.gdPesquisa.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.gdPesquisa.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.gdPesquisa.GroupByBoxVisible = false;
            this.gdPesquisa.Location = new System.Drawing.Point(0, 0);
            this.gdPesquisa.Name = "gdPesquisa";
            this.gdPesquisa.RecordNavigator = true;
            this.gdPesquisa.Size = new System.Drawing.Size(1008, 455);
            this.gdPesquisa.TabIndex = 11;
            this.gdPesquisa.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gdPesquisa.DoubleClick += new System.EventHandler(this.gdPesquisa_DoubleClick);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(841, 461);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelar.Location = new System.Drawing.Point(922, 461);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 23);
            this.btnCancelar.TabIndex = 13;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.button2_Click);
            // 
            // SeachForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new System.Drawing.Size(1009, 491);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gdPesquisa);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "SeachForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pesquisa...";
            this.Shown += new System.EventHandler(this.SeachForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.gdPesquisa)).EndInit();
            this.ResumeLayout(false);
        }

        private Janus.Windows.GridEX.GridEX gdPesquisa;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancelar;
    }
}
