namespace ClientCore
{
  partial class FrmAddUpdateTypeMessage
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUpdateTypeMessage));
      this.LblNameTypeMes = new System.Windows.Forms.Label();
      this.TxtNameTypeMes = new System.Windows.Forms.TextBox();
      this.BtnClose = new System.Windows.Forms.Button();
      this.BtnSave = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // LblNameTypeMes
      // 
      this.LblNameTypeMes.AutoSize = true;
      this.LblNameTypeMes.Location = new System.Drawing.Point(3, 9);
      this.LblNameTypeMes.Name = "LblNameTypeMes";
      this.LblNameTypeMes.Size = new System.Drawing.Size(45, 13);
      this.LblNameTypeMes.TabIndex = 29;
      this.LblNameTypeMes.Text = "Тип ЕД";
      // 
      // TxtNameTypeMes
      // 
      this.TxtNameTypeMes.Location = new System.Drawing.Point(3, 25);
      this.TxtNameTypeMes.Name = "TxtNameTypeMes";
      this.TxtNameTypeMes.Size = new System.Drawing.Size(269, 20);
      this.TxtNameTypeMes.TabIndex = 26;
      // 
      // BtnClose
      // 
      this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnClose.Location = new System.Drawing.Point(197, 60);
      this.BtnClose.Name = "BtnClose";
      this.BtnClose.Size = new System.Drawing.Size(75, 23);
      this.BtnClose.TabIndex = 25;
      this.BtnClose.Text = "Вихід";
      this.BtnClose.UseVisualStyleBackColor = true;
      this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
      // 
      // BtnSave
      // 
      this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnSave.Location = new System.Drawing.Point(116, 60);
      this.BtnSave.Name = "BtnSave";
      this.BtnSave.Size = new System.Drawing.Size(75, 23);
      this.BtnSave.TabIndex = 24;
      this.BtnSave.Text = "Зберегти";
      this.BtnSave.UseVisualStyleBackColor = true;
      this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
      // 
      // FrmAddUpdateTypeMessage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(275, 86);
      this.Controls.Add(this.LblNameTypeMes);
      this.Controls.Add(this.TxtNameTypeMes);
      this.Controls.Add(this.BtnClose);
      this.Controls.Add(this.BtnSave);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(291, 124);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(291, 124);
      this.Name = "FrmAddUpdateTypeMessage";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Картка тип ЕД";
      this.Shown += new System.EventHandler(this.FrmAddUpdateTypeMessage_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label LblNameTypeMes;
    private System.Windows.Forms.TextBox TxtNameTypeMes;
    private System.Windows.Forms.Button BtnClose;
    private System.Windows.Forms.Button BtnSave;
  }
}
