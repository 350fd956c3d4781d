namespace FenteDex.Services.View.Backup;

partial class FrmCompany
{
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCompany));
        panel1 = new System.Windows.Forms.Panel();
        metroTile1 = new System.Windows.Forms.GroupBox();
        txtName = new System.Windows.Forms.TextBox();
        txtCnpj = new System.Windows.Forms.MaskedTextBox();
        Label2 = new System.Windows.Forms.Label();
        Label1 = new System.Windows.Forms.Label();
        btnOK = new System.Windows.Forms.Button();
        panel1.SuspendLayout();
        metroTile1.SuspendLayout();
        SuspendLayout();
        // 
        // panel1
        // 
        panel1.Controls.Add(metroTile1);
        panel1.Location = new System.Drawing.Point(13, 12);
        panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(384, 127);
        panel1.TabIndex = 0;
        // 
        // metroTile1
        // 
        metroTile1.Controls.Add(txtName);
        metroTile1.Controls.Add(txtCnpj);
        metroTile1.Controls.Add(Label2);
        metroTile1.Controls.Add(Label1);
        metroTile1.Location = new System.Drawing.Point(5, 2);
        metroTile1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        metroTile1.Name = "metroTile1";
        metroTile1.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        metroTile1.Size = new System.Drawing.Size(372, 121);
        metroTile1.TabIndex = 0;
        metroTile1.TabStop = false;
        metroTile1.Text = "Não foi possível localizar os dados no BeltaDex\r\nPreencha abaixo o Nome e CNPJ da Empresa";
        // 
        // txtName
        // 
        txtName.Location = new System.Drawing.Point(64, 55);
        txtName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        txtName.MaxLength = 50;
        txtName.Name = "txtName";
        txtName.Size = new System.Drawing.Size(294, 23);
        txtName.TabIndex = 4;
        // 
        // txtCnpj
        // 
        txtCnpj.Location = new System.Drawing.Point(64, 85);
        txtCnpj.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        txtCnpj.Mask = "##.###.###/####-##";
        txtCnpj.Name = "txtCnpj";
        txtCnpj.Size = new System.Drawing.Size(140, 23);
        txtCnpj.TabIndex = 3;
        txtCnpj.Leave += txtCnpj_Leave;
        // 
        // Label2
        // 
        Label2.AutoSize = true;
        Label2.Location = new System.Drawing.Point(4, 85);
        Label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        Label2.Name = "Label2";
        Label2.Size = new System.Drawing.Size(34, 15);
        Label2.TabIndex = 1;
        Label2.Text = "CNPJ";
        // 
        // Label1
        // 
        Label1.AutoSize = true;
        Label1.Location = new System.Drawing.Point(4, 55);
        Label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        Label1.Name = "Label1";
        Label1.Size = new System.Drawing.Size(40, 15);
        Label1.TabIndex = 0;
        Label1.Text = "Nome";
        // 
        // btnOK
        // 
        btnOK.Location = new System.Drawing.Point(302, 146);
        btnOK.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        btnOK.Name = "btnOK";
        btnOK.Size = new System.Drawing.Size(88, 27);
        btnOK.TabIndex = 1;
        btnOK.Text = "OK";
        btnOK.Click += btnOK_Click;
        // 
        // FrmCompany
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(403, 180);
        Controls.Add(btnOK);
        Controls.Add(panel1);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FrmCompany";
        Text = "Identificar a Empresa";
        FormClosing += Company_FormClosing;
        panel1.ResumeLayout(false);
        metroTile1.ResumeLayout(false);
        metroTile1.PerformLayout();
        ResumeLayout(false);
    }

    #endregion
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.GroupBox metroTile1;
    private System.Windows.Forms.Label Label2;
    private System.Windows.Forms.Label Label1;
    private System.Windows.Forms.TextBox txtName;
    private System.Windows.Forms.MaskedTextBox txtCnpj;
    private System.Windows.Forms.Button btnOK;
}
