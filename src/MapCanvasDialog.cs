/*
 * Sets the map canvas from values read on Load from the map view. The offset spinners are bounded
 * so that the rectangle the worlds occupy, once shifted, stays within cells 0 to 100. The size
 * spinners start at the map's current maximum. Each offset change raises the minimum width and
 * height to the shifted right and bottom edges, so the canvas is never smaller than the moved
 * worlds. After OK the caller reads offset() and canvasSize(), both as whole numbers taken from
 * the spinners.
 */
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
		private System.Windows.Forms.GroupBox canvasSizeGroupBox;
		private System.Windows.Forms.Label widthLabel;
		private System.Windows.Forms.Label heightLabel;
		private System.Windows.Forms.NumericUpDown widthNumericUpDown;
		private System.Windows.Forms.NumericUpDown heightNumericUpDown;
		private System.Windows.Forms.GroupBox moveWorldsGroupBox;
		private System.Windows.Forms.Label acrossLabel;
		private System.Windows.Forms.Label downLabel;
		private System.Windows.Forms.NumericUpDown xOffsetNumericUpDown;
		private System.Windows.Forms.NumericUpDown yOffsetNumericUpDown;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The cells the worlds occupy, read once on Load; the offset handler depends on it being
		/// set first.
		/// </summary>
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
			this.canvasSizeGroupBox = new System.Windows.Forms.GroupBox();
			this.widthLabel = new System.Windows.Forms.Label();
			this.heightLabel = new System.Windows.Forms.Label();
			this.widthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.heightNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.moveWorldsGroupBox = new System.Windows.Forms.GroupBox();
			this.acrossLabel = new System.Windows.Forms.Label();
			this.downLabel = new System.Windows.Forms.Label();
			this.xOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.yOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.OKbutton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xOffsetNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.yOffsetNumericUpDown)).BeginInit();
			this.canvasSizeGroupBox.SuspendLayout();
			this.moveWorldsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// canvasSizeGroupBox
			// 
			this.canvasSizeGroupBox.Controls.Add(this.widthLabel);
			this.canvasSizeGroupBox.Controls.Add(this.widthNumericUpDown);
			this.canvasSizeGroupBox.Controls.Add(this.heightLabel);
			this.canvasSizeGroupBox.Controls.Add(this.heightNumericUpDown);
			this.canvasSizeGroupBox.Location = new System.Drawing.Point(8, 8);
			this.canvasSizeGroupBox.Name = "canvasSizeGroupBox";
			this.canvasSizeGroupBox.Size = new System.Drawing.Size(152, 80);
			this.canvasSizeGroupBox.TabIndex = 0;
			this.canvasSizeGroupBox.TabStop = false;
			this.canvasSizeGroupBox.Text = "Canvas Size (worlds)";
			// 
			// widthLabel
			// 
			this.widthLabel.Location = new System.Drawing.Point(8, 24);
			this.widthLabel.Name = "widthLabel";
			this.widthLabel.Size = new System.Drawing.Size(56, 16);
			this.widthLabel.TabIndex = 0;
			this.widthLabel.Text = "Width:";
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
			// heightLabel
			// 
			this.heightLabel.Location = new System.Drawing.Point(8, 52);
			this.heightLabel.Name = "heightLabel";
			this.heightLabel.Size = new System.Drawing.Size(56, 16);
			this.heightLabel.TabIndex = 2;
			this.heightLabel.Text = "Height:";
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
			// moveWorldsGroupBox
			// 
			this.moveWorldsGroupBox.Controls.Add(this.acrossLabel);
			this.moveWorldsGroupBox.Controls.Add(this.xOffsetNumericUpDown);
			this.moveWorldsGroupBox.Controls.Add(this.downLabel);
			this.moveWorldsGroupBox.Controls.Add(this.yOffsetNumericUpDown);
			this.moveWorldsGroupBox.Location = new System.Drawing.Point(168, 8);
			this.moveWorldsGroupBox.Name = "moveWorldsGroupBox";
			this.moveWorldsGroupBox.Size = new System.Drawing.Size(152, 80);
			this.moveWorldsGroupBox.TabIndex = 1;
			this.moveWorldsGroupBox.TabStop = false;
			this.moveWorldsGroupBox.Text = "Move Worlds By";
			// 
			// acrossLabel
			// 
			this.acrossLabel.Location = new System.Drawing.Point(8, 24);
			this.acrossLabel.Name = "acrossLabel";
			this.acrossLabel.Size = new System.Drawing.Size(56, 16);
			this.acrossLabel.TabIndex = 0;
			this.acrossLabel.Text = "Across:";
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
			// downLabel
			// 
			this.downLabel.Location = new System.Drawing.Point(8, 52);
			this.downLabel.Name = "downLabel";
			this.downLabel.Size = new System.Drawing.Size(56, 16);
			this.downLabel.TabIndex = 2;
			this.downLabel.Text = "Down:";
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
			this.Controls.Add(this.moveWorldsGroupBox);
			this.Controls.Add(this.canvasSizeGroupBox);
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
			this.canvasSizeGroupBox.ResumeLayout(false);
			this.moveWorldsGroupBox.ResumeLayout(false);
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
			// With Left 5 and Right 30 the across offset ranges from -5 to 70, putting the left
			// edge at cell 0 or the right edge at cell 100.
			xOffsetNumericUpDown.Minimum = -_mapBounds.Left;
			xOffsetNumericUpDown.Maximum = 100 - _mapBounds.Right;
			yOffsetNumericUpDown.Minimum = -_mapBounds.Top;
			yOffsetNumericUpDown.Maximum = 100 - _mapBounds.Bottom;
			// Set before the handler call below, so that raised minimums can lift these values
			// when the worlds already reach past them.
			widthNumericUpDown.Value = GarroVex.Form.MapView.maxWorldsOnMap().X;
			heightNumericUpDown.Value = GarroVex.Form.MapView.maxWorldsOnMap().Y;
			// Called directly because the offsets keep their value on Load and so raise no
			// ValueChanged.
			offsetNumericUpDown_ValueChanged(sender, e);
		}

		private void offsetNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// With Right 30 and an offset of 5 the width must be at least 35; NumericUpDown lifts
			// a smaller Value to the new Minimum. Math.Max keeps the minimum at 1 or more.
			widthNumericUpDown.Minimum = Math.Max(1, _mapBounds.Right + (int)xOffsetNumericUpDown.Value);
			heightNumericUpDown.Minimum = Math.Max(1, _mapBounds.Bottom + (int)yOffsetNumericUpDown.Value);
		}
	}
}
