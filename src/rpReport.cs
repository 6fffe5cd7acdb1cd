using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.POP.BO;



namespace MELDADEX.POP.RP
{
	#region ReportPreviewForm Window
	/// <summary>
	/// Form for displaying the report preview
	/// </summary>
	public class frmPreview : System.Windows.Forms.Form
	{
		private PerpetuumSoft.Reporting.View.ReportViewer reportView;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the frmPreview class.
		/// </summary>
		public frmPreview()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the frmPreview class with
		/// the specified source.
		/// </summary>
		public frmPreview(PerpetuumSoft.Reporting.Components.IReportSource src)
		{
			InitializeComponent();
			this.reportView.Source = src;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.reportView = new PerpetuumSoft.Reporting.View.ReportViewer();
			this.SuspendLayout();
			//
			// reportView
			//
			this.reportView.Dock = System.Windows.Forms.DockStyle.Fill;

			this.reportView.Location = new System.Drawing.Point(0, 0);
			this.reportView.Name = "reportView";
			this.reportView.PageIndex = 0;

			this.reportView.Size = new System.Drawing.Size(640, 345);
			this.reportView.TabIndex = 0;
			this.reportView.ViewMode = PerpetuumSoft.Reporting.View.ViewMode.FitToWidth;

			//
			// frmPreview
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 345);
			this.Controls.Add(this.reportView);
			this.Name = "frmPreview";
			this.Text = "frmPreview";
			this.ResumeLayout(false);
			
		}

		#endregion

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
	#endregion

	#region ReportForm Window

	/// <summary>
	/// 
	/// </summary>
	public class frmReport : System.Windows.Forms.Form
	{
        private CustomReportViewer reportViewer1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructor & Destructor

		/// <summary>
		/// 
		/// </summary>
		public frmReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="RRSource"></param>
		/// <param name="ro"></param>
		public frmReport(PerpetuumSoft.Reporting.Components.IReportSource RRSource,  roBase  ro)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.reportViewer1.Source = RRSource;
            this.reportViewer1.SetReportSource(RRSource);
            this.reportViewer1.SetParent(this);
			// With no document, the title is the template name without its extension, so
			// "Orders.rpt" becomes "Orders". In this case ro must not be null.
			if(RRSource.Document == null)
				this.Text = System.IO.Path.ChangeExtension(ro.TemplateName, null);
			else
                this.Text = RRSource.Document.Title.ToString() + global::MELDADEX.APP.Resources.AppResource.MSG_PREVIEW_REPORT;

            // RO is assigned last, after the source and the title have been set.
            this.reportViewer1.RO = ro;

		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="RRSource"></param>
        public void SetSource(PerpetuumSoft.Reporting.Components.IReportSource RRSource)
        {
            // Only Source is changed here. SetReportSource, RO and the window title are left as
            // they were.
            this.reportViewer1.Source = RRSource;
        }

        public void SetSource(PerpetuumSoft.Reporting.Components.IReportSource RRSource , roBase ro )
        {
            this.reportViewer1.Source = RRSource;
            this.reportViewer1.RO=ro ;
        }


		/// <summary>
		/// 
		/// </summary>
		/// <param name="RRSource"></param>
		public frmReport( PerpetuumSoft.Reporting.Components.IReportSource RRSource)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.reportViewer1.Source = RRSource;
            this.reportViewer1.SetReportSource(RRSource);
            this.reportViewer1.SetParent(this);
		    // With no document, the designer title "frmReport" is kept.
		    if(RRSource.Document == null)
				return ;
            this.Text = RRSource.Document.Title.ToString() + " - " + "Preview report ";

 
		}

		#endregion

		#region Function
		/// <summary>
		/// 
		/// </summary>
		public void RRRefresh()
		{
			// Both RRRefresh and ShowFilter pass straight through to the embedded viewer.
			this.reportViewer1.RRRefresh();		
		}

        public void ShowFilter(bool blnVal)
        {
            this.reportViewer1.ShowFilter(blnVal);
        }
    

		#endregion

		#region Window Designer generated code

		private void frmReport_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
            this.reportViewer1 = new MELDADEX.POP.RP.CustomReportViewer();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(804, 459);
            this.reportViewer1.Source = null;
            this.reportViewer1.TabIndex = 0;
            // 
            // frmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(804, 459);
            this.Controls.Add(this.reportViewer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmReport";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmReport_Load);
            this.ResumeLayout(false);

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

	}
	#endregion

}
