/*
 * A tool window lists one root tree node per device, and a node's index is the device index. The
 * constructor builds the nodes from the Int_DevMax config value, and UpdateList rewrites their
 * text with name and connection state. Clicking a node, or pressing Enter on the selected one,
 * opens that device's settings through the parent frame.
 */
#pragma warning disable
#region Using

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

#endregion

namespace XConsole
{
	/// <summary>
	/// WndDevList
	/// </summary>
	public class WndDevList : System.Windows.Forms.Form
	{
		#region Variables

		private int			nDev		= 0;
		public	Doc	doc			= null;
		public	Sys	sys			= null;
		private WndFrame	parent		= null;

		public WndDevList(WndFrame _parent, Doc _doc, Sys _sys)
		{
			doc		= _doc;
			sys		= _sys;
			this.MdiParent = _parent;
			parent	= _parent;

			InitializeComponent();

			// Add Device
			nDev = doc.config.GetParamInt("Int_DevMax");
            
			for(int i=0;i<nDev;i++)
			{
				treeNode[i] = new TreeNode();
				treeNode[i].Name = "Node" + sys.NumToStr(i);
				treeNode[i].Text = "Device " + sys.NumToStr(i+1);
				treeViewDevList.Nodes.AddRange(new System.Windows.Forms.TreeNode[]	{treeNode[i]});
			}
		}

		#endregion

		#region Protected

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#endregion

		#region Public

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.treeViewDevList = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// treeViewDevList
			// 
			this.treeViewDevList.BackColor = System.Drawing.SystemColors.Control;
			this.treeViewDevList.Cursor = System.Windows.Forms.Cursors.Hand;
			this.treeViewDevList.ForeColor = System.Drawing.Color.Blue;
			this.treeViewDevList.FullRowSelect = true;
			this.treeViewDevList.Location = new System.Drawing.Point(0, 0);
			this.treeViewDevList.Name = "treeViewDevList";
			this.treeViewDevList.Size = new System.Drawing.Size(276, 8);
			this.treeViewDevList.TabIndex = 0;
			this.treeViewDevList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnNodeClick);
			this.treeViewDevList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// WndDevList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(277, 9);
			this.ControlBox = false;
			this.Controls.Add(this.treeViewDevList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WndDevList";
			this.Text = "Device List";
			this.Shown += new System.EventHandler(this.OnShown);
			this.ResumeLayout(false);
		}

		#endregion

		#region Private

		private System.Windows.Forms.TreeView treeViewDevList;

		/// <summary>
		/// Sized by Sys.nDevMax while only the first nDev entries are filled, so Int_DevMax must
		/// not exceed Sys.nDevMax.
		/// </summary>
		private System.Windows.Forms.TreeNode[] treeNode = new TreeNode[Sys.nDevMax];
		
		public void UpdateList()
		{
			for(int i=0;i<nDev;i++)
			{

				// The text is rebuilt from scratch on each call, so suffixes from earlier calls do
				// not pile up.
				treeNode[i].Text = "Device " + sys.NumToStr(i+1);
				if(doc.strDevName[i] != "")
				{
					treeNode[i].Text += " - " + doc.strDevName[i];
				}
				// A device counts as online only when the port is connected and its Int_CommOnline
				// entry is 1. The port's error flag then picks Connected or Not Connected;
				// otherwise Offline is shown.
				if(doc.bPortConnect && doc.config.GetParamInt("Int_CommOnline",i) == 1)
				{
					if(!parent.port[i].bCommError)
					{
						treeNode[i].Text += " (Connected)";
					}
					else
					{
						treeNode[i].Text += " (Not Connected)";
					}
				}
				else
				{
					treeNode[i].Text += " (Offline)";
				}
			}
		}

		private void OnNodeClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			// Open Device Settings
			parent.WndDevOpen(e.Node.Index, false);
		}
		

		private void OnShown(object sender, System.EventArgs e)
		{
			// Grows by 16 pixels per device less 4; with 4 devices both heights rise by 60.
			this.Height = this.Height + nDev * 16 - 4;
			this.treeViewDevList.Height = this.treeViewDevList.Height + nDev * 16 - 4;
		}

		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter && treeViewDevList.SelectedNode != null)
			{
				// Open Device Settings
				parent.WndDevOpen(treeViewDevList.SelectedNode.Index, false);
			}
		}


		#endregion
	}
}
