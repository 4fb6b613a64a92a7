namespace MEdiaSpaceOffice
{
    partial class OfficeWindow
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfficeWindow));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblPeeking = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblMotionTrigger = new System.Windows.Forms.ToolStripStatusLabel();
            this.ddlMonitors = new System.Windows.Forms.ToolStripDropDownButton();
            this.miDictionary = new System.Windows.Forms.ToolStripMenuItem();
            this.miPhidgets = new System.Windows.Forms.ToolStripMenuItem();
            this.simulateMotionTriggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doorTriggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pbMotionTrigger = new System.Windows.Forms.ToolStripProgressBar();
            this.txtChatInput = new System.Windows.Forms.TextBox();
            this.tmrMotionTimeout = new System.Windows.Forms.Timer(this.components);
            this.txtChatOutput = new System.Windows.Forms.RichTextBox();
            this.pnlVideo = new System.Windows.Forms.Panel();
            this.pbOutgoing = new System.Windows.Forms.PictureBox();
            this.pbIncoming = new System.Windows.Forms.PictureBox();
            this.btnDoorbell = new System.Windows.Forms.Button();
            this.btnConfig = new System.Windows.Forms.Button();
            this.btnPhone = new System.Windows.Forms.Button();
            this.btnDocument = new System.Windows.Forms.Button();
            this.tmrPeekTimeout = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.pnlVideo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOutgoing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIncoming)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.lblStatus,
            this.lblPeeking,
            this.lblMotionTrigger,
            this.ddlMonitors,
            this.pbMotionTrigger});
            this.statusStrip1.Location = new System.Drawing.Point(0, 614);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(695, 25);
            this.statusStrip1.TabIndex = 17;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(128, 20);
            this.toolStripStatusLabel1.Text = "Machine Information:";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(389, 20);
            this.lblStatus.Spring = true;
            this.lblStatus.Text = "Connecting...";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPeeking
            // 
            this.lblPeeking.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblPeeking.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.lblPeeking.ForeColor = System.Drawing.Color.Fuchsia;
            this.lblPeeking.Name = "lblPeeking";
            this.lblPeeking.Size = new System.Drawing.Size(68, 23);
            this.lblPeeking.Text = "Peeking";
            this.lblPeeking.Visible = false;
            // 
            // lblMotionTrigger
            // 
            this.lblMotionTrigger.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblMotionTrigger.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.lblMotionTrigger.ForeColor = System.Drawing.Color.Red;
            this.lblMotionTrigger.Name = "lblMotionTrigger";
            this.lblMotionTrigger.Size = new System.Drawing.Size(61, 23);
            this.lblMotionTrigger.Text = "Motion";
            this.lblMotionTrigger.Visible = false;
            // 
            // ddlMonitors
            // 
            this.ddlMonitors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ddlMonitors.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDictionary,
            this.miPhidgets,
            this.simulateMotionTriggerToolStripMenuItem,
            this.doorTriggerToolStripMenuItem});
            this.ddlMonitors.Image = ((System.Drawing.Image)(resources.GetObject("ddlMonitors.Image")));
            this.ddlMonitors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ddlMonitors.Name = "ddlMonitors";
            this.ddlMonitors.Size = new System.Drawing.Size(61, 23);
            this.ddlMonitors.Text = "Tools";
            // 
            // miDictionary
            // 
            this.miDictionary.Name = "miDictionary";
            this.miDictionary.Size = new System.Drawing.Size(224, 24);
            this.miDictionary.Text = "Dictionary Monitor";
            this.miDictionary.Click += new System.EventHandler(this.miDictionary_Click);
            // 
            // miPhidgets
            // 
            this.miPhidgets.Name = "miPhidgets";
            this.miPhidgets.Size = new System.Drawing.Size(224, 24);
            this.miPhidgets.Text = "Phidgets Monitor";
            this.miPhidgets.Click += new System.EventHandler(this.miPhidgets_Click);
            // 
            // simulateMotionTriggerToolStripMenuItem
            // 
            this.simulateMotionTriggerToolStripMenuItem.Name = "simulateMotionTriggerToolStripMenuItem";
            this.simulateMotionTriggerToolStripMenuItem.Size = new System.Drawing.Size(224, 24);
            this.simulateMotionTriggerToolStripMenuItem.Text = "Motion Trigger";
            this.simulateMotionTriggerToolStripMenuItem.Click += new System.EventHandler(this.simulateMotionTriggerToolStripMenuItem_Click);
            // 
            // doorTriggerToolStripMenuItem
            // 
            this.doorTriggerToolStripMenuItem.Name = "doorTriggerToolStripMenuItem";
            this.doorTriggerToolStripMenuItem.Size = new System.Drawing.Size(224, 24);
            this.doorTriggerToolStripMenuItem.Text = "Door Trigger";
            this.doorTriggerToolStripMenuItem.Click += new System.EventHandler(this.doorTriggerToolStripMenuItem_Click);
            // 
            // pbMotionTrigger
            // 
            this.pbMotionTrigger.Maximum = 1000;
            this.pbMotionTrigger.Name = "pbMotionTrigger";
            this.pbMotionTrigger.Size = new System.Drawing.Size(100, 19);
            // 
            // txtChatInput
            // 
            this.txtChatInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChatInput.Enabled = false;
            this.txtChatInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtChatInput.Location = new System.Drawing.Point(12, 588);
            this.txtChatInput.Name = "txtChatInput";
            this.txtChatInput.Size = new System.Drawing.Size(339, 26);
            this.txtChatInput.TabIndex = 15;
            this.txtChatInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chatInputBox_KeyDown);
            // 
            // tmrMotionTimeout
            // 
            this.tmrMotionTimeout.Interval = 10000;
            this.tmrMotionTimeout.Tick += new System.EventHandler(this.tmrMotionTimeout_Tick);
            // 
            // txtChatOutput
            // 
            this.txtChatOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChatOutput.Enabled = false;
            this.txtChatOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtChatOutput.Location = new System.Drawing.Point(12, 487);
            this.txtChatOutput.Name = "txtChatOutput";
            this.txtChatOutput.ReadOnly = true;
            this.txtChatOutput.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtChatOutput.Size = new System.Drawing.Size(339, 95);
            this.txtChatOutput.TabIndex = 21;
            this.txtChatOutput.Text = "";
            // 
            // pnlVideo
            // 
            this.pnlVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlVideo.Controls.Add(this.pbOutgoing);
            this.pnlVideo.Controls.Add(this.pbIncoming);
            this.pnlVideo.Location = new System.Drawing.Point(12, 12);
            this.pnlVideo.Name = "pnlVideo";
            this.pnlVideo.Size = new System.Drawing.Size(671, 469);
            this.pnlVideo.TabIndex = 23;
            // 
            // pbOutgoing
            // 
            this.pbOutgoing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbOutgoing.BackColor = System.Drawing.Color.Black;
            this.pbOutgoing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbOutgoing.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.pbOutgoing.Location = new System.Drawing.Point(428, 3);
            this.pbOutgoing.Name = "pbOutgoing";
            this.pbOutgoing.Size = new System.Drawing.Size(240, 180);
            this.pbOutgoing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbOutgoing.TabIndex = 20;
            this.pbOutgoing.TabStop = false;
            this.pbOutgoing.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbOutgoing_MouseMove);
            this.pbOutgoing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbOutgoing_MouseDown);
            // 
            // pbIncoming
            // 
            this.pbIncoming.BackColor = System.Drawing.Color.Black;
            this.pbIncoming.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbIncoming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbIncoming.Location = new System.Drawing.Point(0, 0);
            this.pbIncoming.Name = "pbIncoming";
            this.pbIncoming.Size = new System.Drawing.Size(671, 469);
            this.pbIncoming.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbIncoming.TabIndex = 12;
            this.pbIncoming.TabStop = false;
            // 
            // btnDoorbell
            // 
            this.btnDoorbell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDoorbell.Enabled = false;
            this.btnDoorbell.Image = global::MEdiaSpaceOffice.Properties.Resources.doorbell_large;
            this.btnDoorbell.Location = new System.Drawing.Point(619, 487);
            this.btnDoorbell.Name = "btnDoorbell";
            this.btnDoorbell.Size = new System.Drawing.Size(64, 64);
            this.btnDoorbell.TabIndex = 22;
            this.btnDoorbell.UseVisualStyleBackColor = true;
            this.btnDoorbell.Click += new System.EventHandler(this.btnDoorbell_Click);
            // 
            // btnConfig
            // 
            this.btnConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfig.Image = global::MEdiaSpaceOffice.Properties.Resources.config_large;
            this.btnConfig.Location = new System.Drawing.Point(619, 550);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(64, 64);
            this.btnConfig.TabIndex = 22;
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // btnPhone
            // 
            this.btnPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPhone.BackColor = System.Drawing.SystemColors.Control;
            this.btnPhone.Enabled = false;
            this.btnPhone.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnPhone.Image = global::MEdiaSpaceOffice.Properties.Resources.call_xlarge;
            this.btnPhone.Location = new System.Drawing.Point(357, 487);
            this.btnPhone.Name = "btnPhone";
            this.btnPhone.Size = new System.Drawing.Size(127, 127);
            this.btnPhone.TabIndex = 19;
            this.btnPhone.UseVisualStyleBackColor = false;
            this.btnPhone.Click += new System.EventHandler(this.btnPhone_Click);
            // 
            // btnDocument
            // 
            this.btnDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDocument.BackColor = System.Drawing.SystemColors.Control;
            this.btnDocument.Enabled = false;
            this.btnDocument.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnDocument.Image = global::MEdiaSpaceOffice.Properties.Resources.file_xlarge;
            this.btnDocument.Location = new System.Drawing.Point(488, 487);
            this.btnDocument.Name = "btnDocument";
            this.btnDocument.Size = new System.Drawing.Size(127, 127);
            this.btnDocument.TabIndex = 18;
            this.btnDocument.UseVisualStyleBackColor = false;
            this.btnDocument.Click += new System.EventHandler(this.btnDocument_Click);
            // 
            // tmrPeekTimeout
            // 
            this.tmrPeekTimeout.Interval = 5000;
            this.tmrPeekTimeout.Tick += new System.EventHandler(this.tmrPeekTimeout_Tick);
            // 
            // OfficeWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(695, 639);
            this.Controls.Add(this.pnlVideo);
            this.Controls.Add(this.btnDoorbell);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.txtChatOutput);
            this.Controls.Add(this.btnPhone);
            this.Controls.Add(this.btnDocument);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.txtChatInput);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(581, 580);
            this.Name = "OfficeWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MEdiaSpace - Office";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.OfficeWindow_Load);
            this.SizeChanged += new System.EventHandler(this.OfficeWindow_SizeChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OfficeWindow_FormClosed);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnlVideo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbOutgoing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIncoming)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.TextBox txtChatInput;
        private System.Windows.Forms.Timer tmrMotionTimeout;
        private System.Windows.Forms.PictureBox pbIncoming;
        private System.Windows.Forms.Button btnPhone;
        private System.Windows.Forms.Button btnDocument;
        private System.Windows.Forms.PictureBox pbOutgoing;
        private System.Windows.Forms.RichTextBox txtChatOutput;
        private System.Windows.Forms.Button btnDoorbell;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.ToolStripStatusLabel lblMotionTrigger;
        private System.Windows.Forms.ToolStripProgressBar pbMotionTrigger;
        private System.Windows.Forms.Panel pnlVideo;
        private System.Windows.Forms.ToolStripDropDownButton ddlMonitors;
        private System.Windows.Forms.ToolStripMenuItem miDictionary;
        private System.Windows.Forms.ToolStripMenuItem miPhidgets;
        private System.Windows.Forms.ToolStripMenuItem simulateMotionTriggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem doorTriggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lblPeeking;
        private System.Windows.Forms.Timer tmrPeekTimeout;
    }
}
