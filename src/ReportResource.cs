/*
 * Holds the 16 by 16 report icon list that is loaded from the embedded resource stream. The image
 * list belongs to the internal components container, so disposing this component disposes the
 * icons as well. IconList exposes the list to callers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.DOM;
using PerpetuumSoft.Reporting.Rendering;
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.POP.RP
{
    public class ReportResource : System.ComponentModel.Component
    {
        private System.Windows.Forms.ImageList IconImageList;
        private System.ComponentModel.IContainer components;		// Required designer variable.

        public ReportResource(System.ComponentModel.IContainer container)
        {
            // Registering with the container lets the container dispose this component together
            // with its other members.
            container.Add(this);
            InitializeComponent();
        }

        public ReportResource()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container owns the image list, so disposing it also releases the icon
                // images.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MELDADEX.POP.RP.ReportResource));
            this.IconImageList = new System.Windows.Forms.ImageList(this.components);
            //
            // IconImageList
            //
            this.IconImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.IconImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.IconImageList.TransparentColor = System.Drawing.Color.Transparent;

        }
        #endregion

        /// <summary>
        /// Returns the same image list instance on every call; callers should not dispose it.
        /// </summary>
        public System.Windows.Forms.ImageList IconList
        {
            get { return this.IconImageList; }
        }
    }
}
