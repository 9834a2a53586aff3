namespace ReceivingServer
{
    partial class Subscriber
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
            this.cmdSub = new System.Windows.Forms.Button();
            this.cmdUnsub = new System.Windows.Forms.Button();
            this.cmdRenew = new System.Windows.Forms.Button();
            this.cmdGetStatus = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cmdSub
            // 
            this.cmdSub.Location = new System.Drawing.Point(29, 31);
            this.cmdSub.Name = "cmdSub";
            this.cmdSub.Size = new System.Drawing.Size(75, 23);
            this.cmdSub.TabIndex = 0;
            this.cmdSub.Text = "Subscribe";
            this.cmdSub.UseVisualStyleBackColor = true;
            this.cmdSub.Click += new System.EventHandler(this.cmdSub_Click);
            // 
            // cmdUnsub
            // 
            this.cmdUnsub.Location = new System.Drawing.Point(125, 31);
            this.cmdUnsub.Name = "cmdUnsub";
            this.cmdUnsub.Size = new System.Drawing.Size(75, 23);
            this.cmdUnsub.TabIndex = 1;
            this.cmdUnsub.Text = "Unsubscribe";
            this.cmdUnsub.UseVisualStyleBackColor = true;
            this.cmdUnsub.Click += new System.EventHandler(this.cmdUnsub_Click);
            // 
            // cmdRenew
            // 
            this.cmdRenew.Location = new System.Drawing.Point(317, 31);
            this.cmdRenew.Name = "cmdRenew";
            this.cmdRenew.Size = new System.Drawing.Size(75, 23);
            this.cmdRenew.TabIndex = 2;
            this.cmdRenew.Text = "Renew";
            this.cmdRenew.UseVisualStyleBackColor = true;
            this.cmdRenew.Click += new System.EventHandler(this.cmdRenew_Click);
            // 
            // cmdGetStatus
            // 
            this.cmdGetStatus.Location = new System.Drawing.Point(221, 31);
            this.cmdGetStatus.Name = "cmdGetStatus";
            this.cmdGetStatus.Size = new System.Drawing.Size(75, 23);
            this.cmdGetStatus.TabIndex = 3;
            this.cmdGetStatus.Text = "Get status";
            this.cmdGetStatus.UseVisualStyleBackColor = true;
            this.cmdGetStatus.Click += new System.EventHandler(this.cmdGetStatus_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(29, 60);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOutput.Size = new System.Drawing.Size(363, 338);
            this.txtOutput.TabIndex = 4;
            // 
            // Subscriber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 410);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.cmdGetStatus);
            this.Controls.Add(this.cmdRenew);
            this.Controls.Add(this.cmdUnsub);
            this.Controls.Add(this.cmdSub);
            this.Name = "Subscriber";
            this.Text = "Local server";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdSub;
        private System.Windows.Forms.Button cmdUnsub;
        private System.Windows.Forms.Button cmdRenew;
        private System.Windows.Forms.Button cmdGetStatus;
        private System.Windows.Forms.TextBox txtOutput;
    }
}
