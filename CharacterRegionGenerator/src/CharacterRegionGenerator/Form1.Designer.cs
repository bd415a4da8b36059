namespace CharacterRegionGenerator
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
            this.txtDialoguePath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOpenDialogue = new System.Windows.Forms.Button();
            this.btnOpenMisctext = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMiscPath = new System.Windows.Forms.TextBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtDialoguePath
            // 
            this.txtDialoguePath.Location = new System.Drawing.Point(76, 21);
            this.txtDialoguePath.Name = "txtDialoguePath";
            this.txtDialoguePath.Size = new System.Drawing.Size(354, 20);
            this.txtDialoguePath.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Dialogues:";
            // 
            // btnOpenDialogue
            // 
            this.btnOpenDialogue.Location = new System.Drawing.Point(437, 21);
            this.btnOpenDialogue.Name = "btnOpenDialogue";
            this.btnOpenDialogue.Size = new System.Drawing.Size(24, 20);
            this.btnOpenDialogue.TabIndex = 2;
            this.btnOpenDialogue.Text = "...";
            this.btnOpenDialogue.UseVisualStyleBackColor = true;
            this.btnOpenDialogue.Click += new System.EventHandler(this.btnOpenDialogue_Click);
            // 
            // btnOpenMisctext
            // 
            this.btnOpenMisctext.Location = new System.Drawing.Point(437, 47);
            this.btnOpenMisctext.Name = "btnOpenMisctext";
            this.btnOpenMisctext.Size = new System.Drawing.Size(24, 20);
            this.btnOpenMisctext.TabIndex = 5;
            this.btnOpenMisctext.Text = "...";
            this.btnOpenMisctext.UseVisualStyleBackColor = true;
            this.btnOpenMisctext.Click += new System.EventHandler(this.btnOpenMisctext_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "MiscTexts:";
            // 
            // txtMiscPath
            // 
            this.txtMiscPath.Location = new System.Drawing.Point(76, 47);
            this.txtMiscPath.Name = "txtMiscPath";
            this.txtMiscPath.Size = new System.Drawing.Size(354, 20);
            this.txtMiscPath.TabIndex = 3;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(328, 76);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(102, 23);
            this.btnCreate.TabIndex = 6;
            this.btnCreate.Text = "Create Regions";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 111);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnOpenMisctext);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMiscPath);
            this.Controls.Add(this.btnOpenDialogue);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtDialoguePath);
            this.Name = "Form1";
            this.Text = "Character Region Generator";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.TextBox txtDialoguePath;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOpenDialogue;
		private System.Windows.Forms.Button btnOpenMisctext;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtMiscPath;
		private System.Windows.Forms.Button btnCreate;
    }
}
