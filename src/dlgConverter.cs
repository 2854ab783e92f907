/*
 * Runs a modal measurement-conversion dialog. The user picks a category in cboType, which refills
 * the source and target unit lists, then enters a number and converts it with the Convert button
 * or by leaving the number box. The conversion is a nested switch on the lower-cased category,
 * source unit and target unit. Each leaf multiplies or divides the input, or for temperature also
 * applies an offset, then writes the result to the read-only results box and copies it to the
 * clipboard. All three combo boxes share one key handler that jumps to the next item starting with
 * the typed letter. Event handlers are attached in the control property setters, which run when
 * InitializeComponent assigns each control; ShowConverter then fills the category list, shows the
 * dialog and returns the last result text only when the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
	/// <summary>
	/// Units are kept as pipe-delimited string constants and split at run time. The layout puts
	/// labels in column 0 and inputs in column 1 of a nine-row table, with rows 1 and 7 as fixed
	/// 10-pixel spacers and the hint label spanning both columns in row 0. ControlBox is off, so
	/// the title bar has no close button and the toolstrip's Close and Cancel items end the dialog.
	/// </summary>
	[DesignerGenerated()]
	internal class dlgConverter : baseDlg
	{
	#region Variables, Properties, Constructor
		/// <summary>
		/// The delimiter is set before InitializeComponent, so it is in place before any handler
		/// wired during control creation can run; ShowConverter and UpdateMeasurementValues both
		/// split on its first character.
		/// </summary>
		public dlgConverter()
		{
			_delimPipe = "|";
			// Assigning each control to its property here is what attaches every event handler,
			// because the property setters below do the wiring.
			InitializeComponent();
		}

		// Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The component container is released only on an explicit Dispose (disposing is
				// true); on the finalizer path, managed objects are left alone.
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				// This sits in finally so the base form's disposal still runs if releasing the
				// component container throws.
				base.Dispose(disposing);
			}
		}
		/// <summary>
		/// Container for non-visual components; Dispose checks it for null before releasing it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgConverter));
			this.txtResults = new System.Windows.Forms.TextBox();
			this.Label5 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.txtNumber = new System.Windows.Forms.TextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.cboTo = new System.Windows.Forms.ComboBox();
			this.cboFrom = new System.Windows.Forms.ComboBox();
			this.cboType = new System.Windows.Forms.ComboBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label6 = new System.Windows.Forms.Label();
			this.btnConvert = new System.Windows.Forms.Button();
			this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnOK = new System.Windows.Forms.ToolStripButton();
			this.btnCancel = new System.Windows.Forms.ToolStripButton();
			this.sepCancel = new System.Windows.Forms.ToolStripSeparator();
			this.TableLayoutPanel1.SuspendLayout();
			this.ToolStrip1.SuspendLayout();
			this.SuspendLayout();

			//'TXTRESULTS
			this.txtResults.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtResults.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtResults.ForeColor = System.Drawing.Color.Black;
			this.txtResults.Location = new System.Drawing.Point(96, 141);
			this.txtResults.Name = "txtResults";
			this.txtResults.ReadOnly = true;
			this.txtResults.Size = new System.Drawing.Size(135, 21);
			this.txtResults.TabIndex = 5;
			this.txtResults.TabStop = false;

			//'Label5
			this.Label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.Label5.AutoSize = true;
			this.Label5.BackColor = System.Drawing.Color.Transparent;
			this.Label5.Location = new System.Drawing.Point(3, 144);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(53, 15);
			this.Label5.TabIndex = 11;
			this.Label5.Text = "Results:";

			//'Label4
			this.Label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.Label4.AutoSize = true;
			this.Label4.BackColor = System.Drawing.Color.Transparent;
			this.Label4.Location = new System.Drawing.Point(3, 117);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(87, 15);
			this.Label4.TabIndex = 10;
			this.Label4.Text = "Enter Number:";

			//'txtNumber
			this.txtNumber.BackColor = System.Drawing.Color.White;
			this.txtNumber.ForeColor = System.Drawing.Color.Black;
			this.txtNumber.Location = new System.Drawing.Point(96, 114);
			this.txtNumber.Name = "txtNumber";
			this.txtNumber.Size = new System.Drawing.Size(205, 21);
			this.txtNumber.TabIndex = 3;

			//'Label3
			this.Label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.Label3.AutoSize = true;
			this.Label3.BackColor = System.Drawing.Color.Transparent;
			this.Label3.Location = new System.Drawing.Point(3, 89);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(68, 15);
			this.Label3.TabIndex = 8;
			this.Label3.Text = "Convert To:";

			//'Label2
			this.Label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.Color.Transparent;
			this.Label2.Location = new System.Drawing.Point(3, 60);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(84, 15);
			this.Label2.TabIndex = 7;
			this.Label2.Text = "Convert From:";

			//'cboTo
			this.cboTo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboTo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboTo.BackColor = System.Drawing.Color.White;
			this.cboTo.ForeColor = System.Drawing.Color.Black;
			this.cboTo.FormattingEnabled = true;
			this.cboTo.Location = new System.Drawing.Point(96, 85);
			this.cboTo.Name = "cboTo";
			this.cboTo.Size = new System.Drawing.Size(205, 23);
			this.cboTo.Sorted = true;
			this.cboTo.TabIndex = 2;

			//'cboFrom
			this.cboFrom.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboFrom.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboFrom.BackColor = System.Drawing.Color.White;
			this.cboFrom.ForeColor = System.Drawing.Color.Black;
			this.cboFrom.FormattingEnabled = true;
			this.cboFrom.Location = new System.Drawing.Point(96, 56);
			this.cboFrom.Name = "cboFrom";
			this.cboFrom.Size = new System.Drawing.Size(205, 23);
			this.cboFrom.Sorted = true;
			this.cboFrom.TabIndex = 1;

			//'cboType
			this.cboType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboType.BackColor = System.Drawing.Color.White;
			this.cboType.ForeColor = System.Drawing.Color.Black;
			this.cboType.FormattingEnabled = true;
			this.cboType.Location = new System.Drawing.Point(96, 27);
			this.cboType.Name = "cboType";
			this.cboType.Size = new System.Drawing.Size(205, 23);
			this.cboType.Sorted = true;
			this.cboType.TabIndex = 0;

			//'Label1
			this.Label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.Color.Transparent;
			this.Label1.Location = new System.Drawing.Point(3, 31);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(82, 15);
			this.Label1.TabIndex = 3;
			this.Label1.Text = "Choose Type:";

			//'Label6
			this.Label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.Label6.AutoSize = true;
			this.Label6.BackColor = System.Drawing.Color.Transparent;
			this.TableLayoutPanel1.SetColumnSpan(this.Label6, 2);
			this.Label6.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.Label6.ForeColor = System.Drawing.Color.Black;
			this.Label6.Location = new System.Drawing.Point(3, 0);
			this.Label6.Name = "Label6";
			this.Label6.Size = new System.Drawing.Size(259, 14);
			this.Label6.TabIndex = 13;
			this.Label6.Text = "Choose from the drop-down lists and click 'Convert'";

			//'btnConvert
			this.btnConvert.AutoSize = true;
			this.btnConvert.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.btnConvert.Image = (System.Drawing.Image)resources.GetObject("btnConvert.Image");
			this.btnConvert.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnConvert.Location = new System.Drawing.Point(96, 178);
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.Size = new System.Drawing.Size(135, 28);
			this.btnConvert.TabIndex = 4;
			this.btnConvert.Text = "Convert";
			this.btnConvert.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnConvert.UseVisualStyleBackColor = true;

			//'TableLayoutPanel1
			this.TableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.TableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.TableLayoutPanel1.ColumnCount = 2;
			this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.TableLayoutPanel1.Controls.Add(this.cboType, 1, 2);
			this.TableLayoutPanel1.Controls.Add(this.cboFrom, 1, 3);
			this.TableLayoutPanel1.Controls.Add(this.Label5, 0, 6);
			this.TableLayoutPanel1.Controls.Add(this.txtNumber, 1, 5);
			this.TableLayoutPanel1.Controls.Add(this.btnConvert, 1, 8);
			this.TableLayoutPanel1.Controls.Add(this.Label4, 0, 5);
			this.TableLayoutPanel1.Controls.Add(this.Label3, 0, 4);
			this.TableLayoutPanel1.Controls.Add(this.Label2, 0, 3);
			this.TableLayoutPanel1.Controls.Add(this.Label1, 0, 2);
			this.TableLayoutPanel1.Controls.Add(this.txtResults, 1, 6);
			this.TableLayoutPanel1.Controls.Add(this.cboTo, 1, 4);
			this.TableLayoutPanel1.Controls.Add(this.Label6, 0, 0);
			this.TableLayoutPanel1.Location = new System.Drawing.Point(21, 50);
			this.TableLayoutPanel1.Name = "TableLayoutPanel1";
			this.TableLayoutPanel1.RowCount = 9;
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10.0f));
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10.0f));
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.Size = new System.Drawing.Size(366, 256);
			this.TableLayoutPanel1.TabIndex = 0;

			//'ToolStrip1
			this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.btnOK, this.sepCancel, this.btnCancel});
			this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
			this.ToolStrip1.Name = "ToolStrip1";
			this.ToolStrip1.Size = new System.Drawing.Size(390, 25);
			this.ToolStrip1.TabIndex = 8;
			this.ToolStrip1.Text = "ToolStrip1";

			//'btnOK
			this.btnOK.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.btnOK.Image = (System.Drawing.Image)resources.GetObject("btnOK.Image");
			this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(60, 22);
			this.btnOK.Text = "Close";

			//'btnCancel
			this.btnCancel.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(50, 22);
			this.btnCancel.Text = "Cancel";

			//'sepCancel
			this.sepCancel.Name = "sepCancel";
			this.sepCancel.Size = new System.Drawing.Size(6, 25);

			//'dlgConverter
			this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(390, 309);
			this.ControlBox = false;
			this.Controls.Add(this.ToolStrip1);
			this.Controls.Add(this.TableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Arial", 9.0f);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgConverter";
			this.ShowIcon = false;
			this.Text = "Measurement Converter";
			this.TableLayoutPanel1.ResumeLayout(false);
			this.TableLayoutPanel1.PerformLayout();
			this.ToolStrip1.ResumeLayout(false);
			this.ToolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Label, panel and separator properties like this one only store and return the control.
		/// The properties that carry events follow the detach-then-attach pattern shown in
		/// txtNumber.
		/// </summary>
		internal virtual Label Label1
		{
			get
			{
				return _Label1;
			}
			
			// Synchronized makes the setter lock on the form instance, so two threads cannot swap
			// the same control at the same time.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}

		internal virtual TextBox txtResults
		{
			get
			{
				return _txtResults;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtResults = value;
			}
		}

		internal virtual Label Label5
		{
			get
			{
				return _Label5;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label5 = value;
			}
		}

		internal virtual Label Label4
		{
			get
			{
				return _Label4;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label4 = value;
			}
		}

		internal virtual TextBox txtNumber
		{
			get
			{
				return _txtNumber;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The handler is unhooked from the old text box before the field changes and
				// hooked to the new one afterwards. Replacing the control therefore never leaves a
				// stale or doubled subscription.
				EventHandler handler = CalculateConversion;
				if (_txtNumber != null)
				{
					_txtNumber.LostFocus -= handler;
				}

				_txtNumber = value;
				if (_txtNumber != null)
				{
					// Losing focus runs the same conversion as the Convert button, so tabbing or
					// clicking away from the number box converts. If an input is missing, its
					// prompt appears at that moment too.
					_txtNumber.LostFocus += handler;
				}
			}
		}

		internal virtual Label Label3
		{
			get
			{
				return _Label3;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label3 = value;
			}
		}

		internal virtual Label Label2
		{
			get
			{
				return _Label2;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}

		internal virtual ComboBox cboTo
		{
			get
			{
				return _cboTo;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// cboTo uses the key handler named after cboType; the handler acts on whichever
				// combo raised the event, so one method serves all three.
				KeyPressEventHandler handler = cboType_KeyPress;
				if (_cboTo != null)
				{
					_cboTo.KeyPress -= handler;
				}

				_cboTo = value;
				if (_cboTo != null)
				{
					_cboTo.KeyPress += handler;
				}
			}
		}

		internal virtual ComboBox cboFrom
		{
			get
			{
				return _cboFrom;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same shared key handler as cboTo, with the same detach-before-replace order.
				KeyPressEventHandler handler = cboType_KeyPress;
				if (_cboFrom != null)
				{
					_cboFrom.KeyPress -= handler;
				}

				_cboFrom = value;
				if (_cboFrom != null)
				{
					_cboFrom.KeyPress += handler;
				}
			}
		}

		internal virtual ComboBox cboType
		{
			get
			{
				return _cboType;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler handler = cboType_KeyPress;
				// cboType gets both the shared key handler and a TextChanged handler. TextChanged
				// fires on every selection or edit of the category text, so the unit lists are
				// rebuilt on each change.
				EventHandler handler1 = UpdateMeasurementValues;
				if (_cboType != null)
				{
					_cboType.KeyPress -= handler;
					_cboType.TextChanged -= handler1;
				}

				_cboType = value;
				if (_cboType != null)
				{
					_cboType.KeyPress += handler;
					_cboType.TextChanged += handler1;
				}
			}
		}

		internal virtual Label Label6
		{
			get
			{
				return _Label6;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label6 = value;
			}
		}

		internal virtual Button btnConvert
		{
			get
			{
				return _btnConvert;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Clicking Convert and leaving txtNumber both run CalculateConversion, so both
				// paths validate and convert in exactly the same way.
				EventHandler handler = CalculateConversion;
				if (_btnConvert != null)
				{
					_btnConvert.Click -= handler;
				}

				_btnConvert = value;
				if (_btnConvert != null)
				{
					_btnConvert.Click += handler;
				}
			}
		}

		internal virtual TableLayoutPanel TableLayoutPanel1
		{
			get
			{
				return _TableLayoutPanel1;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TableLayoutPanel1 = value;
			}
		}

		internal virtual ToolStrip ToolStrip1
		{
			get
			{
				return _ToolStrip1;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ToolStrip1 = value;
			}
		}

		internal virtual ToolStripButton btnOK
		{
			get
			{
				return _btnOK;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// btnOK is the toolstrip item labelled Close; its click ends the dialog with OK
				// when validation passes, which lets ShowConverter return the result text.
				EventHandler handler = btnOK_Click;
				if (_btnOK != null)
				{
					_btnOK.Click -= handler;
				}

				_btnOK = value;
				if (_btnOK != null)
				{
					_btnOK.Click += handler;
				}
			}
		}

		internal virtual ToolStripButton btnCancel
		{
			get
			{
				return _btnCancel;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Cancel ends the dialog with a Cancel result, so ShowConverter returns an empty
				// string.
				EventHandler handler = btnCancel_Click;
				if (_btnCancel != null)
				{
					_btnCancel.Click -= handler;
				}

				_btnCancel = value;
				if (_btnCancel != null)
				{
					_btnCancel.Click += handler;
				}
			}
		}

		internal virtual ToolStripSeparator sepCancel
		{
			get
			{
				return _sepCancel;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_sepCancel = value;
			}
		}
		/// <summary>
		/// Backing fields for the control properties above. Assign controls through the properties
		/// rather than these fields, or the event wiring in the setters is skipped.
		/// </summary>
		private Label _Label1;
		private TextBox _txtResults;
		private Label _Label5;
		private Label _Label4;
		private TextBox _txtNumber;
		private Label _Label3;
		private Label _Label2;
		private ComboBox _cboTo;
		private ComboBox _cboFrom;
		private ComboBox _cboType;
		private Label _Label6;
		private Button _btnConvert;
		private TableLayoutPanel _TableLayoutPanel1;
		private ToolStrip _ToolStrip1;
		private ToolStripButton _btnOK;
		private ToolStripButton _btnCancel;
		private ToolStripSeparator _sepCancel;
		/// <summary>
		/// Delimiter for the constants below; only its first character is used as the split
		/// character.
		/// </summary>
		private string _delimPipe;
		/// <summary>
		/// Category names offered in cboType. Each must appear, lower-cased, as a case label in
		/// both UpdateMeasurementValues and CalculateConversion, or selecting it loads no units and
		/// converts nothing.
		/// </summary>
		private const string CONVERSION_TYPES = "Length|Weight|Volume|Speed|Power|Temperature|Area";
		/// <summary>
		/// Each unit entry, lower-cased, must equal a case label under its category in
		/// CalculateConversion. A missing label falls to that block's default, which yields -1.
		/// </summary>
		private const string LENGTH_VALUES = "Kilometer(s)|Meter(s)|Decimeter(s)|Centimeter(s)|Millimeter(s)|Statute Mile(s)|Yard(s)|Feet|Inches";
		private const string AREA_VALUES = "Hectares|Acres|Square Rods";
		/// <summary>
		/// Used for the Weight category: UpdateMeasurementValues maps "weight" to this constant
		/// despite the different name.
		/// </summary>
		private const string MASS_VALUES = "Kilogram(s)|Gram(s)|Milligram(s)|Metric Tonne(s)|Short Ton(s)|Pound(s)|Ounce(s)";
		/// <summary>
		/// Liter(s) and Cubic Decimeter(s) are separate entries, as are Milliliter(s) and Cubic
		/// Centimeter(s), but each pair shares case labels in CalculateConversion and so converts
		/// identically.
		/// </summary>
		private const string VOLUME_VALUES = "Liter(s)|Milliliter(s)|Cubic Centimeter(s)|Cubic Decimeter(s)|Quart(s)|Pint(s)|Gallon(s)|Cup(s)|Cubic Feet|Fluid Ounce(s)|Cubic Inch(es)";
		private const string SPEED_VALUES = "Kilometers/Hour|Miles/Hour|Meters/Hour|Meters/Second|Feet/Hour";
		/// <summary>
		/// Watts and Joules/Second likewise share case labels and convert to each other 1:1.
		/// </summary>
		private const string POWER_VALUES = "Horsepower|Watts|Kilowatts|Joules/Second";
		/// <summary>
		/// Temperature is the only category whose conversion uses an offset as well as a factor.
		/// </summary>
		private const string TEMPERATURE_VALUES = "Degrees Centigrade|Degrees Fahrenheit";

	#endregion

	#region Private Section
		/// <summary>
		/// Entry point. It prepares the dialog, shows it modally and returns txtResults.Text if the
		/// dialog closed with OK, otherwise an empty string. Any exception is logged and also
		/// yields an empty string.
		/// </summary>
		internal string ShowConverter()
		{
			string Conversion = "";
			int i = 0;

			try
			{
				
				_myName = "Converter.";
				_isClosing = false;
				
				// The clipboard is cleared each time the dialog opens; CalculateConversion later
				// puts each new result there.
				Clipboard.Clear();
				_allowEnterToCloseForm = false;
				_backcolorDark = gPrefs.PrefFormBackColor;
				
				ComboBox temp_cboType = cboType;
				// The category constant is split on the pipe. cboType is Sorted, so the list
				// appears as Area, Length, Power, Speed, Temperature, Volume, Weight regardless of
				// the order in the constant.
				string[] itms = CONVERSION_TYPES.Split(Conversions.ToChar(_delimPipe));
		
				// GetUpperBound(0) is the last index (6 for seven categories), so the inclusive
				// loop adds every entry.
				int limit = itms.GetUpperBound(0);
				for (i = 0; i <= limit; i++)
				{
					temp_cboType.Items.Add(itms[i]);
				}
				temp_cboType = null;

				Form argfrm = this;
				// LocateMe is called before ShowDialog and LocateMeSave after it returns,
				// bracketing the modal session; both take the form by ref through a local
				// variable.
				gForms.LocateMe(ref argfrm);
				
				// ShowDialog blocks until a button handler sets DialogResult. Only OK passes the
				// result text back; Cancel leaves Conversion empty.
				if (ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					Conversion = txtResults.Text;
				}
				
				Form argfrm1 = this;
				gForms.LocateMeSave(ref argfrm1);
			}
			catch (Exception exc)
			{
				Exception ex = exc;
				Conversion = "";
				// The error is logged with the message and full exception text, and an empty
				// string is returned so callers see the same value as a cancel.
				gLogs.WriteErrorLog("ShowConverter Failed:" + "\r\n" + ex.Message + "\r\n" + ex.ToString(), Conversions.ToString(true), false);
			}

			return Conversion;
		}

		/// <summary>
		/// All three combos share this handler. A printable key selects the next item below the
		/// current selection whose text starts with that letter, wrapping to the top when nothing
		/// below matches. Example with the sorted length list Centimeter(s), Decimeter(s), Feet,
		/// Inches, Kilometer(s), Meter(s), Millimeter(s), Statute Mile(s), Yard(s): with Meter(s)
		/// at index 5 selected, pressing m searches 6 to 8 and picks Millimeter(s). With
		/// Millimeter(s) at 6, it finds nothing in 7 to 8 and wraps round to Meter(s) at 5.
		/// </summary>
		private void cboType_KeyPress(System.Object sender, KeyPressEventArgs e)
		{
			ComboBox cbo = (ComboBox)sender;

			int idxCurSel = cbo.SelectedIndex;
			// Strings.Asc gives the character code used for the printable-range test below.
			int iAscKeyCode = Conversions.ToInteger(Strings.Asc(e.KeyChar));
			// Matching uses the first letter only and ignores case, because both the key and each
			// item are lower-cased.
			string strLastChar = e.KeyChar.ToString().ToLower();
			bool found = false;
			int i = 0;

			try
			{
				//'Ignore control characters and keys outside the printable Ascii range
				if (iAscKeyCode < 32 || iAscKeyCode > 127)
				{
					// Backspace (8), Enter (13) and other keys outside 32 to 127 keep their
					// default handling, because Handled stays false.
					return;
				}

				// Marking every printable key as handled stops the character from reaching the
				// text portion. The letter picks an item rather than editing the text, even when
				// no item matches.
				e.Handled = true;

										//    ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
										//		   SEARCH BELOW CURRENT SELECTION
										//    ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
				ComboBox temp_cbo = cbo;
				// The search starts one past the current index. With no selection (-1) it starts
				// at 0, and the wrap-around pass below then has an empty range.
				int limit = idxCurSel + 1;
				int limit1 = temp_cbo.Items.Count - 1;
				for (i = limit; i <= limit1; i++)
				{
					if (temp_cbo.Items[i].ToString().ToLower().StartsWith(strLastChar))
					{
						temp_cbo.Text = temp_cbo.Items[i].ToString();
						found = true;
						break;
					}
				}
					

										//    ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
										//		 SEARCH FROM TOP THOUGH TO CURRENT SELECTION
										//    ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
				if (!found)
				{
					// The second pass covers index 0 through the current index inclusive, so when
					// the current item is the only match it is selected again.
					int limit2 = idxCurSel;
					for (i = 0; i <= limit2; i++)
					{
						if (temp_cbo.Items[i].ToString().ToLower().StartsWith(strLastChar))
						{
							temp_cbo.Text = temp_cbo.Items[i].ToString();
							found = true;
							break;
						}
					}
				}
				

				if (found)
				{
					// SelectAll highlights the chosen item's text. If no item starts with the
					// letter, nothing changes, yet the key is still swallowed.
					temp_cbo.SelectAll();
				}
				temp_cbo = null;
			}
			catch (Exception exc)
			{
				Exception ex = exc;
				// Failures are logged and the keystroke is otherwise ignored.
				gLogs.WriteToLog(ref ex, true);
			}
		}

		/// <summary>
		/// Maps the category, ignoring case, to its unit constant and loads the same units into
		/// both cboFrom and cboTo. It then clears the number and result boxes so that a result from
		/// another category cannot remain on screen.
		/// </summary>
		private void UpdateMeasurementValues(System.Object sender, EventArgs e)
		{
			string ConvType = cboType.Text;
			string[] arr = null;
			string values = "";

			try
			{
				
				if (ConvType.Length <= 0)
				{
					// An empty category returns before anything is cleared, leaving the unit lists
					// and both boxes as they were.
					return;
				}

				switch (ConvType.ToLower())
				{
					case "length":
						values = LENGTH_VALUES;
						break;
					case "area":
						values = AREA_VALUES;
						break;
					case "weight":
						values = MASS_VALUES;
						break;
					case "volume":
						values = VOLUME_VALUES;
						break;
					case "speed":
						values = SPEED_VALUES;
						break;
					case "power":
						values = POWER_VALUES;
						break;
					case "temperature":
						values = TEMPERATURE_VALUES;
						break;
					default:
						// An unknown category gives an empty unit string, so the existing unit
						// lists are kept, but the number and result boxes are still cleared below.
						values = "";
						break;
				}
				

				if (values.Length > 0)
				{
					// Strings.Split with a limit of -1 returns every piece; for example,
					// Temperature yields two entries and Volume eleven.
					arr = Strings.Split(values, Conversions.ToString(Conversions.ToChar(_delimPipe)), -1, CompareMethod.Binary);
					int i = 0;

					// Both lists are cleared first, so switching category replaces the units
					// instead of appending them.
					cboFrom.Items.Clear();
					cboTo.Items.Clear();
					
					int limit = arr.GetUpperBound(0);
					for (i = 0; i <= limit; i++)
					{
						cboFrom.Items.Add(arr[i]);
						cboTo.Items.Add(arr[i]);
					}
				}

				// Runs for any non-empty category, known or not.
				txtNumber.Text = "";
				txtResults.Text = "";
			}
			catch (Exception exc)
			{
				Exception ex = exc;
				gLogs.WriteToLog(ref ex, true);
			}
			finally
			{
				arr = null;
			}
		}

		/// <summary>
		/// Validates the category, source unit, target unit and number in that order, stopping at
		/// the first gap with a prompt and moving focus to the control concerned. It then converts
		/// through a three-level switch on the lower-cased category, source unit and target unit,
		/// where each leaf applies one formula to num. Example: Length, Meter(s) to Feet with 10
		/// gives 10 * 3.2808 = 32.808. The result is shown in txtResults and copied to the
		/// clipboard.
		/// </summary>
		private void CalculateConversion(System.Object sender, EventArgs e)
		{
			string cbo = "";
			string from_type = "";
			string to_type = "";
			double num = 0;

			try
			{
				
				// The category is lower-cased but not trimmed, so whitespace-only text passes this
				// check. Unit names below are trimmed as well as lower-cased at each switch.
				cbo = cboType.Text.ToLower();
				if (Strings.Len(cbo) == 0)
				{
					MessageBox.Show("Please select the type of Conversion.", "More Info Required");
					cboType.Select();
					return;
				}

				from_type = cboFrom.Text.Trim();
				if (from_type.Length == 0)
				{
					MessageBox.Show("Please select the source type.", "More Info Required");
					cboFrom.Select();
					return;
				}

				to_type = cboTo.Text.Trim();
				if (to_type.Length == 0)
				{
					MessageBox.Show("Please select the target type.", "More Info Required");
					cboTo.Select();
					return;
				}

				// Whitespace-only input counts as empty.
				if (txtNumber.Text.Trim().Length <= 0)
				{
					MessageBox.Show("Please enter a number to convert.", "More Info Required");
					txtNumber.Select();
					return;
				}
				else
				{
					// Versioned.IsNumeric screens the text before double.Parse. If Parse still
					// rejects it, the exception goes to the catch at the end and is logged rather
					// than shown as a prompt.
					if (!Versioned.IsNumeric(txtNumber.Text))
					{
						MessageBox.Show("Please enter a valid number to convert.", "More Info Required");
						txtNumber.Select();
						return;
					}
					num = double.Parse(txtNumber.Text);
				}
				
				// results starts at 0. Each same-unit leaf returns num unchanged, and in blocks
				// that have a default branch an unmatched unit gives -1.
				double results = 0;

				switch (cbo)
				{
					// Metric-to-metric factors are powers of ten, while factors to imperial units
					// are rounded. For example, 1 km * 0.6214 = 0.6214 mile, while a mile back to
					// km uses 1.60934, so a round trip gives about 1.00004 rather than exactly 1.
					case "length":
						switch (from_type.ToLower())
						{
							case "kilometer(s)":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num;
										break;
									case "meter(s)":
										results = num * 1000;
										break;
									case "decimeter(s)":
										results = num * 10000;
										break;
									case "centimeter(s)":
										results = num * 100000;
										break;
									case "millimeter(s)":
										results = num * 1000000;
										break;
									case "statute mile(s)":
										results = num * 0.6214;
										break;
									case "yard(s)":
										results = num * 1093.6;
										break;
									case "feet":
										results = num * 3280.8;
										break;
									case "inches":
										results = num * 39370;
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "meter(s)":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num / 1000;
										break;
									case "meter(s)":
										results = num;
										break;
									case "decimeter(s)":
										results = num * 10;
										break;
									case "centimeter(s)":
										results = num * 100;
										break;
									case "millimeter(s)":
										results = num * 1000;
										break;
									case "statute mile(s)":
										results = num * 0.0006214;
										break;
									case "yard(s)":
										results = num * 1.0936;
										break;
									case "feet":
										results = num * 3.2808;
										break;
									case "inches":
										results = num * 39.37;
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "decimeter(s)":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num / 10000;
										break;
									case "meter(s)":
										results = num / 10;
										break;
									case "decimeter(s)":
										results = num;
										break;
									case "centimeter(s)":
										results = num * 10;
										break;
									case "millimeter(s)":
										results = num * 100;
										break;
									case "statute mile(s)":
										results = num * 0.00006214;
										break;
									case "yard(s)":
										results = num * 0.10936;
										break;
									case "feet":
										results = num * 0.32808;
										break;
									case "inches":
										results = num * 3.937;
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "centimeter(s)":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num / 100000;
										break;
									case "meter(s)":
										results = num / 100;
										break;
									case "decimeter(s)":
										results = num / 10;
										break;
									case "centimeter(s)":
										results = num;
										break;
									case "millimeter(s)":
										results = num * 10;
										break;
									case "statute mile(s)":
										results = num * 0.000006214;
										break;
									case "yard(s)":
										results = num * 0.010936;
										break;
									case "feet":
										results = num * 0.032808;
										break;
									case "inches":
										results = num * 0.3937;
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "millimeter(s)":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num / 1000000;
										break;
									case "meter(s)":
										results = num / 1000;
										break;
									case "decimeter(s)":
										results = num / 100;
										break;
									case "centimeter(s)":
										results = num / 10;
										break;
									case "millimeter(s)":
										results = num;
										break;
									case "statute mile(s)":
										results = num * 0.0000006214;
										break;
									case "yard(s)":
										results = num * 0.0010936;
										break;
									case "feet":
										results = num * 0.0032808;
										break;
									case "inches":
										results = num * 0.03937;
										break;
									default:
										results = -1;
										break;
								}
								break;
							// Imperial ratios here are exact: 1 mile = 1760 yards = 5280 feet =
							// 63360 inches, so 3 miles to yards gives 3 * 1760 = 5280.
							case "statute mile(s)":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num * 1.60934;
										break;
									case "meter(s)":
										results = num * 1609.34;
										break;
									case "decimeter(s)":
										results = num * 16093.4400;
										break;
									case "centimeter(s)":
										results = num * 160934.4;
										break;
									case "millimeter(s)":
										results = num * 1609344;
										break;
									case "statute mile(s)":
										results = num;
										break;
									case "yard(s)":
										results = num * 1760;
										break;
									case "feet":
										results = num * 5280;
										break;
									case "inches":
										results = num * 63360;
										break;
									default:
										results = -1;
										break;
								}
								break;
							// The yard is 0.9144 m exactly, so 2 yards to meters gives 2 * 0.9144
							// = 1.8288.
							case "yard(s)":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num * 0.0009144;
										break;
									case "meter(s)":
										results = num * 0.9144;
										break;
									case "decimeter(s)":
										results = num * 9.144;
										break;
									case "centimeter(s)":
										results = num * 91.44;
										break;
									case "millimeter(s)":
										results = num * 914.4;
										break;
									case "statute mile(s)":
										results = num / 1760;
										break;
									case "yard(s)":
										results = num;
										break;
									case "feet":
										results = num * 3;
										break;
									case "inches":
										results = num * 36;
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "feet":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num * 0.0003048;
										break;
									case "meter(s)":
										results = num * 0.3048;
										break;
									case "decimeter(s)":
										results = num * 3.048;
										break;
									case "centimeter(s)":
										results = num * 30.48;
										break;
									case "millimeter(s)":
										results = num * 304.8;
										break;
									case "statute mile(s)":
										results = num / 5280;
										break;
									case "yard(s)":
										results = num / 3;
										break;
									case "feet":
										results = num;
										break;
									case "inches":
										results = num * 12;
										break;
									default:
										results = -1;
										break;
								}
								break;
							// Conversions to larger imperial units divide instead of multiplying
							// by a rounded factor; for example, 24 inches / 12 = 2 feet.
							case "inches":
								switch (to_type.ToLower())
								{
									case "kilometer(s)":
										results = num * 0.0000254;
										break;
									case "meter(s)":
										results = num * 0.0254;
										break;
									case "decimeter(s)":
										results = num * 0.254;
										break;
									case "centimeter(s)":
										results = num * 2.54;
										break;
									case "millimeter(s)":
										results = num * 25.4;
										break;
									case "statute mile(s)":
										results = num / 63360;
										break;
									case "yard(s)":
										results = num / 36;
										break;
									case "feet":
										results = num / 12;
										break;
									case "inches":
										results = num;
										break;
									default:
										results = -1;
										break;
								}
								break;
							default:
								results = -1;
								break;
						}
						break;
					// 2 hectares to acres gives 2 * 2.47 = 4.94; acres to square rods multiplies
					// by 160, so 0.5 acre gives 80 square rods.
					case "area":
						switch (Strings.LCase(from_type))
						{
							case "hectares":
								switch (Strings.LCase(to_type))
								{
									case "hectares":
										results = num;
										break;
									case "acres":
										results = (num * 2.47);
										break;
									case "square rods":
										results = (num * 395.2);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "acres":
								switch (Strings.LCase(to_type))
								{
									case "hectares":
										results = (num * 0.4047);
										break;
									case "acres":
										results = num;
										break;
									case "square rods":
										results = (num * 160);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "square rods":
								switch (Strings.LCase(to_type))
								{
									case "hectares":
										results = (num * 0.00252937500000);
										break;
									case "acres":
										results = (num * 0.00625);
										break;
									case "square rods":
										results = num;
										break;
									default:
										results = -1;
										break;
								}
								break;
							default:
								results = -1;
								break;
						}
						break;
					// Weight uses MASS_VALUES names; for example, 5 kilogram(s) to pound(s) gives
					// 5 * 2.2046 = 11.023.
					case "weight":
						switch (Strings.LCase(from_type))
						{
							case "kilogram(s)":
								switch (Strings.LCase(to_type))
								{
									case "kilogram(s)":
										results = num;
										break;
									case "gram(s)":
										results = (num * 1000);
										break;
									case "milligram(s)":
										results = num * 1000000;
										break;
									case "metric tonne(s)":
										results = (num * 0.001);
										break;
									case "short ton(s)":
										results = (num * 0.001102);
										break;
									case "pound(s)":
										results = (num * 2.2046);
										break;
									case "ounce(s)":
										results = (num * 35.2736);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "gram(s)":
								switch (Strings.LCase(to_type))
								{
									case "kilogram(s)":
										results = (num / 1000);
										break;
									case "gram(s)":
										results = num;
										break;
									case "milligram(s)":
										results = (num * 1000);
										break;
									case "metric tonne(s)":
										results = (num * 0.000001);
										break;
									case "short ton(s)":
										results = (num * 0.000001102);
										break;
									case "pound(s)":
										results = (num * 0.0022046);
										break;
									case "ounce(s)":
										results = (num * 0.0352736);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "milligram(s)":
								switch (Strings.LCase(to_type))
								{
									case "kilogram(s)":
										results = (num / 1000000);
										break;
									case "gram(s)":
										results = (num / 1000);
										break;
									case "milligram(s)":
										results = num;
										break;
									case "metric tonne(s)":
										results = (num * 0.000000001);
										break;
									case "short ton(s)":
										results = (num * 0.000000001102);
										break;
									case "pound(s)":
										results = (num * 0.0000022046);
										break;
									case "ounce(s)":
										results = (num * 0.0000352736);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "metric tonne(s)":
								switch (Strings.LCase(to_type))
								{
									case "kilogram(s)":
										results = (num * 1000);
										break;
									case "gram(s)":
										results = (num * 1000000);
										break;
									case "milligram(s)":
										results = (num * 1000000000);
										break;
									case "metric tonne(s)":
										results = num;
										break;
									case "short ton(s)":
										results = (num * 1.102);
										break;
									case "pound(s)":
										results = (num * 2204);
										break;
									case "ounce(s)":
										results = (num * 35264);
										break;
									default:
										results = -1;
										break;
								}
								break;
							// 1 short ton = 2000 pounds = 32000 ounces, so 2 short tons to pounds
							// gives 4000.
							case "short ton(s)":
								switch (Strings.LCase(to_type))
								{
									case "kilogram(s)":
										results = (num * 907.44);
										break;
									case "gram(s)":
										results = (num * 907440);
										break;
									case "milligram(s)":
										results = (num * 907440000);
										break;
									case "metric tonne(s)":
										results = (num * 0.90744);
										break;
									case "short ton(s)":
										results = num;
										break;
									case "pound(s)":
										results = (num * 2000);
										break;
									case "ounce(s)":
										results = (num * 32000);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "pound(s)":
								switch (Strings.LCase(to_type))
								{
									case "kilogram(s)":
										results = (num * 0.4536);
										break;
									case "gram(s)":
										results = (num * 453.6);
										break;
									case "milligram(s)":
										results = (num * 453600);
										break;
									case "metric tonne(s)":
										results = (num * 0.0004537);
										break;
									case "short ton(s)":
										results = (num * 0.0005);
										break;
									case "pound(s)":
										results = num;
										break;
									case "ounce(s)":
										results = (num * 16);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "ounce(s)":
								switch (Strings.LCase(to_type))
								{
									case "kilogram(s)":
										results = (num * 0.02835);
										break;
									case "gram(s)":
										results = (num * 28.35);
										break;
									case "milligram(s)":
										results = (num * 28350);
										break;
									case "metric tonne(s)":
										results = (num * 0.00002836);
										break;
									case "short ton(s)":
										results = (num * 0.0000312500);
										break;
									case "pound(s)":
										results = (num / 16);
										break;
									case "ounce(s)":
										results = num;
										break;
									default:
										results = -1;
										break;
								}
								break;
						}
						break;
					// Paired case labels make Liter(s) and Cubic Decimeter(s), and Milliliter(s)
					// and Cubic Centimeter(s), interchangeable as source or target. For example, 2
					// liters to cubic centimeters gives 2 * 1000 = 2000.
					case "volume":
						switch (Strings.LCase(from_type))
						{
							case "liter(s)":
							case "cubic decimeter(s)":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = num;
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = (num * 1000);
										break;
									case "quart(s)":
										results = (num * 1.057);
										break;
									case "pint(s)":
										results = (num * 2.112);
										break;
									case "gallon(s)":
										results = (num * 0.2642);
										break;
									case "cup(s)":
										results = (num * 4.224);
										break;
									case "cubic feet":
										results = (num * 0.0353);
										break;
									case "fluid ounce(s)":
										results = (num * 33.792);
										break;
									case "cubic inch(es)":
										results = (num * 60.9);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "milliliter(s)":
							case "cubic centimeter(s)":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = (num * 0.001);
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = num;
										break;
									case "quart(s)":
										results = (num * 0.001057);
										break;
									case "pint(s)":
										results = (num * 0.002112);
										break;
									case "gallon(s)":
										results = (num * 0.0002642);
										break;
									case "cup(s)":
										results = (num * 0.004224);
										break;
									case "cubic feet":
										results = (num * 0.0000353);
										break;
									case "fluid ounce(s)":
										results = (num * 0.033792);
										break;
									case "cubic inch(es)":
										results = (num * 0.0609);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "quart(s)":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = (num * 0.9464);
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = (num * 946.4);
										break;
									case "quart(s)":
										results = num;
										break;
									case "pint(s)":
										results = (num * 2);
										break;
									case "gallon(s)":
										results = (num / 4);
										break;
									case "cup(s)":
										results = (num * 4);
										break;
									case "cubic feet":
										results = (num * 0.0334);
										break;
									case "fluid ounce(s)":
										results = (num * 32);
										break;
									case "cubic inch(es)":
										results = (num * 57.6);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "pint(s)":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = (num * 0.473);
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = (num * 473);
										break;
									case "quart(s)":
										results = (num / 2);
										break;
									case "pint(s)":
										results = num;
										break;
									case "gallon(s)":
										results = (num / 8);
										break;
									case "cup(s)":
										results = (num * 2);
										break;
									case "cubic feet":
										results = (num * 0.0167);
										break;
									case "fluid ounce(s)":
										results = (num * 16);
										break;
									case "cubic inch(es)":
										results = (num * 28.8);
										break;
									default:
										results = -1;
										break;
								}
								break;
							// The exact ratios 1 gallon = 4 quarts = 8 pints = 16 cups = 128 fluid
							// ounces hold here; only the metric and cubic factors are rounded.
							case "gallon(s)":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = (num * 3.785);
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = (num * 3785);
										break;
									case "quart(s)":
										results = (num * 4);
										break;
									case "pint(s)":
										results = (num * 8);
										break;
									case "gallon(s)":
										results = num;
										break;
									case "cup(s)":
										results = (num * 16);
										break;
									case "cubic feet":
										results = (num * 0.1337);
										break;
									case "fluid ounce(s)":
										results = (num * 128);
										break;
									case "cubic inch(es)":
										results = (num * 230.6);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "cup(s)":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = (num * 0.2366);
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = (num * 236.6);
										break;
									case "quart(s)":
										results = (num / 4);
										break;
									case "pint(s)":
										results = (num / 2);
										break;
									case "gallon(s)":
										results = (num / 16);
										break;
									case "cup(s)":
										results = num;
										break;
									case "cubic feet":
										results = (num * 0.00835);
										break;
									case "fluid ounce(s)":
										results = (num * 8);
										break;
									case "cubic inch(es)":
										results = (num * 14.42);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "cubic feet":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = (num * 28.32);
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = (num * 28320);
										break;
									case "quart(s)":
										results = (num * 29.91);
										break;
									case "pint(s)":
										results = (num * 59.83);
										break;
									case "gallon(s)":
										results = (num * 7.478);
										break;
									case "cup(s)":
										results = (num * 119.7);
										break;
									case "cubic feet":
										results = num;
										break;
									case "fluid ounce(s)":
										results = (num * 957.5);
										break;
									case "cubic inch(es)":
										results = (num * 1728);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "fluid ounce(s)":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = (num * 0.0295);
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = (num * 29.5);
										break;
									case "quart(s)":
										results = (num * 0.031250);
										break;
									case "pint(s)":
										results = (num * 0.062500);
										break;
									case "gallon(s)":
										results = (num * 0.007812500);
										break;
									case "cup(s)":
										results = (num * 0.125000);
										break;
									case "cubic feet":
										results = (num * 0.001040);
										break;
									case "fluid ounce(s)":
										results = num;
										break;
									case "cubic inch(es)":
										results = (num * 1.775000);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "cubic inch(es)":
								switch (Strings.LCase(to_type))
								{
									case "liter(s)":
									case "cubic decimeter(s)":
										results = (num * 0.0162);
										break;
									case "milliliter(s)":
									case "cubic centimeter(s)":
										results = (num * 16.2);
										break;
									case "quart(s)":
										results = (num * 0.0173);
										break;
									case "pint(s)":
										results = (num * 0.0346);
										break;
									case "gallon(s)":
										results = (num * 0.004330);
										break;
									case "cup(s)":
										results = (num * 0.0692);
										break;
									case "cubic feet":
										results = (num * 0.000578);
										break;
									case "fluid ounce(s)":
										results = (num * 0.553000);
										break;
									case "cubic inch(es)":
										results = num;
										break;
									default:
										results = -1;
										break;
								}
								break;
						}
						break;
					// For example, 10 meters/second to kilometers/hour gives 10 * 3.6 = 36.
					case "speed":
						switch (Strings.LCase(from_type))
						{
							case "kilometers/hour":
								switch (Strings.LCase(to_type))
								{
									case "kilometers/hour":
										results = num;
										break;
									case "miles/hour":
										results = (num * 0.6214);
										break;
									case "meters/hour":
										results = (num * 1000);
										break;
									case "meters/second":
										results = (num * 0.277);
										break;
									case "feet/hour":
										results = (num * 3280);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "miles/hour":
								switch (Strings.LCase(to_type))
								{
									case "kilometers/hour":
										results = (num * 1.609);
										break;
									case "miles/hour":
										results = num;
										break;
									case "meters/hour":
										results = (num * 1609);
										break;
									case "meters/second":
										results = (num * 0.447);
										break;
									case "feet/hour":
										results = (num * 5280);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "meters/hour":
								switch (Strings.LCase(to_type))
								{
									case "kilometers/hour":
										results = (num * 0.001);
										break;
									case "miles/hour":
										results = (num * 0.0006214);
										break;
									case "meters/hour":
										results = num;
										break;
									case "meters/second":
										results = (num * 0.000277);
										break;
									case "feet/hour":
										results = (num * 3.28);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "meters/second":
								switch (Strings.LCase(to_type))
								{
									case "kilometers/hour":
										results = (num * 3.6);
										break;
									case "miles/hour":
										results = (num * 2.237);
										break;
									case "meters/hour":
										results = (num * 3600);
										break;
									case "meters/second":
										results = num;
										break;
									case "feet/hour":
										results = (num * 11842);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "feet/hour":
								switch (Strings.LCase(to_type))
								{
									case "kilometers/hour":
										results = (num * 0.000305);
										break;
									case "miles/hour":
										results = (num * 0.000189);
										break;
									case "meters/hour":
										results = (num * 0.305);
										break;
									case "meters/second":
										results = (num * 0.0000847);
										break;
									case "feet/hour":
										results = num;
										break;
									default:
										results = -1;
										break;
								}
								break;
						}
						break;
					// Watts and Joules/Second share labels and are treated as equal; 2 horsepower
					// to watts gives 2 * 746 = 1492.
					case "power":
						switch (Strings.LCase(from_type))
						{
							case "horsepower":
								switch (Strings.LCase(to_type))
								{
									case "horsepower":
										results = num;
										break;
									case "kilowatts":
										results = (num * 0.746);
										break;
									case "watts":
									case "joules/second":
										results = (num * 746);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "watts":
							case "joules/second":
								switch (Strings.LCase(to_type))
								{
									case "horsepower":
										results = (num * 0.00134);
										break;
									case "watts":
									case "joules/second":
										results = num;
										break;
									case "kilowatts":
										results = (num * 0.001);
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "kilowatts":
								switch (Strings.LCase(to_type))
								{
									case "horsepower":
										results = (num * 1.341);
										break;
									case "watts":
									case "joules/second":
										results = (num * 1000);
										break;
									case "kilowatts":
										results = num;
										break;
									default:
										results = -1;
										break;
								}
								break;
						}
						break;
					// This is the one category that adds an offset as well as a factor: 100 °C
					// gives 100 * 1.8 + 32 = 212 °F, and 212 °F gives (212 - 32) / 1.8 = 100 °C.
					case "temperature":
						switch (Strings.LCase(from_type))
						{
							case "degrees centigrade":
								switch (Strings.LCase(to_type))
								{
									case "degrees centigrade":
										results = num;
										break;
									case "degrees fahrenheit":
										results = (num * 1.8) + 32;
										break;
									default:
										results = -1;
										break;
								}
								break;
							case "degrees fahrenheit":
								switch (Strings.LCase(to_type))
								{
									case "degrees centigrade":
										results = (num - 32) / 1.8;
										break;
									case "degrees fahrenheit":
										results = num;
										break;
									default:
										results = -1;
										break;
								}
								break;
						}
						break;
					default:
						break;
				}

				// results.ToString() formats with the current culture and does not round to a
				// fixed number of decimals.
				txtResults.Text = results.ToString();
				// Each successful conversion is placed on the clipboard, so the value can be
				// pasted elsewhere even after the dialog is cancelled.
				Clipboard.SetText(txtResults.Text);
			}
			catch (Exception exc)
			{
				Exception ex = exc;
				// A failure before this point leaves txtResults with its previous text. Any
				// exception, including one from parsing or the clipboard, is written to the log.
				gLogs.WriteToLog(ref ex, true);
			}
		}

		/// <summary>
		/// The dialog closes with OK only when ValidateInput returns true; setting DialogResult on
		/// a modal form is what makes ShowDialog return.
		/// </summary>
		private void btnOK_Click(System.Object sender, EventArgs e)
		{
			try
			{
				if (ValidateInput())
				{
					// _isClosing is set before DialogResult, so it is already true while the form
					// closes.
					_isClosing = true;
					DialogResult = System.Windows.Forms.DialogResult.OK;
				}

			}
			catch (Exception exc)
			{
				Exception ex = exc;
				gLogs.WriteToLog(ref ex, true);
			}
		}

		private void btnCancel_Click(System.Object sender, EventArgs e)
		{
			try
			{
				// Cancel skips validation; ShowConverter treats any result other than OK as no
				// result.
				_isClosing = true;
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The try body only sets the flag, so the method returns true. The catch logs under the
		/// ValidateInput label and returns false.
		/// </summary>
		private bool ValidateInput()
		{
			bool bSuccess = false;
			
			try
			{
				bSuccess = true;
			}
			catch (Exception exc)
			{
				Exception ex = exc;
				bSuccess = false;
				gLogs.WriteErrorLog("ValidateInput:" + "\r\n" + ex.Message + "\r\n" + ex.ToString(), Conversions.ToString(false), false);
				
			}

			return bSuccess;
		}
	#endregion
	}
}
