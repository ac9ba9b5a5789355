namespace DCTFWebFilesRename
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.status = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.caminhoBD = new System.Windows.Forms.TextBox();
            this.manterArquivoOriginal = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // status
            // 
            this.status.Font = new System.Drawing.Font("Tahoma", 12F);
            this.status.Location = new System.Drawing.Point(2, 20);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(564, 46);
            this.status.TabIndex = 0;
            this.status.Text = "Aguarde...";
            this.status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(177, 176);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(197, 39);
            this.button1.TabIndex = 1;
            this.button1.Text = "&Processar";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Caminho do Banco de Dados:";
            // 
            // caminhoBD
            // 
            this.caminhoBD.Location = new System.Drawing.Point(177, 72);
            this.caminhoBD.Name = "caminhoBD";
            this.caminhoBD.Size = new System.Drawing.Size(379, 23);
            this.caminhoBD.TabIndex = 3;
            // 
            // manterArquivoOriginal
            // 
            this.manterArquivoOriginal.AutoSize = true;
            this.manterArquivoOriginal.Location = new System.Drawing.Point(12, 135);
            this.manterArquivoOriginal.Name = "manterArquivoOriginal";
            this.manterArquivoOriginal.Size = new System.Drawing.Size(310, 19);
            this.manterArquivoOriginal.TabIndex = 4;
            this.manterArquivoOriginal.Text = "&Manter o arquivo original (não excluir após renomear)";
            this.manterArquivoOriginal.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(177, 98);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(349, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = @"Ex: localhost/3055:c:\\cytano\\cytano3000\\bd\\CYTANO.FDB";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 227);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.manterArquivoOriginal);
            this.Controls.Add(this.caminhoBD);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.status);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DECTFWeb Files Rename";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public Label status;
        private Button button1;
        private Label label1;
        public TextBox caminhoBD;
        public CheckBox manterArquivoOriginal;
        private Label label2;
    }
}
