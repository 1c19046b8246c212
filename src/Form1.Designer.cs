namespace WindowsFormsApplication1
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.LoadMap = new System.Windows.Forms.Button();
            this.openMap = new System.Windows.Forms.OpenFileDialog();
            this.LoadImage = new System.Windows.Forms.Button();
            this.openCustomImage = new System.Windows.Forms.OpenFileDialog();
            this.pictureMap = new System.Windows.Forms.PictureBox();
            this.pictureCustom = new System.Windows.Forms.PictureBox();
            this.OptionsBox = new System.Windows.Forms.GroupBox();
            this.BackupMapName = new System.Windows.Forms.TextBox();
            this.BackupOriginalMap = new System.Windows.Forms.CheckBox();
            this.BackupImageMap = new System.Windows.Forms.CheckBox();
            this.CompressionTrackBar = new System.Windows.Forms.TrackBar();
            this.numericCompression = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCustom)).BeginInit();
            this.OptionsBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CompressionTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCompression)).BeginInit();
            this.SuspendLayout();
            // 
            // LoadMap
            // 
            this.LoadMap.Location = new System.Drawing.Point(12, 12);
            this.LoadMap.Name = "LoadMap";
            this.LoadMap.Size = new System.Drawing.Size(75, 23);
            this.LoadMap.TabIndex = 0;
            this.LoadMap.Text = "Load map";
            this.LoadMap.UseVisualStyleBackColor = true;
            this.LoadMap.Click += new System.EventHandler(this.LoadMap_Click);
            // 
            // LoadImage
            // 
            this.LoadImage.Location = new System.Drawing.Point(413, 12);
            this.LoadImage.Name = "LoadImage";
            this.LoadImage.Size = new System.Drawing.Size(126, 23);
            this.LoadImage.TabIndex = 1;
            this.LoadImage.Text = "Load custom image";
            this.LoadImage.UseVisualStyleBackColor = true;
            this.LoadImage.Click += new System.EventHandler(this.LoadImage_Click);
            // 
            // openCustomImage
            // 
            this.openCustomImage.FileName = "openCustomImage";
            // 
            // pictureMap
            // 
            this.pictureMap.Image = ((System.Drawing.Image)(resources.GetObject("pictureMap.Image")));
            this.pictureMap.InitialImage = null;
            this.pictureMap.Location = new System.Drawing.Point(12, 50);
            this.pictureMap.Name = "pictureMap";
            this.pictureMap.Size = new System.Drawing.Size(256, 256);
            this.pictureMap.TabIndex = 2;
            this.pictureMap.TabStop = false;
            // 
            // pictureCustom
            // 
            this.pictureCustom.Image = ((System.Drawing.Image)(resources.GetObject("pictureCustom.Image")));
            this.pictureCustom.InitialImage = null;
            this.pictureCustom.Location = new System.Drawing.Point(283, 50);
            this.pictureCustom.Name = "pictureCustom";
            this.pictureCustom.Size = new System.Drawing.Size(256, 256);
            this.pictureCustom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureCustom.TabIndex = 3;
            this.pictureCustom.TabStop = false;
            this.pictureCustom.Click += new System.EventHandler(this.pictureCustom_Click);
            // 
            // OptionsBox
            // 
            this.OptionsBox.Controls.Add(this.label1);
            this.OptionsBox.Controls.Add(this.numericCompression);
            this.OptionsBox.Controls.Add(this.CompressionTrackBar);
            this.OptionsBox.Controls.Add(this.BackupMapName);
            this.OptionsBox.Controls.Add(this.BackupOriginalMap);
            this.OptionsBox.Controls.Add(this.BackupImageMap);
            this.OptionsBox.Location = new System.Drawing.Point(14, 312);
            this.OptionsBox.Name = "OptionsBox";
            this.OptionsBox.Size = new System.Drawing.Size(524, 108);
            this.OptionsBox.TabIndex = 4;
            this.OptionsBox.TabStop = false;
            this.OptionsBox.Text = "Options";
            // 
            // BackupMapName
            // 
            this.BackupMapName.Location = new System.Drawing.Point(14, 75);
            this.BackupMapName.Name = "BackupMapName";
            this.BackupMapName.Size = new System.Drawing.Size(146, 20);
            this.BackupMapName.TabIndex = 2;
            this.BackupMapName.Text = "CusThumb-";
            this.BackupMapName.WordWrap = false;
            // 
            // BackupOriginalMap
            // 
            this.BackupOriginalMap.AutoSize = true;
            this.BackupOriginalMap.Checked = true;
            this.BackupOriginalMap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BackupOriginalMap.Location = new System.Drawing.Point(14, 52);
            this.BackupOriginalMap.Name = "BackupOriginalMap";
            this.BackupOriginalMap.Size = new System.Drawing.Size(204, 17);
            this.BackupOriginalMap.TabIndex = 1;
            this.BackupOriginalMap.Text = "Backup original map on customization";
            this.BackupOriginalMap.UseVisualStyleBackColor = true;
            // 
            // BackupImageMap
            // 
            this.BackupImageMap.AutoSize = true;
            this.BackupImageMap.Checked = true;
            this.BackupImageMap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BackupImageMap.Location = new System.Drawing.Point(14, 31);
            this.BackupImageMap.Name = "BackupImageMap";
            this.BackupImageMap.Size = new System.Drawing.Size(226, 17);
            this.BackupImageMap.TabIndex = 0;
            this.BackupImageMap.Text = "Backup original thumbnail on map opening";
            this.BackupImageMap.UseVisualStyleBackColor = true;
            // 
            // CompressionTrackBar
            // 
            this.CompressionTrackBar.Location = new System.Drawing.Point(269, 31);
            this.CompressionTrackBar.Maximum = 100;
            this.CompressionTrackBar.Minimum = 1;
            this.CompressionTrackBar.Name = "CompressionTrackBar";
            this.CompressionTrackBar.Size = new System.Drawing.Size(204, 45);
            this.CompressionTrackBar.TabIndex = 3;
            this.CompressionTrackBar.TickFrequency = 5;
            this.CompressionTrackBar.Value = 65;
            this.CompressionTrackBar.Scroll += new System.EventHandler(this.CompressionTrackBar_Scroll);
            // 
            // numericCompression
            // 
            this.numericCompression.Location = new System.Drawing.Point(474, 31);
            this.numericCompression.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericCompression.Name = "numericCompression";
            this.numericCompression.Size = new System.Drawing.Size(44, 20);
            this.numericCompression.TabIndex = 4;
            this.numericCompression.Value = new decimal(new int[] {
            65,
            0,
            0,
            0});
            this.numericCompression.ValueChanged += new System.EventHandler(this.numericCompression_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(266, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "JPEG Compression";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 429);
            this.Controls.Add(this.OptionsBox);
            this.Controls.Add(this.pictureCustom);
            this.Controls.Add(this.pictureMap);
            this.Controls.Add(this.LoadImage);
            this.Controls.Add(this.LoadMap);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CusThumb for TMUF, TMNF and TM²";
            ((System.ComponentModel.ISupportInitialize)(this.pictureMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCustom)).EndInit();
            this.OptionsBox.ResumeLayout(false);
            this.OptionsBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CompressionTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCompression)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button LoadMap;
        private System.Windows.Forms.OpenFileDialog openMap;
        private System.Windows.Forms.Button LoadImage;
        private System.Windows.Forms.OpenFileDialog openCustomImage;
        private System.Windows.Forms.PictureBox pictureMap;
        private System.Windows.Forms.PictureBox pictureCustom;
        private System.Windows.Forms.GroupBox OptionsBox;
        private System.Windows.Forms.TextBox BackupMapName;
        private System.Windows.Forms.CheckBox BackupOriginalMap;
        private System.Windows.Forms.CheckBox BackupImageMap;
        private System.Windows.Forms.TrackBar CompressionTrackBar;
        private System.Windows.Forms.NumericUpDown numericCompression;
        private System.Windows.Forms.Label label1;
    }
}
