using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    partial class fMain : baseMain
    {
        public fMain()
        {
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fMain));
            lblDB = new System.Windows.Forms.Label();
            pnlMove = new System.Windows.Forms.Label();
            btnClose = new System.Windows.Forms.Label();
            btnCRM = new System.Windows.Forms.Label();
            btnProjects = new System.Windows.Forms.Label();
            btnSystem = new System.Windows.Forms.Label();
            btnTools = new System.Windows.Forms.Label();
            btnDBUtils = new System.Windows.Forms.Label();
            btnSupport = new System.Windows.Forms.Label();
            lblLogin = new System.Windows.Forms.Label();
            imgFloatOn = new System.Windows.Forms.PictureBox();
            imgFloatOff = new System.Windows.Forms.PictureBox();
            lblTrial = new System.Windows.Forms.Label();
            btnMinimize = new System.Windows.Forms.Label();
            btnFeatures = new System.Windows.Forms.Label();
            lblWebsite = new System.Windows.Forms.Label();
            picImg = new System.Windows.Forms.PictureBox();
            lblVersion = new System.Windows.Forms.Label();
            PictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)imgFloatOn).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imgFloatOff).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picImg).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // lblDB
            // 
            lblDB.AutoEllipsis = true;
            lblDB.BackColor = System.Drawing.Color.Transparent;
            lblDB.Cursor = System.Windows.Forms.Cursors.Hand;
            lblDB.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            lblDB.ForeColor = System.Drawing.Color.Black;
            lblDB.Location = new System.Drawing.Point(37, 249);
            lblDB.Name = "lblDB";
            lblDB.Size = new System.Drawing.Size(503, 26);
            lblDB.TabIndex = 68;
            lblDB.Text = "No Database Connection";
            lblDB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMove
            // 
            pnlMove.BackColor = System.Drawing.Color.Transparent;
            pnlMove.Cursor = System.Windows.Forms.Cursors.SizeAll;
            pnlMove.Font = new System.Drawing.Font("Times New Roman", 26.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            pnlMove.ForeColor = System.Drawing.Color.Black;
            pnlMove.Location = new System.Drawing.Point(12, 48);
            pnlMove.Name = "pnlMove";
            pnlMove.Size = new System.Drawing.Size(187, 173);
            pnlMove.TabIndex = 70;
            pnlMove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnClose
            // 
            btnClose.BackColor = System.Drawing.Color.Transparent;
            btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            btnClose.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnClose.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            btnClose.Location = new System.Drawing.Point(510, 24);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(23, 22);
            btnClose.TabIndex = 71;
            btnClose.Text = "X";
            // 
            // btnCRM
            // 
            btnCRM.BackColor = System.Drawing.Color.Transparent;
            btnCRM.Cursor = System.Windows.Forms.Cursors.Hand;
            btnCRM.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnCRM.ForeColor = System.Drawing.Color.White;
            btnCRM.Location = new System.Drawing.Point(231, 67);
            btnCRM.Name = "btnCRM";
            btnCRM.Size = new System.Drawing.Size(102, 45);
            btnCRM.TabIndex = 83;
            btnCRM.Text = "People & Places";
            btnCRM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnCRM.UseMnemonic = false;
            // 
            // btnProjects
            // 
            btnProjects.BackColor = System.Drawing.Color.Transparent;
            btnProjects.Cursor = System.Windows.Forms.Cursors.Hand;
            btnProjects.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnProjects.ForeColor = System.Drawing.Color.White;
            btnProjects.Location = new System.Drawing.Point(237, 128);
            btnProjects.Name = "btnProjects";
            btnProjects.Size = new System.Drawing.Size(87, 51);
            btnProjects.TabIndex = 86;
            btnProjects.Text = "Planner";
            btnProjects.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnProjects.UseMnemonic = false;
            // 
            // btnSystem
            // 
            btnSystem.AutoSize = true;
            btnSystem.BackColor = System.Drawing.Color.Transparent;
            btnSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSystem.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnSystem.ForeColor = System.Drawing.Color.White;
            btnSystem.Location = new System.Drawing.Point(480, 189);
            btnSystem.Name = "btnSystem";
            btnSystem.Size = new System.Drawing.Size(60, 18);
            btnSystem.TabIndex = 93;
            btnSystem.Text = "System";
            btnSystem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnTools
            // 
            btnTools.AutoSize = true;
            btnTools.BackColor = System.Drawing.Color.Transparent;
            btnTools.Cursor = System.Windows.Forms.Cursors.Hand;
            btnTools.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnTools.ForeColor = System.Drawing.Color.White;
            btnTools.Location = new System.Drawing.Point(496, 108);
            btnTools.Name = "btnTools";
            btnTools.Size = new System.Drawing.Size(44, 18);
            btnTools.TabIndex = 96;
            btnTools.Text = "Tools";
            btnTools.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnDBUtils
            // 
            btnDBUtils.AutoSize = true;
            btnDBUtils.BackColor = System.Drawing.Color.Transparent;
            btnDBUtils.Cursor = System.Windows.Forms.Cursors.Hand;
            btnDBUtils.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnDBUtils.ForeColor = System.Drawing.Color.White;
            btnDBUtils.Location = new System.Drawing.Point(443, 162);
            btnDBUtils.Name = "btnDBUtils";
            btnDBUtils.Size = new System.Drawing.Size(97, 18);
            btnDBUtils.TabIndex = 97;
            btnDBUtils.Text = "Data Utilities";
            btnDBUtils.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSupport
            // 
            btnSupport.AutoSize = true;
            btnSupport.BackColor = System.Drawing.Color.Transparent;
            btnSupport.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSupport.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnSupport.ForeColor = System.Drawing.Color.White;
            btnSupport.Location = new System.Drawing.Point(477, 81);
            btnSupport.Name = "btnSupport";
            btnSupport.Size = new System.Drawing.Size(63, 18);
            btnSupport.TabIndex = 98;
            btnSupport.Text = "Support";
            btnSupport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLogin
            // 
            lblLogin.AutoEllipsis = true;
            lblLogin.BackColor = System.Drawing.Color.Transparent;
            lblLogin.Cursor = System.Windows.Forms.Cursors.SizeAll;
            lblLogin.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            lblLogin.ForeColor = System.Drawing.Color.Black;
            lblLogin.Location = new System.Drawing.Point(37, 214);
            lblLogin.Name = "lblLogin";
            lblLogin.Size = new System.Drawing.Size(503, 22);
            lblLogin.TabIndex = 99;
            lblLogin.Text = "No Login";
            lblLogin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imgFloatOn
            // 
            imgFloatOn.BackColor = System.Drawing.Color.Transparent;
            imgFloatOn.BackgroundImage = (System.Drawing.Image)resources.GetObject("imgFloatOn.BackgroundImage");
            imgFloatOn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            imgFloatOn.Cursor = System.Windows.Forms.Cursors.Hand;
            imgFloatOn.Location = new System.Drawing.Point(429, 22);
            imgFloatOn.Name = "imgFloatOn";
            imgFloatOn.Size = new System.Drawing.Size(26, 26);
            imgFloatOn.TabIndex = 100;
            imgFloatOn.TabStop = false;
            // 
            // imgFloatOff
            // 
            imgFloatOff.BackColor = System.Drawing.Color.Transparent;
            imgFloatOff.BackgroundImage = (System.Drawing.Image)resources.GetObject("imgFloatOff.BackgroundImage");
            imgFloatOff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            imgFloatOff.Cursor = System.Windows.Forms.Cursors.Hand;
            imgFloatOff.Location = new System.Drawing.Point(429, 22);
            imgFloatOff.Name = "imgFloatOff";
            imgFloatOff.Size = new System.Drawing.Size(26, 26);
            imgFloatOff.TabIndex = 101;
            imgFloatOff.TabStop = false;
            // 
            // lblTrial
            // 
            lblTrial.AutoSize = true;
            lblTrial.BackColor = System.Drawing.Color.Transparent;
            lblTrial.Cursor = System.Windows.Forms.Cursors.Default;
            lblTrial.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            lblTrial.ForeColor = System.Drawing.Color.Purple;
            lblTrial.Location = new System.Drawing.Point(92, 146);
            lblTrial.Name = "lblTrial";
            lblTrial.Size = new System.Drawing.Size(40, 19);
            lblTrial.TabIndex = 104;
            lblTrial.Text = "";
            // 
            // btnMinimize
            // 
            btnMinimize.BackColor = System.Drawing.Color.Transparent;
            btnMinimize.Cursor = System.Windows.Forms.Cursors.Hand;
            btnMinimize.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnMinimize.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            btnMinimize.Location = new System.Drawing.Point(463, 23);
            btnMinimize.Name = "btnMinimize";
            btnMinimize.Size = new System.Drawing.Size(32, 22);
            btnMinimize.TabIndex = 105;
            btnMinimize.Text = "---";
            btnMinimize.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnFeatures
            // 
            btnFeatures.AutoSize = true;
            btnFeatures.BackColor = System.Drawing.Color.Transparent;
            btnFeatures.Cursor = System.Windows.Forms.Cursors.Hand;
            btnFeatures.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            btnFeatures.ForeColor = System.Drawing.Color.White;
            btnFeatures.Location = new System.Drawing.Point(470, 135);
            btnFeatures.Name = "btnFeatures";
            btnFeatures.Size = new System.Drawing.Size(70, 18);
            btnFeatures.TabIndex = 106;
            btnFeatures.Text = "Features";
            btnFeatures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWebsite
            // 
            lblWebsite.BackColor = System.Drawing.Color.Transparent;
            lblWebsite.Cursor = System.Windows.Forms.Cursors.Hand;
            lblWebsite.Font = new System.Drawing.Font("Times New Roman", 26.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            lblWebsite.ForeColor = System.Drawing.Color.Black;
            lblWebsite.Location = new System.Drawing.Point(260, 20);
            lblWebsite.Name = "lblWebsite";
            lblWebsite.Size = new System.Drawing.Size(145, 27);
            lblWebsite.TabIndex = 110;
            lblWebsite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picImg
            // 
            picImg.BackColor = System.Drawing.Color.Transparent;
            picImg.BackgroundImage = (System.Drawing.Image)resources.GetObject("picImg.BackgroundImage");
            picImg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            picImg.Cursor = System.Windows.Forms.Cursors.Default;
            picImg.Location = new System.Drawing.Point(94, 140);
            picImg.Name = "picImg";
            picImg.Size = new System.Drawing.Size(36, 36);
            picImg.TabIndex = 113;
            picImg.TabStop = false;
            // 
            // lblVersion
            // 
            lblVersion.AutoEllipsis = true;
            lblVersion.BackColor = System.Drawing.Color.Transparent;
            lblVersion.Cursor = System.Windows.Forms.Cursors.SizeAll;
            lblVersion.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            lblVersion.ForeColor = System.Drawing.Color.Black;
            lblVersion.Location = new System.Drawing.Point(37, 16);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(158, 22);
            lblVersion.TabIndex = 114;
            lblVersion.Text = "Version";
            lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PictureBox1
            // 
            PictureBox1.BackColor = System.Drawing.Color.Transparent;
            PictureBox1.BackgroundImage = (System.Drawing.Image)resources.GetObject("PictureBox1.BackgroundImage");
            PictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            PictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
            PictureBox1.Location = new System.Drawing.Point(78, 96);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new System.Drawing.Size(70, 46);
            PictureBox1.TabIndex = 115;
            PictureBox1.TabStop = false;
            // 
            // fMain
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ClientSize = new System.Drawing.Size(585, 302);
            Controls.Add(picImg);
            Controls.Add(PictureBox1);
            Controls.Add(lblVersion);
            Controls.Add(lblWebsite);
            Controls.Add(btnFeatures);
            Controls.Add(btnMinimize);
            Controls.Add(lblTrial);
            Controls.Add(btnClose);
            Controls.Add(imgFloatOff);
            Controls.Add(imgFloatOn);
            Controls.Add(lblLogin);
            Controls.Add(btnSupport);
            Controls.Add(btnDBUtils);
            Controls.Add(btnTools);
            Controls.Add(btnProjects);
            Controls.Add(btnCRM);
            Controls.Add(btnSystem);
            Controls.Add(lblDB);
            Controls.Add(pnlMove);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "fMain";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "lorsarix Planner";
            TransparencyKey = System.Drawing.Color.FromArgb(99, 150, 41);
            ((System.ComponentModel.ISupportInitialize)imgFloatOn).EndInit();
            ((System.ComponentModel.ISupportInitialize)imgFloatOff).EndInit();
            ((System.ComponentModel.ISupportInitialize)picImg).EndInit();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        private System.Windows.Forms.Label _lblDB;

        internal virtual System.Windows.Forms.Label lblDB
        {
            get => _lblDB;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(lblDB_Click);
                if (_lblDB != null)
                {
                    _lblDB.Click -= handler;
                }

                _lblDB = value;
                if (_lblDB != null)
                {
                    _lblDB.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _pnlMove;

        internal virtual System.Windows.Forms.Label pnlMove
        {
            get => _pnlMove;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new MouseEventHandler(Me_MouseDown);
                var handler1 = new MouseEventHandler(Me_MouseUp);
                var handler2 = new MouseEventHandler(Me_MouseMove);
                if (_pnlMove != null)
                {
                    _pnlMove.MouseDown -= handler;
                    _pnlMove.MouseUp -= handler1;
                    _pnlMove.MouseMove -= handler2;
                }

                _pnlMove = value;
                if (_pnlMove != null)
                {
                    _pnlMove.MouseDown += handler;
                    _pnlMove.MouseUp += handler1;
                    _pnlMove.MouseMove += handler2;
                }
            }
        }

        private System.Windows.Forms.Label _btnClose;

        internal virtual System.Windows.Forms.Label btnClose
        {
            get => _btnClose;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnClose_Click);
                if (_btnClose != null)
                {
                    _btnClose.Click -= handler;
                }

                _btnClose = value;
                if (_btnClose != null)
                {
                    _btnClose.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _btnCRM;

        internal virtual System.Windows.Forms.Label btnCRM
        {
            get => _btnCRM;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnCRM_Click);
                if (_btnCRM != null)
                {
                    _btnCRM.Click -= handler;
                }

                _btnCRM = value;
                if (_btnCRM != null)
                {
                    _btnCRM.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _btnProjects;

        internal virtual System.Windows.Forms.Label btnProjects
        {
            get => _btnProjects;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnProjects_Click);
                if (_btnProjects != null)
                {
                    _btnProjects.Click -= handler;
                }

                _btnProjects = value;
                if (_btnProjects != null)
                {
                    _btnProjects.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _btnSystem;

        internal virtual System.Windows.Forms.Label btnSystem
        {
            get => _btnSystem;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnSystem_Click);
                if (_btnSystem != null)
                {
                    _btnSystem.Click -= handler;
                }

                _btnSystem = value;
                if (_btnSystem != null)
                {
                    _btnSystem.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _btnTools;

        internal virtual System.Windows.Forms.Label btnTools
        {
            get => _btnTools;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnTools_Click);
                if (_btnTools != null)
                {
                    _btnTools.Click -= handler;
                }

                _btnTools = value;
                if (_btnTools != null)
                {
                    _btnTools.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _btnDBUtils;

        internal virtual System.Windows.Forms.Label btnDBUtils
        {
            get => _btnDBUtils;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnDBUtils_Click);
                if (_btnDBUtils != null)
                {
                    _btnDBUtils.Click -= handler;
                }

                _btnDBUtils = value;
                if (_btnDBUtils != null)
                {
                    _btnDBUtils.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _btnSupport;

        internal virtual System.Windows.Forms.Label btnSupport
        {
            get => _btnSupport;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnSupport_Click);
                if (_btnSupport != null)
                {
                    _btnSupport.Click -= handler;
                }

                _btnSupport = value;
                if (_btnSupport != null)
                {
                    _btnSupport.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _lblLogin;

        internal virtual System.Windows.Forms.Label lblLogin
        {
            get => _lblLogin;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new MouseEventHandler(Me_MouseDown);
                var handler1 = new MouseEventHandler(Me_MouseUp);
                var handler2 = new MouseEventHandler(Me_MouseMove);
                if (_lblLogin != null)
                {
                    _lblLogin.MouseDown -= handler;
                    _lblLogin.MouseUp -= handler1;
                    _lblLogin.MouseMove -= handler2;
                }

                _lblLogin = value;
                if (_lblLogin != null)
                {
                    _lblLogin.MouseDown += handler;
                    _lblLogin.MouseUp += handler1;
                    _lblLogin.MouseMove += handler2;
                }
            }
        }

        private System.Windows.Forms.PictureBox _imgFloatOn;

        internal virtual System.Windows.Forms.PictureBox imgFloatOn
        {
            get => _imgFloatOn;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(imgFloatOn_Click);
                if (_imgFloatOn != null)
                {
                    _imgFloatOn.Click -= handler;
                }

                _imgFloatOn = value;
                if (_imgFloatOn != null)
                {
                    _imgFloatOn.Click += handler;
                }
            }
        }

        private System.Windows.Forms.PictureBox _imgFloatOff;

        internal virtual System.Windows.Forms.PictureBox imgFloatOff
        {
            get => _imgFloatOff;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(imgFloatOff_Click);
                if (_imgFloatOff != null)
                {
                    _imgFloatOff.Click -= handler;
                }

                _imgFloatOff = value;
                if (_imgFloatOff != null)
                {
                    _imgFloatOff.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _lblTrial;

        internal virtual System.Windows.Forms.Label lblTrial
        {
            get => _lblTrial;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set => _lblTrial = value;
        }

        private System.Windows.Forms.Label _btnMinimize;

        internal virtual System.Windows.Forms.Label btnMinimize
        {
            get => _btnMinimize;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnMinimize_Click);
                if (_btnMinimize != null)
                {
                    _btnMinimize.Click -= handler;
                }

                _btnMinimize = value;
                if (_btnMinimize != null)
                {
                    _btnMinimize.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _btnFeatures;

        internal virtual System.Windows.Forms.Label btnFeatures
        {
            get => _btnFeatures;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(btnFeatures_Click);
                if (_btnFeatures != null)
                {
                    _btnFeatures.Click -= handler;
                }

                _btnFeatures = value;
                if (_btnFeatures != null)
                {
                    _btnFeatures.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Label _lblWebsite;

        internal virtual System.Windows.Forms.Label lblWebsite
        {
            get => _lblWebsite;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new EventHandler(lblWebsite_Click);
                if (_lblWebsite != null)
                {
                    _lblWebsite.Click -= handler;
                }

                _lblWebsite = value;
                if (_lblWebsite != null)
                {
                    _lblWebsite.Click += handler;
                }
            }
        }

        private System.Windows.Forms.PictureBox _picImg;

        internal virtual System.Windows.Forms.PictureBox picImg
        {
            get => _picImg;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set => _picImg = value;
        }

        private System.Windows.Forms.Label _lblVersion;

        internal virtual System.Windows.Forms.Label lblVersion
        {
            get => _lblVersion;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set => _lblVersion = value;
        }

        private System.Windows.Forms.PictureBox _PictureBox1;

        internal virtual System.Windows.Forms.PictureBox PictureBox1
        {
            get => _PictureBox1;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set => _PictureBox1 = value;
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

    }
}
