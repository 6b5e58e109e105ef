/*
 * A borderless, center-screen RockaBox window that reports progress in a label, either as an
 * animated working indicator or as a fixed-width progress bar. The constructor sets MAX_OPACITY to
 * 0.80, builds the controls, then replaces the designer background with an embedded bitmap whose
 * top-left pixel color is made transparent. ShowWork and both ShowProgress overloads write the
 * label text and then call UpdateTitle, which pumps pending window messages and mirrors the label
 * into the window title.
 */
namespace Rockabilly.Common {
	/// <summary>
	/// A RockaBox that provides feedback
	/// through a working indicator or
	/// a progress bar.
	/// </summary>
	public class SliderBox : RockaBox
    {
        /// <summary>
        /// Width of the bar handed to ProgressIndicator, so at 16 cells one step is 100 / 16 = 6.25
        /// percent.
        /// </summary>
        const int SLIDER_SIZE = 16;
        private System.Windows.Forms.Label label_Title;
        private System.Windows.Forms.PictureBox pictureBox_Logo;
        private System.Windows.Forms.Label label_Progress;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        
        private Rockabilly.Common.UnicodeIcons.UnicodeIcons.WorkingIndicator work
             = new UnicodeIcons.UnicodeIcons.WorkingIndicator();

        private string last_slider = "UNSET";

		public SliderBox() {
            MAX_OPACITY = 0.80;
			InitializeComponent();
            #region - Load opaque background image
            // The resource name must match the embedded manifest resource name exactly.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap
                (System.Reflection.Assembly.GetExecutingAssembly().
                GetManifestResourceStream
                ("SliderBox.MessageRockaBox.png"));
            
            bmp.MakeTransparent(bmp.GetPixel(0, 0));
            this.BackgroundImage = bmp;
            // Overrides the Purple key set in InitializeComponent with the bitmap's top-left
            // pixel, read after MakeTransparent.
            TransparencyKey = bmp.GetPixel(0,0);
            #endregion
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager
                (typeof(SliderBox));
            this.label_Title = new System.Windows.Forms.Label();
            this.pictureBox_Logo = new System.Windows.Forms.PictureBox();
            this.label_Progress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.BackColor = System.Drawing.Color.Transparent;
            this.label_Title.Font = new System.Drawing.Font("Impact", 72F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Title.ForeColor = System.Drawing.Color.Navy;
            this.label_Title.Location = new System.Drawing.Point(32, 104);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(376, 120);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "Working";
            this.label_Title.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseUp);
            this.label_Title.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseMove);
            this.label_Title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseDown);
            // 
            // pictureBox_Logo
            // 
            this.pictureBox_Logo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_Logo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Logo.Image")));
            this.pictureBox_Logo.Location = new System.Drawing.Point(392, 72);
            this.pictureBox_Logo.Name = "pictureBox_Logo";
            this.pictureBox_Logo.Size = new System.Drawing.Size(152, 144);
            this.pictureBox_Logo.TabIndex = 1;
            this.pictureBox_Logo.TabStop = false;
            this.pictureBox_Logo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseUp);
            this.pictureBox_Logo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseMove);
            this.pictureBox_Logo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseDown);
            // 
            // label_Progress
            // 
            this.label_Progress.BackColor = System.Drawing.Color.Transparent;
            this.label_Progress.Font = new System.Drawing.Font("Lucida Console", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Progress.ForeColor = System.Drawing.Color.Lavender;
            this.label_Progress.Location = new System.Drawing.Point(48, 248);
            this.label_Progress.Name = "label_Progress";
            this.label_Progress.Size = new System.Drawing.Size(488, 40);
            this.label_Progress.TabIndex = 2;
            this.label_Progress.Text = "#######################";
            this.label_Progress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label_Progress.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseUp);
            this.label_Progress.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseMove);
            this.label_Progress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseDown);
            // 
            // SliderBox
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(578, 304);
            this.Controls.Add(this.label_Progress);
            this.Controls.Add(this.pictureBox_Logo);
            this.Controls.Add(this.label_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SliderBox";
            this.Opacity = 0;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MessageRockaBox";
            this.TransparencyKey = System.Drawing.Color.Purple;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RockaBox_MouseMove);
            this.ResumeLayout(false);

		}
		#endregion

        private void UpdateTitle() {
            
            // Make sure the Window is still responsive
            System.Windows.Forms.Application.DoEvents();
            
            if (label_Progress.Text != this.last_slider)
                this.Text = "Working " + label_Progress.Text;
        }

        /// <summary>
		/// Progress.Tick() alternative
		/// </summary>
        public void ShowWork() {
            // Keeps the frame text from index 11 onward, so a frame shorter than 11 characters
            // makes Substring throw.
            label_Progress.Text = work.nextFrame().Substring(11);
            UpdateTitle();
        }
        
        /// <summary>
        /// Current [0, 100], Total [0, 100]
		/// Progress.Report(i) alternative
		/// Resolution: 1/SLIDER_SIZE
        /// </summary>
        public void ShowProgress(int percentage) {
            label_Progress.Text
                  = Rockabilly.Common.UnicodeIcons.UnicodeIcons.ProgressIndicator
                        ( SLIDER_SIZE, percentage );
            UpdateTitle();
        }
        /// <summary>
        /// Current [0, 1], Total [0, 1]
		/// Progress.Report(d) alternative
		/// Resolution: 1/SLIDER_SIZE
        /// </summary>
        public void ShowProgress(double progress) {
            label_Progress.Text
                  = Rockabilly.Common.UnicodeIcons.UnicodeIcons.ProgressIndicator
                        ( SLIDER_SIZE, progress );            
            UpdateTitle();
        }
	}
}
