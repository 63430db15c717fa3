using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// The map toolbar's canvas size: the map's size in worlds (MaxWorldsOnMap) and the number of
	/// cells by which every world graphic moves, read by MapView.resizeMapCanvas.
	/// </summary>
	public class MapCanvasDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown widthNumericUpDown;
		private System.Windows.Forms.NumericUpDown heightNumericUpDown;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown xOffsetNumericUpDown;
		private System.Windows.Forms.NumericUpDown yOffsetNumericUpDown;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Rectangle _mapBounds;

		public MapCanvasDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public Point offset()
		{
			return new Point((int)xOffsetNumericUpDown.Value, (int)yOffsetNumericUpDown.Value);
		}

		public Point canvasSize()
		{
			return new Point((int)widthNumericUpDown.Value, (int)heightNumericUpDown.Value);
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.widthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.heightNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.xOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.yOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.OKbutton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xOffsetNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.yOffsetNumericUpDown)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.widthNumericUpDown);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.heightNumericUpDown);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(152, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Canvas Size (worlds)";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Width:";
			// 
			// widthNumericUpDown
			// 
			this.widthNumericUpDown.Location = new System.Drawing.Point(72, 20);
			this.widthNumericUpDown.Minimum = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.widthNumericUpDown.Name = "widthNumericUpDown";
			this.widthNumericUpDown.Size = new System.Drawing.Size(64, 20);
			this.widthNumericUpDown.TabIndex = 1;
			this.widthNumericUpDown.Value = new System.Decimal(new int[] {
																			 20,
																			 0,
																			 0,
																			 0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Height:";
			// 
			// heightNumericUpDown
			// 
			this.heightNumericUpDown.Location = new System.Drawing.Point(72, 48);
			this.heightNumericUpDown.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.heightNumericUpDown.Name = "heightNumericUpDown";
			this.heightNumericUpDown.Size = new System.Drawing.Size(64, 20);
			this.heightNumericUpDown.TabIndex = 3;
			this.heightNumericUpDown.Value = new System.Decimal(new int[] {
																			  20,
																			  0,
																			  0,
																			  0});
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.xOffsetNumericUpDown);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.yOffsetNumericUpDown);
			this.groupBox2.Location = new System.Drawing.Point(168, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(152, 80);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Move Worlds By";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "Across:";
			// 
			// xOffsetNumericUpDown
			// 
			this.xOffsetNumericUpDown.Location = new System.Drawing.Point(72, 20);
			this.xOffsetNumericUpDown.Minimum = new System.Decimal(new int[] {
																				 100,
																				 0,
																				 0,
																				 -2147483648});
			this.xOffsetNumericUpDown.Name = "xOffsetNumericUpDown";
			this.xOffsetNumericUpDown.Size = new System.Drawing.Size(64, 20);
			this.xOffsetNumericUpDown.TabIndex = 1;
			this.xOffsetNumericUpDown.ValueChanged += new System.EventHandler(this.offsetNumericUpDown_ValueChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 52);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "Down:";
			// 
			// yOffsetNumericUpDown
			// 
			this.yOffsetNumericUpDown.Location = new System.Drawing.Point(72, 48);
			this.yOffsetNumericUpDown.Minimum = new System.Decimal(new int[] {
																				 100,
																				 0,
																				 0,
																				 -2147483648});
			this.yOffsetNumericUpDown.Name = "yOffsetNumericUpDown";
			this.yOffsetNumericUpDown.Size = new System.Drawing.Size(64, 20);
			this.yOffsetNumericUpDown.TabIndex = 3;
			this.yOffsetNumericUpDown.ValueChanged += new System.EventHandler(this.offsetNumericUpDown_ValueChanged);
			// 
			// OKbutton
			// 
			this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKbutton.Location = new System.Drawing.Point(88, 96);
			this.OKbutton.Name = "OKbutton";
			this.OKbutton.TabIndex = 2;
			this.OKbutton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(168, 96);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			// 
			// MapCanvasDialog
			// 
			this.AcceptButton = this.OKbutton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(328, 128);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OKbutton);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MapCanvasDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Map Canvas Size";
			this.Load += new System.EventHandler(this.MapCanvasDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xOffsetNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.yOffsetNumericUpDown)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The map holds at most 100 by 100 cells. The offsets are limited so no world leaves
		/// that grid, and the size so the moved worlds stay on the canvas.
		/// </summary>
		private void MapCanvasDialog_Load(object sender, System.EventArgs e)
		{
			_mapBounds = GarroVex.Form.MapView.mapBounds();
			xOffsetNumericUpDown.Minimum = -_mapBounds.Left;
			xOffsetNumericUpDown.Maximum = 100 - _mapBounds.Right;
			yOffsetNumericUpDown.Minimum = -_mapBounds.Top;
			yOffsetNumericUpDown.Maximum = 100 - _mapBounds.Bottom;
			widthNumericUpDown.Value = GarroVex.Form.MapView.maxWorldsOnMap().X;
			heightNumericUpDown.Value = GarroVex.Form.MapView.maxWorldsOnMap().Y;
			offsetNumericUpDown_ValueChanged(sender, e);
		}

		private void offsetNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			widthNumericUpDown.Minimum = Math.Max(1, _mapBounds.Right + (int)xOffsetNumericUpDown.Value);
			heightNumericUpDown.Minimum = Math.Max(1, _mapBounds.Bottom + (int)yOffsetNumericUpDown.Value);
		}
	}
}
