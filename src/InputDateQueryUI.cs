/*
 * Small dialog that asks for a date and, on OK, looks up a performance on that date through the
 * database manager. The result is written into the caller's id. Cancel closes the dialog with
 * Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Duco;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

namespace DucoUI
{
  public partial class InputDateQueryUI: System.Windows.Forms.Form
  {
    private System.Windows.Forms.DateTimePicker dateTimePicker1;
    private System.ComponentModel.Container components;
    private DatabaseManager database;
    /// <summary>
    /// Caller's storage that FindPealOnDate writes into; not freed here.
    /// </summary>
    private unsafe ObjectId* id;

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          {
            DisposeComponents();
          }
        }
        finally
        {
          base.Dispose(true);
        }
      }
    else
    {
          base.Dispose(false);
    }
    }
    
  /// <summary>
  /// currentDate must box a DateTime. A value equal to DateTime.MinValue keeps the picker's
  /// default, and any other DateTime is shown. A non-DateTime fails the cast, and the base is then
  /// disposed before the exception leaves.
  /// </summary>
  public unsafe InputDateQueryUI(DatabaseManager theDatabase, ObjectId* newId, ValueType currentDate)
  {
    database = theDatabase;         
    id = newId;                  
    bool constructed = false;
    try
    {
      this.InitializeComponent();
      if (!DateTime.MinValue.Equals(currentDate))
      {
        dateTimePicker1.Value = (DateTime)(object)currentDate;
      }
      System.GC.KeepAlive(this);
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        base.Dispose(true);
      }
    }
    }
    
    private void DisposeComponents()
    {
            System.ComponentModel.Container container = components;
            if (container != null){
              ((System.IDisposable) container).Dispose();}
      System.GC.KeepAlive(this);
    }
    
    protected void InitializeComponent()
    {
      this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
      TableLayoutPanel mainLayoutPanel;
      Button okBtn;
      Button cancelBtn = new Button();
      okBtn = new Button();
      Label label1 = new Label();
      mainLayoutPanel = new TableLayoutPanel();
      mainLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainLayoutPanel
      // 
      mainLayoutPanel.ColumnCount = 3;
      mainLayoutPanel.ColumnStyles.Add(new ColumnStyle());
      mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      mainLayoutPanel.ColumnStyles.Add(new ColumnStyle());
      mainLayoutPanel.Controls.Add(label1, 0, 0);
      mainLayoutPanel.Controls.Add(dateTimePicker1, 1, 0);
      mainLayoutPanel.Controls.Add(cancelBtn, 2, 1);
      mainLayoutPanel.Controls.Add(okBtn, 1, 1);
      mainLayoutPanel.Dock = DockStyle.Fill;
      mainLayoutPanel.Location = new Point(0, 0);
      mainLayoutPanel.Name = "tableLayoutPanel1";
      mainLayoutPanel.RowCount = 2;
      mainLayoutPanel.RowStyles.Add(new RowStyle());
      mainLayoutPanel.RowStyles.Add(new RowStyle());
      mainLayoutPanel.Size = new Size(235, 56);
      mainLayoutPanel.TabIndex = 6;
      // 
      // cancelBtn
      // 
      cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      cancelBtn.Location = new Point(157, 29);
      cancelBtn.Name = "cancelBtn";
      cancelBtn.Size = new Size(75, 23);
      cancelBtn.TabIndex = 4;
      cancelBtn.Text = "Cancel";
      cancelBtn.UseVisualStyleBackColor = true;
      cancelBtn.Click += new System.EventHandler(cancelBtn_Click);
      // 
      // okBtn
      // 
      okBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      okBtn.Location = new Point(77, 29);
      okBtn.Name = "okBtn";
      okBtn.Size = new Size(74, 23);
      okBtn.TabIndex = 3;
      okBtn.Text = "OK";
      okBtn.UseVisualStyleBackColor = true;
      okBtn.Click += new System.EventHandler(okBtn_Click);
      // 
      // label1
      // 
      label1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      label1.AutoSize = true;
      label1.Location = new Point(3, 6);
      label1.Margin = new Padding(3, 6, 3, 3);
      label1.Name = "label1";
      label1.Size = new Size(68, 13);
      label1.TabIndex = 5;
      label1.Text = "Search date:";
      this.AcceptButton = okBtn;
      mainLayoutPanel.SetColumnSpan(dateTimePicker1, 2);
      this.dateTimePicker1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dateTimePicker1.Location = new System.Drawing.Point(77, 3);
      this.dateTimePicker1.Name = "dateTimePicker1";
      this.dateTimePicker1.Size = new System.Drawing.Size(155, 20);
      this.dateTimePicker1.TabIndex = 0;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = cancelBtn;
      this.ClientSize = new System.Drawing.Size(235, 56);
      this.Controls.Add(mainLayoutPanel);
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(251, 95);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(251, 95);
      this.Name = "InputDateQueryUI";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Find peal by date";
      this.Load += new System.EventHandler(this.InputDateQueryUI_Load);
      mainLayoutPanel.ResumeLayout(false);
      mainLayoutPanel.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// cancelBtn also carries DialogResult.Cancel, so closing here returns Cancel.
    /// </summary>
    protected void cancelBtn_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }
    
    /// <summary>
    /// Writes the id of the performance rung on the date and closes with OK; a date with none is
    /// refused with the error sound.
    /// </summary>
    protected unsafe void okBtn_Click(object sender, System.EventArgs e)
    {
      if (database.FindPealOnDate(dateTimePicker1.Value, id))
      {
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
      }
      else
      {
        SoundUtils.PlayErrorSound();
      }
    }

    protected void InputDateQueryUI_Load(object sender, System.EventArgs e)
    {
      this.Icon = SystemDefaultIcon.DefaultSystemIcon();
      System.GC.KeepAlive(this);
    }
  }
}
