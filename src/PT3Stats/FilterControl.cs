/*
 * Edits a fixed-length byte pattern with a per-byte include mask, shown side by side as hex pairs
 * in HexBox and as characters in ClearBox. The bytes live in an unmanaged buffer from
 * Module1.malloc, and bit i of mask marks byte i as part of the pattern. Each handled keystroke in
 * either box updates the buffer and mask, rebuilds the box texts from them with getAsHex or
 * getAsText, and raises FilterChangedEvent. setFilter and getFilter copy the pattern to and from a
 * PT3Features.Filters struct. The HexBox handlers index into text of the full Length*3-1 layout,
 * which setFilter's call to getAsHex writes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PT3Stats

{
	public partial class FilterControl : UserControl
	{
		
		private TextBox HexBox;
		private TextBox ClearBox;
		
		#region " Code added by Component Designer "
		
		private System.ComponentModel.Container components = null;
		public unsafe FilterControl(int len) : base()
		{
			
			//This call is required by the Component Designer.
			InitializeComponent();
			
			//Add any initialization after the InitializeComponent() call
			this.Length = len;
			// The buffer holds len bytes, and Length must stay no larger, because every loop reads
			// and writes data up to Length.
			data = (byte*) Module1.malloc((uint) len);
			
		}
		
		public unsafe FilterControl() : base()
		{
			
			//This call is required by the Component Designer.
			InitializeComponent();
			
			//Add any initialization after the InitializeComponent() call
			this.Length = 16;
			data = (byte*) Module1.malloc(16u);
			
		}
		
		//UserControl overrides dispose to clean up the component list.
		protected override unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The unmanaged buffer is released only on the disposing path, together with the
				// designer components.
				Module1.free(data);
			}
			base.Dispose(disposing);
		}
		
		//Required by the Component Designer
		
		// NOTE: The following procedure is required by the Component Designer
		// It can be modified using the Component Designer.
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.HexBox = new TextBox();
			this.ClearBox = new TextBox();
			this.SuspendLayout();
			//
			//HexBox
			//
			this.HexBox.CharacterCasing = CharacterCasing.Lower;
			this.HexBox.Font = new Font("Courier New", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
			this.HexBox.Location = new Point(3, 3);
			this.HexBox.Name = "HexBox";
			this.HexBox.Size = new Size(478, 26);
			this.HexBox.TabIndex = 3;
			this.HexBox.WordWrap = false;
			this.HexBox.KeyDown += HexBox_KeyDown;
			this.HexBox.KeyPress += HexBox_KeyPress;
			//
			//ClearBox
			//
			this.ClearBox.Font = new Font("Courier New", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
			this.ClearBox.Location = new Point(487, 3);
			this.ClearBox.Name = "ClearBox";
			this.ClearBox.Size = new Size(169, 26);
			this.ClearBox.TabIndex = 2;
			this.ClearBox.WordWrap = false;
			this.ClearBox.KeyDown += ClearBox_KeyDown;
			this.ClearBox.KeyPress += ClearBox_KeyPress;
			//
			//FilterControl
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.HexBox);
			this.Controls.Add(this.ClearBox);
			this.Name = "FilterControl";
			this.Size = new Size(660, 32);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		private void HexBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox tb = (TextBox) sender;
			int sel = tb.SelectionStart;
			// HexBox text is "xx " per byte with no trailing space, so a caret at or past
			// Length*3-1 has no digit to overwrite; Length 16 gives 47.
			if (sel >= Length * 3 - 1)
			{
				e.Handled = true;
			}
			else if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'F') || e.KeyChar >= 'a' && e.KeyChar <= 'f')
			{
				// A caret on a separator space moves onto the next byte's first digit.
				if (sel % 3 == 2)
				{
					sel += 1;
				}
				// The digit overwrites in place rather than inserting, which keeps every byte at
				// offset index*3.
				StringBuilder sb = new StringBuilder(tb.Text);
				sb[sel] = e.KeyChar;
				int arrayIndex = sel / 3;
				mask = mask | 1u<<arrayIndex;
				tb.Text = sb.ToString();
				// After a second digit the caret skips the space, so typing at 4 (byte 1, second
				// digit) leaves it at 6.
				if (sel % 3 == 1)
				{
					tb.SelectionStart = sel + 2;
				}
				else
				{
					tb.SelectionStart = sel + 1;
				}
				// saveHex reparses every pair, so a byte with one digit still '*' stores 0 even
				// though its mask bit is now set.
				saveHex();
				ClearBox.Text = getAsText();
				RaiseFilterChanged();
				e.Handled = true;
			}
			else
			{
				e.Handled = true;
			}
		}
		
		private void HexBox_KeyDown(object sender, KeyEventArgs e)
		{
			TextBox tb = (TextBox) sender;
			StringBuilder sb = new StringBuilder(tb.Text);
			int sel = tb.SelectionStart;
			
			// Delete clears the byte under the caret, but on a space (offset 2) it clears the
			// following byte. For example, with sel 5, byteStart is 3, positions 6 and 7 become
			// "**", bit 2 is cleared and the caret lands at 6.
			if (e.KeyCode == Keys.Delete)
			{
				if (sel >= Length * 3 - 1)
				{
					e.SuppressKeyPress = true;
					return;
				}
				int byteIndex = sel / 3;
				int byteStart = byteIndex * 3;
				int offset = sel - byteStart;
				if (offset == 0)
				{
					sb[sel] = '*';
					sb[sel + 1] = '*';
				}
				else if (offset == 1)
				{
					sb[sel - 1] = '*';
					sb[sel] = '*';
				}
				else if (offset == 2)
				{
					sb[sel + 1] = '*';
					sb[sel + 2] = '*';
					byteIndex += 1;
				}
				mask = mask & ~(1u<<byteIndex);
				int end = Length * 3 - 1;
				int caret;
				if (byteStart + 3 >= end)
				{
					caret = end;
				}
				else
				{
					caret = byteStart + 3;
				}
				tb.Text = sb.ToString();
				tb.SelectionStart = caret;
				saveHex();
				ClearBox.Text = getAsText();
				RaiseFilterChanged();
				// Suppressing the key press stops the TextBox from removing a character itself,
				// which would break the three-characters-per-byte layout.
				e.SuppressKeyPress = true;
			}
			if (e.KeyCode == Keys.Back)
			{
				if (sel <= 0)
				{
					e.SuppressKeyPress = true;
					return;
				}
				// Backspace clears the byte ending before the caret. With prev = sel-1, sel 3
				// clears byte 0, while sel 4 and 5 both clear byte 1, and the caret goes to that
				// byte's start.
				int offset = sel % 3;
				if (offset == 0)
				{
					sb[sel - 3] = '*';
					sb[sel - 2] = '*';
				}
				else if (offset == 1)
				{
					sb[sel - 1] = '*';
					sb[sel] = '*';
				}
				else if (offset == 2)
				{
					sb[sel - 1] = '*';
					sb[sel - 2] = '*';
				}
				int prev = sel - 1;
				mask = mask & ~(1u<<(prev / 3));
				int byteStart = prev / 3 * 3;

				int caret;
				if (byteStart <= 0)
				{
					caret = 0;
				}
				else
				{
					caret = byteStart;
				}
				tb.Text = sb.ToString();
				tb.SelectionStart = caret;
				saveHex();
				ClearBox.Text = getAsText();
				RaiseFilterChanged();
				e.SuppressKeyPress = true;
			}
		}
	
		private void ClearBox_KeyDown(object sender, KeyEventArgs e)
		{
			unsafe
			{
				TextBox tb = (TextBox) sender;
				int sel = tb.SelectionStart;
				if (e.KeyCode == Keys.Delete)
				{
					if (sel < Length)
					{
						// The byte is set to '*', but because its mask bit is cleared, both boxes
						// show it only as masked.
						data[sel] = (byte) '*';
						mask = mask & ~(1u<<sel);
						sel += 1;
						tb.Text = this.getAsText();
						HexBox.Text = this.getAsHex();
						tb.SelectionStart = sel;
						RaiseFilterChanged();
					}
					e.SuppressKeyPress = true;
				}
				if (e.KeyCode == Keys.Back)
				{
					if (sel > 0)
					{
						int cur = sel- 1;
						data[cur] = (byte) '*';
						mask = mask & ~(1u<<cur);
						tb.Text = this.getAsText();
						HexBox.Text = this.getAsHex();
						tb.SelectionStart = cur;
						RaiseFilterChanged();
					}
					e.SuppressKeyPress = true;
				
				}
			}
		}
		
		public static byte masking_char = (byte) '*';
		private unsafe byte* data;
		public int Length;
		/// <summary>
		/// Bit i covers byte i; C# masks a uint shift count to five bits, so only bytes 0 to 31 get
		/// distinct bits.
		/// </summary>
		public uint mask;
		private unsafe void ClearBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox tb = (TextBox) sender;
			int sel = tb.SelectionStart;
			if (sel >= Length)
			{
				e.Handled = true;
			}
			else
			{
				// The char is cast to a byte, keeping only its low 8 bits, and that byte joins the
				// pattern.
				data[sel] = (byte) e.KeyChar;
				mask = mask | 1u<<sel;
				e.Handled = true;
				tb.Text = this.getAsText();
				HexBox.Text = this.getAsHex();
				tb.SelectionStart = sel + 1;
				RaiseFilterChanged();
				
			}
		}
	
		private string getAsText()
		{
			unsafe
			{
				StringBuilder retVal = new StringBuilder("");

				int i = 0;
				if (i < Length)
				{
					do
					{
						byte b = data[i];
						// Masked-out bytes show '*' whatever their stored value, and included
						// bytes that Module1.isprint rejects show '.'.
						if ((mask & 1u << i) != 0u)
						{
							if (Module1.isprint(b) != 0)
							{
								retVal.Append((char) b);
							}
							else
							{
								retVal.Append(".");
							}
						}
						else
						{
							retVal.Append('*');
						}
						i += 1;
					} while(i < Length);
				}

				return retVal.ToString();
			}
		}
		
		/// <summary>
		/// Two hex digits a byte, "**" for a byte the mask leaves out, separated by spaces.
		/// </summary>
		private string getAsHex()
		{
			unsafe
			{
				StringBuilder retVal = new StringBuilder("");
				for (int i = 0; i < Length; i++)
				{
					if ((mask & 1u << i) != 0u)
					{
						retVal.Append(data[i].ToString("x2"));
					}
					else
					{
						retVal.Append("**");
					}
					if (i < Length - 1)
					{
						retVal.Append(' ');
					}
				}
				return retVal.ToString();
			}
		}
		
		/// <summary>
		/// Hands the pattern over in the tap's layout: the bytes, their mask and the length.
		/// </summary>
		public unsafe void getFilter(PT3Features.Filters* f)
		{
			for (int i = 0; i < Length; i++)
			{
				// f->data must hold at least Length bytes.
				f->data[i] = data[i];
			}
			f->mask = mask;
			f->length = Length;
		}
		
		/// <summary>
		/// Takes the tap's pattern and shows it in both boxes.
		/// </summary>
		public unsafe void setFilter(PT3Features.Filters* f)
		{
			// This copies this control's Length bytes, not f->length. It sets both texts directly
			// without raising FilterChangedEvent.
			for (int i = 0; i < Length; i++)
			{
				data[i] = f->data[i];
			}
			mask = f->mask;
			HexBox.Text = getAsHex();
			ClearBox.Text = getAsText();
		}
		
		private void saveHex()
		{
			int pos = 0;
			if (pos < HexBox.Text.Length)
			{
				do
				{
					UInt32 value;
					// Each 3-character step parses one pair, and pos/3 is its byte index. Pairs
					// that are not hex, such as "**", store 0, and the mask is left unchanged.
					if (UInt32.TryParse(HexBox.Text.Substring(pos, 2), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.CurrentCulture, out value))
					{
						int index = pos / 3;
						unsafe
						{
							data[index] = (byte) value;
						}
					}
					else
					{
						int index = pos / 3;
						unsafe
						{
							data[index] = 0;
						}
					}
					pos += 3;
				} while(pos < HexBox.Text.Length);
			}
		}
		
		public event FilterChangedHandler FilterChangedEvent;

		private void RaiseFilterChanged()
		{
			// The delegate is read once into a local, so the null check and the call use the same
			// subscriber list.
			FilterChangedHandler handler = FilterChangedEvent;
			if (handler != null)
			{
				handler(this);
			}
		}
	}
}
