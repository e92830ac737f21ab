namespace ClientCore
{
  partial class FrmAddUpdateStatusMessage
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUpdateStatusMessage));
      this.LblNameStatusMes = new System.Windows.Forms.Label();
      this.TxtNameStatusMes = new System.Windows.Forms.TextBox();
      this.BtnClose = new System.Windows.Forms.Button();
      this.BtnSave = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // LblNameStatusMes
      // 
      this.LblNameStatusMes.AutoSize = true;
      this.LblNameStatusMes.Location = new System.Drawing.Point(3, 9);
      this.LblNameStatusMes.Name = "LblNameStatusMes";
      this.LblNameStatusMes.Size = new System.Drawing.Size(41, 13);
      this.LblNameStatusMes.TabIndex = 29;
      this.LblNameStatusMes.Text = "Статус";
      // 
      // TxtNameStatusMes
      // 
      this.TxtNameStatusMes.Location = new System.Drawing.Point(3, 25);
      this.TxtNameStatusMes.Name = "TxtNameStatusMes";
      this.TxtNameStatusMes.Size = new System.Drawing.Size(269, 20);
      this.TxtNameStatusMes.TabIndex = 26;
      // 
      // BtnClose
      // 
      this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnClose.Location = new System.Drawing.Point(197, 59);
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
      this.BtnSave.Location = new System.Drawing.Point(116, 59);
      this.BtnSave.Name = "BtnSave";
      this.BtnSave.Size = new System.Drawing.Size(75, 23);
      this.BtnSave.TabIndex = 24;
      this.BtnSave.Text = "Зберегти";
      this.BtnSave.UseVisualStyleBackColor = true;
      this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
      // 
      // FrmAddUpdateStatusMessage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(283, 89);
      this.Controls.Add(this.LblNameStatusMes);
      this.Controls.Add(this.TxtNameStatusMes);
      this.Controls.Add(this.BtnClose);
      this.Controls.Add(this.BtnSave);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(291, 123);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(291, 123);
      this.Name = "FrmAddUpdateStatusMessage";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Картка статусу ЕД";
      this.Shown += new System.EventHandler(this.FrmAddUpdateStatusMessage_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label LblNameStatusMes;
    private System.Windows.Forms.TextBox TxtNameStatusMes;
    private System.Windows.Forms.Button BtnClose;
    private System.Windows.Forms.Button BtnSave;
  }
}
