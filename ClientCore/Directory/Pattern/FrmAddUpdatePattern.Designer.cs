using System;
using System.Windows.Forms;
using ClientCore.Properties;
namespace ClientCore.Directory.Pattern
{
    partial class FrmAddUpdatePattern
    {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUpdatePattern));
            ScView1 = new System.Windows.Forms.SplitContainer();
            GbTemplateSettings = new System.Windows.Forms.GroupBox();
            GbReciever = new System.Windows.Forms.GroupBox();
            ScReciever = new System.Windows.Forms.SplitContainer();
            TsMesReciever = new System.Windows.Forms.ToolStrip();
            TsbAddMesReciever = new System.Windows.Forms.ToolStripButton();
            TsbDeleteMesReciever = new System.Windows.Forms.ToolStripButton();
            TvReciever = new System.Windows.Forms.TreeView();
            ScTypeMessage = new System.Windows.Forms.SplitContainer();
            TxtTypeMessage = new System.Windows.Forms.TextBox();
            BtnTypeMessage = new System.Windows.Forms.Button();
            LblTypeMessage = new System.Windows.Forms.Label();
            CbIsReadOrder = new System.Windows.Forms.CheckBox();
            CbIsDelivOrder = new System.Windows.Forms.CheckBox();
            TxtPostLetters = new System.Windows.Forms.TextBox();
            LblPostLetters = new System.Windows.Forms.Label();
            TxtTopic = new System.Windows.Forms.TextBox();
            LblTopic = new System.Windows.Forms.Label();
            TxtStringDataPtr = new System.Windows.Forms.TextBox();
            LblStringDataPtr = new System.Windows.Forms.Label();
            TxtNotePtr = new System.Windows.Forms.TextBox();
            LblNotePtr = new System.Windows.Forms.Label();
            TxtNamePtr = new System.Windows.Forms.TextBox();
            LblNamePtr = new System.Windows.Forms.Label();
            BtnOk = new System.Windows.Forms.Button();
            BtnExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(ScView1)).BeginInit();
            ScView1.Panel1.SuspendLayout();
            ScView1.Panel2.SuspendLayout();
            ScView1.SuspendLayout();
            GbTemplateSettings.SuspendLayout();
            GbReciever.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ScReciever)).BeginInit();
            ScReciever.Panel1.SuspendLayout();
            ScReciever.Panel2.SuspendLayout();
            ScReciever.SuspendLayout();
            TsMesReciever.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ScTypeMessage)).BeginInit();
            ScTypeMessage.Panel1.SuspendLayout();
            ScTypeMessage.Panel2.SuspendLayout();
            ScTypeMessage.SuspendLayout();
            SuspendLayout();
            // 
            // ScView1
            // 
            ScView1.Dock = System.Windows.Forms.DockStyle.Fill;
            ScView1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            ScView1.Location = new System.Drawing.Point(0, 0);
            ScView1.Name = "ScView1";
            ScView1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScView1.Panel1
            // 
            ScView1.Panel1.Controls.Add(GbTemplateSettings);
            ScView1.Panel1.Controls.Add(TxtStringDataPtr);
            ScView1.Panel1.Controls.Add(LblStringDataPtr);
            ScView1.Panel1.Controls.Add(TxtNotePtr);
            ScView1.Panel1.Controls.Add(LblNotePtr);
            ScView1.Panel1.Controls.Add(TxtNamePtr);
            ScView1.Panel1.Controls.Add(LblNamePtr);
            // 
            // ScView1.Panel2
            // 
            ScView1.Panel2.Controls.Add(BtnOk);
            ScView1.Panel2.Controls.Add(BtnExit);
            ScView1.Size = new System.Drawing.Size(745, 482);
            ScView1.SplitterDistance = 449;
            ScView1.TabIndex = 0;
            // 
            // GbTemplateSettings
            // 
            GbTemplateSettings.Controls.Add(GbReciever);
            GbTemplateSettings.Controls.Add(ScTypeMessage);
            GbTemplateSettings.Controls.Add(LblTypeMessage);
            GbTemplateSettings.Controls.Add(CbIsReadOrder);
            GbTemplateSettings.Controls.Add(CbIsDelivOrder);
            GbTemplateSettings.Controls.Add(TxtPostLetters);
            GbTemplateSettings.Controls.Add(LblPostLetters);
            GbTemplateSettings.Controls.Add(TxtTopic);
            GbTemplateSettings.Controls.Add(LblTopic);
            GbTemplateSettings.Location = new System.Drawing.Point(8, 47);
            GbTemplateSettings.Name = "GbTemplateSettings";
            GbTemplateSettings.Size = new System.Drawing.Size(364, 396);
            GbTemplateSettings.TabIndex = 6;
            GbTemplateSettings.TabStop = false;
            GbTemplateSettings.Text = "Налаштування шаблону";
            // 
            // GbReciever
            // 
            GbReciever.Controls.Add(ScReciever);
            GbReciever.Location = new System.Drawing.Point(9, 206);
            GbReciever.Name = "GbReciever";
            GbReciever.Size = new System.Drawing.Size(349, 186);
            GbReciever.TabIndex = 81;
            GbReciever.TabStop = false;
            GbReciever.Text = "Одержувачі";
            // 
            // ScReciever
            // 
            ScReciever.Dock = System.Windows.Forms.DockStyle.Fill;
            ScReciever.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            ScReciever.Location = new System.Drawing.Point(3, 16);
            ScReciever.Name = "ScReciever";
            ScReciever.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScReciever.Panel1
            // 
            ScReciever.Panel1.Controls.Add(TsMesReciever);
            // 
            // ScReciever.Panel2
            // 
            ScReciever.Panel2.Controls.Add(TvReciever);
            ScReciever.Size = new System.Drawing.Size(343, 167);
            ScReciever.SplitterDistance = 26;
            ScReciever.TabIndex = 0;
            // 
            // TsMesReciever
            // 
            TsMesReciever.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { TsbAddMesReciever, TsbDeleteMesReciever });
            TsMesReciever.Location = new System.Drawing.Point(0, 0);
            TsMesReciever.Name = "TsMesReciever";
            TsMesReciever.Size = new System.Drawing.Size(343, 25);
            TsMesReciever.TabIndex = 3;
            TsMesReciever.Text = "toolStrip1";
            // 
            // TsbAddMesReciever
            // 
            TsbAddMesReciever.Image = Resources.plus;
            TsbAddMesReciever.ImageTransparentColor = System.Drawing.Color.Magenta;
            TsbAddMesReciever.Name = "TsbAddMesReciever";
            TsbAddMesReciever.Size = new System.Drawing.Size(66, 22);
            TsbAddMesReciever.Text = "Додати";
            TsbAddMesReciever.Click += new System.EventHandler(TsbAddMesReciever_Click);
            // 
            // TsbDeleteMesReciever
            // 
            TsbDeleteMesReciever.Image = Resources.delete16;
            TsbDeleteMesReciever.ImageTransparentColor = System.Drawing.Color.Magenta;
            TsbDeleteMesReciever.Name = "TsbDeleteMesReciever";
            TsbDeleteMesReciever.Size = new System.Drawing.Size(79, 22);
            TsbDeleteMesReciever.Text = "Видалити";
            TsbDeleteMesReciever.Click += new System.EventHandler(TsbDeleteMesReciever_Click);
            // 
            // TvReciever
            // 
            TvReciever.Dock = System.Windows.Forms.DockStyle.Fill;
            TvReciever.Location = new System.Drawing.Point(0, 0);
            TvReciever.Name = "TvReciever";
            TvReciever.ShowNodeToolTips = true;
            TvReciever.Size = new System.Drawing.Size(343, 137);
            TvReciever.TabIndex = 51;
            // 
            // ScTypeMessage
            // 
            ScTypeMessage.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            ScTypeMessage.IsSplitterFixed = true;
            ScTypeMessage.Location = new System.Drawing.Point(9, 133);
            ScTypeMessage.Name = "ScTypeMessage";
            // 
            // ScTypeMessage.Panel1
            // 
            ScTypeMessage.Panel1.Controls.Add(TxtTypeMessage);
            // 
            // ScTypeMessage.Panel2
            // 
            ScTypeMessage.Panel2.Controls.Add(BtnTypeMessage);
            ScTypeMessage.Size = new System.Drawing.Size(349, 21);
            ScTypeMessage.SplitterDistance = 309;
            ScTypeMessage.TabIndex = 80;
            // 
            // TxtTypeMessage
            // 
            TxtTypeMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            TxtTypeMessage.Location = new System.Drawing.Point(0, 0);
            TxtTypeMessage.Multiline = true;
            TxtTypeMessage.Name = "TxtTypeMessage";
            TxtTypeMessage.ReadOnly = true;
            TxtTypeMessage.Size = new System.Drawing.Size(309, 21);
            TxtTypeMessage.TabIndex = 49;
            // 
            // BtnTypeMessage
            // 
            BtnTypeMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            BtnTypeMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            BtnTypeMessage.Location = new System.Drawing.Point(0, 0);
            BtnTypeMessage.Name = "BtnTypeMessage";
            BtnTypeMessage.Size = new System.Drawing.Size(36, 21);
            BtnTypeMessage.TabIndex = 52;
            BtnTypeMessage.Text = "...";
            BtnTypeMessage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            BtnTypeMessage.UseVisualStyleBackColor = true;
            BtnTypeMessage.Click += new System.EventHandler(BtnTypeMessage_MouseClick);
            // 
            // LblTypeMessage
            // 
            LblTypeMessage.AutoSize = true;
            LblTypeMessage.Location = new System.Drawing.Point(6, 117);
            LblTypeMessage.Name = "LblTypeMessage";
            LblTypeMessage.Size = new System.Drawing.Size(45, 13);
            LblTypeMessage.TabIndex = 79;
            LblTypeMessage.Text = "Тип ЕД";
            // 
            // CbIsReadOrder
            // 
            CbIsReadOrder.AutoSize = true;
            CbIsReadOrder.Location = new System.Drawing.Point(9, 160);
            CbIsReadOrder.Name = "CbIsReadOrder";
            CbIsReadOrder.Size = new System.Drawing.Size(193, 17);
            CbIsReadOrder.TabIndex = 78;
            CbIsReadOrder.Text = "Підтвердження про перегляд ЕД";
            CbIsReadOrder.UseVisualStyleBackColor = true;
            CbIsReadOrder.CheckStateChanged += new System.EventHandler(CbIsReadOrder_CheckStateChanged);
            // 
            // CbIsDelivOrder
            // 
            CbIsDelivOrder.AutoSize = true;
            CbIsDelivOrder.Location = new System.Drawing.Point(9, 183);
            CbIsDelivOrder.Name = "CbIsDelivOrder";
            CbIsDelivOrder.Size = new System.Drawing.Size(192, 17);
            CbIsDelivOrder.TabIndex = 75;
            CbIsDelivOrder.Text = "Підтвердження про доставку ЕД";
            CbIsDelivOrder.UseVisualStyleBackColor = true;
            CbIsDelivOrder.CheckedChanged += new System.EventHandler(CbIsDelivOrder_CheckedChanged);
            // 
            // TxtPostLetters
            // 
            TxtPostLetters.Location = new System.Drawing.Point(9, 82);
            TxtPostLetters.Multiline = true;
            TxtPostLetters.Name = "TxtPostLetters";
            TxtPostLetters.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            TxtPostLetters.Size = new System.Drawing.Size(349, 32);
            TxtPostLetters.TabIndex = 5;
            TxtPostLetters.TextChanged += new System.EventHandler(TxtPostLetters_TextChanged);
            // 
            // LblPostLetters
            // 
            LblPostLetters.AutoSize = true;
            LblPostLetters.Location = new System.Drawing.Point(6, 66);
            LblPostLetters.Name = "LblPostLetters";
            LblPostLetters.Size = new System.Drawing.Size(79, 13);
            LblPostLetters.TabIndex = 4;
            LblPostLetters.Text = "Повідомлення";
            // 
            // TxtTopic
            // 
            TxtTopic.Location = new System.Drawing.Point(9, 31);
            TxtTopic.Multiline = true;
            TxtTopic.Name = "TxtTopic";
            TxtTopic.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            TxtTopic.Size = new System.Drawing.Size(349, 32);
            TxtTopic.TabIndex = 3;
            TxtTopic.TextChanged += new System.EventHandler(TxtTopic_TextChanged);
            // 
            // LblTopic
            // 
            LblTopic.AutoSize = true;
            LblTopic.Location = new System.Drawing.Point(6, 15);
            LblTopic.Name = "LblTopic";
            LblTopic.Size = new System.Drawing.Size(34, 13);
            LblTopic.TabIndex = 2;
            LblTopic.Text = "Тема";
            // 
            // TxtStringDataPtr
            // 
            TxtStringDataPtr.Location = new System.Drawing.Point(376, 85);
            TxtStringDataPtr.Multiline = true;
            TxtStringDataPtr.Name = "TxtStringDataPtr";
            TxtStringDataPtr.ReadOnly = true;
            TxtStringDataPtr.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            TxtStringDataPtr.Size = new System.Drawing.Size(364, 358);
            TxtStringDataPtr.TabIndex = 5;
            // 
            // LblStringDataPtr
            // 
            LblStringDataPtr.AutoSize = true;
            LblStringDataPtr.Location = new System.Drawing.Point(373, 69);
            LblStringDataPtr.Name = "LblStringDataPtr";
            LblStringDataPtr.Size = new System.Drawing.Size(104, 13);
            LblStringDataPtr.TabIndex = 4;
            LblStringDataPtr.Text = "Структура шаблону";
            // 
            // TxtNotePtr
            // 
            TxtNotePtr.Location = new System.Drawing.Point(376, 20);
            TxtNotePtr.Multiline = true;
            TxtNotePtr.Name = "TxtNotePtr";
            TxtNotePtr.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            TxtNotePtr.Size = new System.Drawing.Size(364, 46);
            TxtNotePtr.TabIndex = 3;
            // 
            // LblNotePtr
            // 
            LblNotePtr.AutoSize = true;
            LblNotePtr.Location = new System.Drawing.Point(373, 5);
            LblNotePtr.Name = "LblNotePtr";
            LblNotePtr.Size = new System.Drawing.Size(79, 13);
            LblNotePtr.TabIndex = 2;
            LblNotePtr.Text = "Опис шаблону";
            // 
            // TxtNamePtr
            // 
            TxtNamePtr.Location = new System.Drawing.Point(8, 21);
            TxtNamePtr.Name = "TxtNamePtr";
            TxtNamePtr.Size = new System.Drawing.Size(364, 20);
            TxtNamePtr.TabIndex = 1;
            // 
            // LblNamePtr
            // 
            LblNamePtr.AutoSize = true;
            LblNamePtr.Location = new System.Drawing.Point(5, 5);
            LblNamePtr.Name = "LblNamePtr";
            LblNamePtr.Size = new System.Drawing.Size(92, 13);
            LblNamePtr.TabIndex = 0;
            LblNamePtr.Text = "Назва шаблону *";
            // 
            // BtnOk
            // 
            BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            BtnOk.Location = new System.Drawing.Point(586, 3);
            BtnOk.Name = "BtnOk";
            BtnOk.Size = new System.Drawing.Size(75, 23);
            BtnOk.TabIndex = 1;
            BtnOk.Text = "Ок";
            BtnOk.UseVisualStyleBackColor = true;
            BtnOk.Click += new System.EventHandler(BtnOk_MouseClick);
            // 
            // BtnExit
            // 
            BtnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            BtnExit.Location = new System.Drawing.Point(667, 3);
            BtnExit.Name = "BtnExit";
            BtnExit.Size = new System.Drawing.Size(75, 23);
            BtnExit.TabIndex = 0;
            BtnExit.Text = "Вихід";
            BtnExit.UseVisualStyleBackColor = true;
            BtnExit.Click += new System.EventHandler(BtnExit_MouseClick);
            // 
            // FrmAddUpdatePattern
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(745, 482);
            Controls.Add(ScView1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmAddUpdatePattern";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Картка шаблону";
            ScView1.Panel1.ResumeLayout(false);
            ScView1.Panel1.PerformLayout();
            ScView1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(ScView1)).EndInit();
            ScView1.ResumeLayout(false);
            GbTemplateSettings.ResumeLayout(false);
            GbTemplateSettings.PerformLayout();
            GbReciever.ResumeLayout(false);
            ScReciever.Panel1.ResumeLayout(false);
            ScReciever.Panel1.PerformLayout();
            ScReciever.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(ScReciever)).EndInit();
            ScReciever.ResumeLayout(false);
            TsMesReciever.ResumeLayout(false);
            TsMesReciever.PerformLayout();
            ScTypeMessage.Panel1.ResumeLayout(false);
            ScTypeMessage.Panel1.PerformLayout();
            ScTypeMessage.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(ScTypeMessage)).EndInit();
            ScTypeMessage.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private SplitContainer ScView1;
        private Button BtnOk;
        private Button BtnExit;
        private TextBox TxtNamePtr;
        private Label LblNamePtr;
        private TextBox TxtNotePtr;
        private Label LblNotePtr;
        private TextBox TxtStringDataPtr;
        private Label LblStringDataPtr;
        private GroupBox GbTemplateSettings;
        private TextBox TxtTopic;
        private Label LblTopic;
        private TextBox TxtPostLetters;
        private Label LblPostLetters;
        private CheckBox CbIsDelivOrder;
        private CheckBox CbIsReadOrder;
        private SplitContainer ScTypeMessage;
        private TextBox TxtTypeMessage;
        private Button BtnTypeMessage;
        private Label LblTypeMessage;
        private GroupBox GbReciever;
        private SplitContainer ScReciever;
        private ToolStrip TsMesReciever;
        private ToolStripButton TsbAddMesReciever;
        private ToolStripButton TsbDeleteMesReciever;
        private TreeView TvReciever;
    }
}
