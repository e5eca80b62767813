namespace WindowsGame20110420
{
    partial class FormSetup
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
            this.Start = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonWindow = new System.Windows.Forms.RadioButton();
            this.radioButtonFullscreen = new System.Windows.Forms.RadioButton();
            this.groupBoxResolution = new System.Windows.Forms.GroupBox();
            this.radioButton640 = new System.Windows.Forms.RadioButton();
            this.radioButton800 = new System.Windows.Forms.RadioButton();
            this.radioButton1024 = new System.Windows.Forms.RadioButton();
            this.radioButton1280 = new System.Windows.Forms.RadioButton();
            this.radioButton1600 = new System.Windows.Forms.RadioButton();
            this.radioButton1920 = new System.Windows.Forms.RadioButton();
            this.radioButtonDefRes = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBoxResolution.SuspendLayout();
            this.SuspendLayout();
            // 
            // Start
            // 
            this.Start.Location = new System.Drawing.Point(154, 94);
            this.Start.Name = "Start";
            this.Start.Size = new System.Drawing.Size(136, 24);
            this.Start.TabIndex = 0;
            this.Start.Text = "Start";
            this.Start.UseVisualStyleBackColor = true;
            this.Start.Click += new System.EventHandler(this.Start_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.Location = new System.Drawing.Point(154, 124);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(136, 23);
            this.buttonExit.TabIndex = 1;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonFullscreen);
            this.groupBox1.Controls.Add(this.radioButtonWindow);
            this.groupBox1.Location = new System.Drawing.Point(154, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(136, 76);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Window";
            // 
            // radioButtonWindow
            // 
            this.radioButtonWindow.AutoSize = true;
            this.radioButtonWindow.Checked = true;
            this.radioButtonWindow.Location = new System.Drawing.Point(7, 20);
            this.radioButtonWindow.Name = "radioButtonWindow";
            this.radioButtonWindow.Size = new System.Drawing.Size(64, 17);
            this.radioButtonWindow.TabIndex = 0;
            this.radioButtonWindow.TabStop = true;
            this.radioButtonWindow.Text = "Window";
            this.radioButtonWindow.UseVisualStyleBackColor = true;
            // 
            // radioButtonFullscreen
            // 
            this.radioButtonFullscreen.AutoSize = true;
            this.radioButtonFullscreen.Location = new System.Drawing.Point(7, 44);
            this.radioButtonFullscreen.Name = "radioButtonFullscreen";
            this.radioButtonFullscreen.Size = new System.Drawing.Size(73, 17);
            this.radioButtonFullscreen.TabIndex = 1;
            this.radioButtonFullscreen.Text = "Fullscreen";
            this.radioButtonFullscreen.UseVisualStyleBackColor = true;
            // 
            // groupBoxResolution
            // 
            this.groupBoxResolution.Controls.Add(this.radioButtonDefRes);
            this.groupBoxResolution.Controls.Add(this.radioButton1920);
            this.groupBoxResolution.Controls.Add(this.radioButton1600);
            this.groupBoxResolution.Controls.Add(this.radioButton1280);
            this.groupBoxResolution.Controls.Add(this.radioButton1024);
            this.groupBoxResolution.Controls.Add(this.radioButton800);
            this.groupBoxResolution.Controls.Add(this.radioButton640);
            this.groupBoxResolution.Location = new System.Drawing.Point(12, 12);
            this.groupBoxResolution.Name = "groupBoxResolution";
            this.groupBoxResolution.Size = new System.Drawing.Size(136, 183);
            this.groupBoxResolution.TabIndex = 3;
            this.groupBoxResolution.TabStop = false;
            this.groupBoxResolution.Text = "Resolution";
            // 
            // radioButton640
            // 
            this.radioButton640.AutoSize = true;
            this.radioButton640.Location = new System.Drawing.Point(6, 42);
            this.radioButton640.Name = "radioButton640";
            this.radioButton640.Size = new System.Drawing.Size(66, 17);
            this.radioButton640.TabIndex = 0;
            this.radioButton640.Text = "640x480";
            this.radioButton640.UseVisualStyleBackColor = true;
            // 
            // radioButton800
            // 
            this.radioButton800.AutoSize = true;
            this.radioButton800.Location = new System.Drawing.Point(6, 65);
            this.radioButton800.Name = "radioButton800";
            this.radioButton800.Size = new System.Drawing.Size(66, 17);
            this.radioButton800.TabIndex = 1;
            this.radioButton800.Text = "800x600";
            this.radioButton800.UseVisualStyleBackColor = true;
            // 
            // radioButton1024
            // 
            this.radioButton1024.AutoSize = true;
            this.radioButton1024.Location = new System.Drawing.Point(6, 88);
            this.radioButton1024.Name = "radioButton1024";
            this.radioButton1024.Size = new System.Drawing.Size(72, 17);
            this.radioButton1024.TabIndex = 2;
            this.radioButton1024.Text = "1024x768";
            this.radioButton1024.UseVisualStyleBackColor = true;
            // 
            // radioButton1280
            // 
            this.radioButton1280.AutoSize = true;
            this.radioButton1280.Location = new System.Drawing.Point(6, 111);
            this.radioButton1280.Name = "radioButton1280";
            this.radioButton1280.Size = new System.Drawing.Size(78, 17);
            this.radioButton1280.TabIndex = 3;
            this.radioButton1280.Text = "1280x1024";
            this.radioButton1280.UseVisualStyleBackColor = true;
            // 
            // radioButton1600
            // 
            this.radioButton1600.AutoSize = true;
            this.radioButton1600.Location = new System.Drawing.Point(6, 134);
            this.radioButton1600.Name = "radioButton1600";
            this.radioButton1600.Size = new System.Drawing.Size(72, 17);
            this.radioButton1600.TabIndex = 4;
            this.radioButton1600.Text = "1600x900";
            this.radioButton1600.UseVisualStyleBackColor = true;
            // 
            // radioButton1920
            // 
            this.radioButton1920.AutoSize = true;
            this.radioButton1920.Location = new System.Drawing.Point(6, 157);
            this.radioButton1920.Name = "radioButton1920";
            this.radioButton1920.Size = new System.Drawing.Size(78, 17);
            this.radioButton1920.TabIndex = 5;
            this.radioButton1920.Text = "1920x1080";
            this.radioButton1920.UseVisualStyleBackColor = true;
            // 
            // radioButtonDefRes
            // 
            this.radioButtonDefRes.AutoSize = true;
            this.radioButtonDefRes.Checked = true;
            this.radioButtonDefRes.Location = new System.Drawing.Point(6, 19);
            this.radioButtonDefRes.Name = "radioButtonDefRes";
            this.radioButtonDefRes.Size = new System.Drawing.Size(59, 17);
            this.radioButtonDefRes.TabIndex = 6;
            this.radioButtonDefRes.TabStop = true;
            this.radioButtonDefRes.Text = "Default";
            this.radioButtonDefRes.UseVisualStyleBackColor = true;
            // 
            // FormSetup
            // 
            this.AcceptButton = this.Start;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonExit;
            this.ClientSize = new System.Drawing.Size(303, 208);
            this.Controls.Add(this.groupBoxResolution);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.Start);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormSetup";
            this.Text = "Setup";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxResolution.ResumeLayout(false);
            this.groupBoxResolution.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button Start;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonFullscreen;
        private System.Windows.Forms.RadioButton radioButtonWindow;
        private System.Windows.Forms.GroupBox groupBoxResolution;
        private System.Windows.Forms.RadioButton radioButton1920;
        private System.Windows.Forms.RadioButton radioButton1600;
        private System.Windows.Forms.RadioButton radioButton1280;
        private System.Windows.Forms.RadioButton radioButton1024;
        private System.Windows.Forms.RadioButton radioButton800;
        private System.Windows.Forms.RadioButton radioButton640;
        private System.Windows.Forms.RadioButton radioButtonDefRes;
    }
}
