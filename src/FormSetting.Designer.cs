namespace midibind
{
	partial class FormSetting
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxDevice = new System.Windows.Forms.ComboBox();
			this.comboBoxScript = new System.Windows.Forms.ComboBox();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.textBoxLog = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// comboBoxDevice
			// 
			this.comboBoxDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDevice.Location = new System.Drawing.Point( 12 , 12 );
			this.comboBoxDevice.Name = "comboBoxDevice";
			this.comboBoxDevice.Size = new System.Drawing.Size( 360 , 20 );
			this.comboBoxDevice.TabIndex = 0;
			this.comboBoxDevice.SelectedIndexChanged += new System.EventHandler( this.comboBoxDevice_SelectedIndexChanged );
			// 
			// comboBoxScript
			// 
			this.comboBoxScript.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxScript.Location = new System.Drawing.Point( 12 , 40 );
			this.comboBoxScript.Name = "comboBoxScript";
			this.comboBoxScript.Size = new System.Drawing.Size( 279 , 20 );
			this.comboBoxScript.TabIndex = 1;
			this.comboBoxScript.SelectedIndexChanged += new System.EventHandler( this.comboBoxScript_SelectedIndexChanged );
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.Location = new System.Drawing.Point( 297 , 38 );
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size( 75 , 23 );
			this.buttonUpdate.TabIndex = 2;
			this.buttonUpdate.Text = "更新";
			this.buttonUpdate.UseVisualStyleBackColor = true;
			this.buttonUpdate.Click += new System.EventHandler( this.buttonUpdate_Click );
			// 
			// textBoxLog
			// 
			this.textBoxLog.Location = new System.Drawing.Point( 12 , 68 );
			this.textBoxLog.Multiline = true;
			this.textBoxLog.Name = "textBoxLog";
			this.textBoxLog.ReadOnly = true;
			this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxLog.Size = new System.Drawing.Size( 360 , 181 );
			this.textBoxLog.TabIndex = 3;
			// 
			// FormSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 384 , 261 );
			this.Controls.Add( this.comboBoxDevice );
			this.Controls.Add( this.comboBoxScript );
			this.Controls.Add( this.buttonUpdate );
			this.Controls.Add( this.textBoxLog );
			this.Name = "FormSetting";
			this.Text = "midibind";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.FormSetting_FormClosed );
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ComboBox comboBoxDevice;
		private System.Windows.Forms.ComboBox comboBoxScript;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.TextBox textBoxLog;
	}
}
