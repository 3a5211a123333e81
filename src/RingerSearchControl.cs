/*
 * Shows one ringer condition of a search as a row: a remove tick box, a description, the ringer
 * name and the bell. The row owns the native TSearchFieldRingerArgument passed to its constructor.
 * AddSearchControl gives the search a fresh copy each time, so the row's own argument stays in
 * place and can be added again. On both dispose paths, including finalization, the argument is
 * freed through gnf.
 */
#define  DEBUG

using System;


using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Duco;



namespace DucoUI
{
	public unsafe partial class RingerSearchControl : UserControl
	{
		private System.Windows.Forms.CheckBox remove;
		private System.Windows.Forms.Label ringerString;
		private System.Windows.Forms.TextBox ringerName;
		private System.Windows.Forms.Label bell;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Native search argument this row builds from; the row frees it when it is disposed (gnf).
		/// </summary>
		private unsafe TSearchFieldRingerArgument *argument;

		/// <summary>A row for the argument, which it then owns: what it looks for, the ringer or text, and the bell.</summary>
		public RingerSearchControl(TSearchFieldRingerArgument* newArgument, string description, string ringer, string bellText) {
			InitializeComponent();
			argument = newArgument;
			// Mono draws no text in a label shorter than a line, so the label takes the name box's height.
			ringerString.MinimumSize = ringerString.MaximumSize = new Size(300, ringerName.Height);
			ringerString.Text = description;
			ringerName.Text = ringer;
			bell.Text = bellText;
		}

		private static void* DebugCheckedNew(ulong size) => Module1.@new(size);

		private static void DebugCheckedDelete(void* block, ulong size) => Module1.delete(block, size);

		private static TSearchFieldRingerArgument* TSearchFieldRingerArgument_TSearchFieldRingerArgument(TSearchFieldRingerArgument* place, TSearchFieldRingerArgument* source) => TSearchFieldRingerArgument.Copy(place, source);

		/// <summary>Hands the copy to the search, which then owns it.</summary>
		private static void TDucoUIUtils_SearchFunction29(DatabaseSearch* search, TSearchArgument* searchArgument) => search->Data.AddArgument(searchArgument);

		/// <summary>Frees the row's argument; a second call finds none.</summary>
		private void gnf() {
			if (argument != null) {
				argument->Destruct();
				DebugCheckedDelete(argument, (ulong)sizeof(TSearchFieldRingerArgument));
				argument = null;
			}
		}
		public void AddSearchControl(DatabaseSearch *search) {
			// The copy is built in newly allocated native memory the size of the struct.
			var SearchableField = (TSearchFieldRingerArgument*)DebugCheckedNew((ulong)(sizeof(TSearchFieldRingerArgument)));
			// If copying throws, the new block is freed before the exception is passed on. After a
			// successful copy, the block belongs to the search.
			try	{
			if (SearchableField!=null) {
				SearchableField = TSearchFieldRingerArgument_TSearchFieldRingerArgument(SearchableField, argument);
			} else {
				SearchableField = null;
			}
			} catch { DebugCheckedDelete(SearchableField, (ulong)(sizeof(TSearchFieldRingerArgument))); throw; }
			TDucoUIUtils_SearchFunction29(search, (TSearchArgument*)SearchableField);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool ShouldBeRemoved() {
			// Reports whether the user ticked this row's remove box.
			var result = remove.Checked;
			GC.KeepAlive(this);
			return result;
		}

		private void CleanUp() {
			// The native argument is freed before the designer components.
			gnf();
			if (components != null) {
				components.Dispose();
			}
			GC.KeepAlive(this);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.remove = new System.Windows.Forms.CheckBox();
			this.ringerString = new System.Windows.Forms.Label();
			this.ringerName = new System.Windows.Forms.TextBox();
			this.bell = new System.Windows.Forms.Label();
			System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLayoutPanel1
			// 
				flowLayoutPanel1.Controls.Add(this.remove);
			flowLayoutPanel1.Controls.Add(this.ringerString);
			flowLayoutPanel1.Controls.Add(this.ringerName);
			flowLayoutPanel1.Controls.Add(this.bell);
			flowLayoutPanel1.Dock = DockStyle.Fill;
			flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new System.Drawing.Size(764, 24);
			flowLayoutPanel1.TabIndex = 1;
			// 
			// remove
			// 
			this.remove.AutoSize = true;
			this.remove.Location = new System.Drawing.Point(3, 5);
			this.remove.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.remove.Name = "remove";
			this.remove.Size = new System.Drawing.Size(15, 14);
			this.remove.TabIndex = 0;
			this.remove.UseVisualStyleBackColor = true;
			// 
			// ringerString
			// 
			this.ringerString.AutoSize = true;
			this.ringerString.Location = new System.Drawing.Point(24, 5);
			this.ringerString.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.ringerString.MaximumSize = new System.Drawing.Size(300, 13);
			this.ringerString.MinimumSize = new System.Drawing.Size(300, 13);
			this.ringerString.Name = "ringerString";
			this.ringerString.Size = new System.Drawing.Size(300, 13);
			this.ringerString.TabIndex = 1;
			this.ringerString.Text = "label1";
			// 
			// ringerName
			// 
			this.ringerName.Location = new System.Drawing.Point(330, 1);
			this.ringerName.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.ringerName.MaximumSize = new System.Drawing.Size(300, 20);
			this.ringerName.MinimumSize = new System.Drawing.Size(300, 20);
			this.ringerName.Name = "ringerName";
			this.ringerName.Size = new System.Drawing.Size(300, 20);
			this.ringerName.TabIndex = 2;
			// 
			// bell
			// 
			this.bell.AutoSize = true;
			this.bell.Location = new System.Drawing.Point(636, 5);
			this.bell.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.bell.Name = "bell";
			this.bell.Size = new System.Drawing.Size(35, 13);
			this.bell.TabIndex = 3;
			this.bell.Text = "label1";

			// 
			// RingerSearchControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(flowLayoutPanel1);
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 1);
			this.Name = "RingerSearchControl";
			this.Size = new System.Drawing.Size(764, 24);
			flowLayoutPanel1.ResumeLayout(false);
			flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if( disposing )
			{
				try
				{
					CleanUp();
				}
				finally
				{
					base.Dispose(true);
				}
			}  else  { try	{
			// Finalization still frees the native argument, since the row owns it even when it is
			// never disposed.
			gnf();
			} finally { 
			base.Dispose(false);
			} }
		}
	}
}
