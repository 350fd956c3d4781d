/*
 * Shows a dialog listing the databases that TreatmentsDatabase.GetDatabaseList returns for the
 * server and credentials given to the constructor, and exposes the ones the user checks as a
 * single string. The constructor stores the server values right after InitializeComponent, before
 * the Load event that fills the list runs. The Selecionar button only closes the form, and the
 * checked items are then read through SelectedDatabaseValue.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using FenteDex.Services.Backup.Communication;

namespace FenteDex.Services.View.Backup;

public class FrmDatabaseList : Form
{
    private TreatmentsDatabase _treatDB;

    private System.ComponentModel.IContainer components;

    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="server">Diretório do Servidor</param>
    /// <param name="user">Usuário</param>
    /// <param name="pass">Senha</param>
    public FrmDatabaseList(string server, string user, string pass)
    {
        InitializeComponent();
        _treatDB = new TreatmentsDatabase();
        NameServer = server;
        UserServer = user;
        PassServer = pass;
    }

    private string NameServer { get; }

    private string UserServer { get; }

    private string PassServer { get; }

    /// <summary>
    ///     Obtem os dados selecionados separados com ;
    /// </summary>
    public string SelectedDatabaseValue
    {
        get
        {
            // Each checked item is followed by ";". For example, checking "a" and "b" gives
            // "a;b;", and checking nothing gives an empty string.
            var stbItens = new StringBuilder();
            foreach (var item in chklstDatabase.CheckedItems)
            {
                stbItens.Append(item);
                stbItens.Append(";");
            }

            return stbItens.ToString();
        }
    }


    /// <summary>
    ///     Botão Selecionar, fecha o formulário
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void button1_Click(object sender, EventArgs e)
    {
        Close();
    }


    /// <summary>
    ///     Load, obtem os dados do servidor
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DatabaseList_Load(object sender, EventArgs e)
    {
        // Suspends repainting so the list is drawn once, after all items have been added.
        chklstDatabase.BeginUpdate();
        // Uses the server, user and password captured in the constructor.
        foreach (var item in _treatDB.GetDatabaseList(NameServer, UserServer, PassServer))
            chklstDatabase.Items.Add(item);
        chklstDatabase.EndUpdate();
    }

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing) components?.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(FrmDatabaseList));
        metroTile1 = new System.Windows.Forms.GroupBox();
        button1 = new System.Windows.Forms.Button();
        chklstDatabase = new System.Windows.Forms.CheckedListBox();
        metroTile1.SuspendLayout();
        SuspendLayout();
        // 
        // metroTile1
        // 
        metroTile1.Controls.Add(button1);
        metroTile1.Controls.Add(chklstDatabase);
        metroTile1.Location = new System.Drawing.Point(13, 12);
        metroTile1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        metroTile1.Name = "metroTile1";
        metroTile1.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        metroTile1.Size = new System.Drawing.Size(363, 376);
        metroTile1.TabIndex = 0;
        metroTile1.TabStop = false;
        metroTile1.Text = "Selecione o Banco de Dados";
        // 
        // button1
        // 
        button1.Location = new System.Drawing.Point(255, 342);
        button1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        button1.Name = "button1";
        button1.Size = new System.Drawing.Size(88, 27);
        button1.TabIndex = 1;
        button1.Text = "Selecionar";
        button1.UseVisualStyleBackColor = true;
        button1.Click += button1_Click;
        // 
        // chklstDatabase
        // 
        chklstDatabase.FormattingEnabled = true;
        chklstDatabase.Location = new System.Drawing.Point(18, 35);
        chklstDatabase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        chklstDatabase.Name = "chklstDatabase";
        chklstDatabase.Size = new System.Drawing.Size(326, 292);
        chklstDatabase.TabIndex = 0;
        // 
        // FrmDatabaseList
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(386, 397);
        Controls.Add(metroTile1);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FrmDatabaseList";
        Text = "Lista de Banco de Dados";
        Load += DatabaseList_Load;
        metroTile1.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion
    private System.Windows.Forms.CheckedListBox chklstDatabase;

    private System.Windows.Forms.Button button1;

    private System.Windows.Forms.GroupBox metroTile1;
}
