/*
 * Wraps an ActiveX web browser control that fills the user control and displays local files. Bind
 * records the path, blanks the browser through Unbind, then navigates to a file URL built from
 * that path. Close removes and disposes the browser and nulls the field. After that, later Bind
 * calls fail inside their try block and are reported, while Unbind calls fail silently.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// Summary description for IExplorerBox.
	/// </summary>
	public class IExplorerBox : System.Windows.Forms.UserControl
	{
		public AxSHDocVw.AxWebBrowser axWebBrowser; 
		
		private System.ComponentModel.Container components = null;

		private string Url; 
		private bool Minimize;
		/// <summary>
		/// Navigate2 takes every argument by ref as object, so the unused optional arguments share
		/// this one object and the blank page address is kept as an object field.
		/// </summary>
		private object emptyPrm=new object();
		private object urlblank="about:blank";

		public IExplorerBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Any exception raised while disposing, including from the ActiveX host, is swallowed
			// so teardown never throws to the caller.
			try
			{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
			catch
			{}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IExplorerBox));
			this.axWebBrowser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).BeginInit();
			this.SuspendLayout();
			// 
			// axWebBrowser
			// 
			this.axWebBrowser.CausesValidation = false;
			this.axWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWebBrowser.Enabled = true;
			this.axWebBrowser.Location = new System.Drawing.Point(0, 0);
			this.axWebBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser.OcxState")));
			this.axWebBrowser.Size = new System.Drawing.Size(590, 316);
			this.axWebBrowser.TabIndex = 15;
			this.axWebBrowser.TabStop = false;
			// 
			// IExplorerBox
			// 
			this.Controls.Add(this.axWebBrowser);
			this.Name = "IExplorerBox";
			this.Size = new System.Drawing.Size(590, 316);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void Bind( string url )
		{
			Url = url;
				
			try
			{
				// Loading about:blank first clears the current page before the new file is
				// requested.
				Unbind();
				
				object o = String.Format("file:///{0}", url );
				axWebBrowser.Navigate2(ref o, ref emptyPrm, ref emptyPrm, ref emptyPrm, ref emptyPrm);
			}
			catch (Exception ex)
			{
				// Failures are reported through ExMgr.Alert instead of propagating to the caller.
				Common.ExMgr.Alert(ex);
			}
		}

		public void Unbind()
		{		
			try
			{			
				axWebBrowser.Navigate2(ref urlblank, ref emptyPrm, ref emptyPrm, ref emptyPrm, ref emptyPrm);
			}
			catch
			{}
		}

		public void Close()
		{			
			Controls.Remove(axWebBrowser);
			axWebBrowser.Dispose();
			axWebBrowser = null;							
		}

		private void IExplorerBox_Resize(object sender, System.EventArgs e)
		{
			try
			{
				if(m.Minimize)
				{
					Controls.Remove(axWebBrowser);
					m.Minimize = false;
					Minimize = true;
				}
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
		}
	}
}
