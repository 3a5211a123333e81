/*
 * Dialog that changes one chosen field across database records, either in all records or in a
 * supplied id list of one object type. The constructor copies the ids into a native list and fills
 * the field list to match the type. Update validates the inputs, asks for confirmation and maps
 * the chosen text to a change type. It then runs the engine search and replace and notifies
 * database observers. The native id list is owned and freed here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Duco;
using System.Runtime.ExceptionServices;

namespace DucoUI
{
  public partial class SearchAndReplaceUI : System.Windows.Forms.Form
  {
    private DatabaseManager database;
    private unsafe ProgressCallbackWrapper* callBack;
    /// <summary>
    /// Native copy of the supplied ids, created in the constructor and freed in ReleaseResources.
    /// </summary>
    private unsafe AssociationIdList* objectIdsToUpdate;
    private Button closeBtn;
    private Button updateBtn;
    private ComboBox fieldChooser;
    private CheckBox capitalise;
    private System.ComponentModel.Container components;
    private TextBox replaceWith;
    private TextBox searchString;
    private CheckBox exactMatch;
    /// <summary>
    /// ENoObject means no id list was given and the change applies to every record.
    /// </summary>
    private TObjectType objectIdTypesSupplied;

    /// <summary>Changes a field in every record of its kind.</summary>
    public unsafe SearchAndReplaceUI(DatabaseManager theDatabase) : this(theDatabase, null, null, TObjectType.ENoObject)
    {
    }

    /// <summary>
    /// Changes a field in the records of the kind given with the ids given, reporting progress to
    /// the callback (null for none), which stays the caller's.
    /// </summary>
    public unsafe SearchAndReplaceUI(DatabaseManager theDatabase, ProgressCallbackWrapper* progressCallback, List<ulong> objectIds, TObjectType objectType)
    {
      database = theDatabase;
      callBack = progressCallback;
      objectIdTypesSupplied = objectType;
      InitializeComponent();
      objectIdsToUpdate = AssociationIdList.Create();
      // A null list is treated as empty, so the first constructor creates an empty native list.
      foreach (ulong id in objectIds ?? new List<ulong>())
        objectIdsToUpdate->Data.Add((uint)id);
      CreateOptions();
    }

    /// <summary>
    /// Asks before changing anything, then changes the chosen field and says in how many records.
    /// The search text is needed unless only capitalising.
    /// </summary>
    protected unsafe void updateBtn_Click(object sender, System.EventArgs e)
    {
      // Refused with the error sound if no field is chosen, or if the search text is empty while
      // not capitalising only; capitalising alone allows empty text.
      if (fieldChooser.SelectedIndex == -1 || (!capitalise.Checked && searchString.Text.Length == 0))
      {
        SoundUtils.PlayErrorSound();
        return;
      }
      if (!DucoUtils.ConfirmChanges(this))
        return;
      // The item text with ": " removed must name a ChangeType member, so "Peal: Association"
      // becomes "PealAssociation"; Enum.Parse throws if none matches.
      ChangeType field = (ChangeType)Enum.Parse(typeof(ChangeType), fieldChooser.Text.Replace(": ", ""));
      // With no type supplied, null is passed instead of the empty native list.
      List<uint> ids = objectIdTypesSupplied == TObjectType.ENoObject ? null : objectIdsToUpdate->Data;
      ulong changed = SearchAndReplace.Run(database.Database()->Data, field, ids, searchString.Text, replaceWith.Text, exactMatch.Checked, capitalise.Checked, (ProgressCallback*)callBack);
      // Fires EComplete for EAllObjects whatever field was changed, so every observer hears of it.
      database.CallObservers(TEventType.EComplete, TObjectType.EAllObjects, null, null);
      SoundUtils.PlayFinishedSound();
      MessageBox.Show(this, "Records changed: " + changed, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          {
            ReleaseResources();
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
    /// Frees the native id list with DestroyIdList, then deletes its 16-byte block and clears the
    /// field.
    /// </summary>
    private unsafe void ReleaseResources()
    {
      AssociationIdList* idsToFree = objectIdsToUpdate;
      if (idsToFree != null)
      {
        Module1.DestroyIdList((NativeIdList*)idsToFree);
        Module1.delete(idsToFree, 16UL);
      }
      objectIdsToUpdate = null;
      System.ComponentModel.Container container = components;
      if (container != null){
        ((System.IDisposable) container).Dispose();}
      System.GC.KeepAlive(this);
    }

    protected void closeBtn_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// When capitalising only, the search, replace and exact-match inputs are disabled, which
    /// matches updateBtn_Click letting the search text stay empty.
    /// </summary>
    protected void capitalise_CheckedChanged(object sender, System.EventArgs e)
    {
      this.exactMatch.Enabled = !this.capitalise.Checked;
      this.searchString.Enabled = !this.capitalise.Checked;
      this.replaceWith.Enabled = !this.capitalise.Checked;
      System.GC.KeepAlive(this);
    }

    protected void SearchAndReplaceUI_Load(object sender, System.EventArgs e)
    {
      this.Icon = SystemDefaultIcon.DefaultSystemIcon();
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Offered fields follow the supplied id type. ENoObject gets all seven, EPeal only the three
    /// performance fields, EMethod only the two method fields and ETower only the two tower
    /// fields; any other type leaves the list empty.
    /// Items are appended without clearing, so a second call duplicates them.
    /// </summary>
    protected void CreateOptions()
    {
      if (objectIdTypesSupplied == TObjectType.ENoObject || objectIdTypesSupplied == TObjectType.EPeal)
      {
        fieldChooser.Items.AddRange(new object[] {
          "Peal: Association",
          "Peal: Composer",
          "Peal: Footnotes"});
      }
      if (objectIdTypesSupplied == TObjectType.ENoObject || objectIdTypesSupplied == TObjectType.EMethod)
      {
        fieldChooser.Items.AddRange(new object[] {
        "Method: Name",
        "Method: Type"});
      }
      if (objectIdTypesSupplied == TObjectType.ENoObject || objectIdTypesSupplied == TObjectType.ETower)
      {
        fieldChooser.Items.AddRange(new object[] {
        "Tower: Name",
        "Tower: City"});
      }
      System.GC.KeepAlive(this);
    }

    private void InitializeComponent()
    {
      this.replaceWith = new System.Windows.Forms.TextBox();
      this.closeBtn = new System.Windows.Forms.Button();
      this.updateBtn = new System.Windows.Forms.Button();
      this.fieldChooser = new System.Windows.Forms.ComboBox();
      this.capitalise = new System.Windows.Forms.CheckBox();
      this.searchString = new System.Windows.Forms.TextBox();
      this.exactMatch = new System.Windows.Forms.CheckBox();
      TableLayoutPanel mainLayoutPanel;
      GroupBox groupBox1;
      GroupBox searchForGrp;
      mainLayoutPanel = new TableLayoutPanel();
      groupBox1 = new GroupBox();
      searchForGrp = new GroupBox();
      mainLayoutPanel.SuspendLayout();
      groupBox1.SuspendLayout();
      searchForGrp.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainLayoutPanel
      // 
      mainLayoutPanel.ColumnCount = 2;
      mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 82F));
      mainLayoutPanel.Controls.Add(groupBox1, 0, 3);
      mainLayoutPanel.Controls.Add(closeBtn, 1, 4);
      mainLayoutPanel.Controls.Add(updateBtn, 0, 4);
      mainLayoutPanel.Controls.Add(fieldChooser, 0, 0);
      mainLayoutPanel.Controls.Add(capitalise, 0, 1);
      mainLayoutPanel.Controls.Add(searchForGrp, 0, 2);
      mainLayoutPanel.Dock = DockStyle.Fill;
      mainLayoutPanel.Location = new Point(0, 0);
      mainLayoutPanel.Name = "mainLayoutPanel";
      mainLayoutPanel.RowCount = 5;
      mainLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
      mainLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      mainLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 71F));
      mainLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      mainLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      mainLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      mainLayoutPanel.Size = new Size(308, 197);
      mainLayoutPanel.TabIndex = 1;
      // 
      // replaceWith
      // 
      this.replaceWith.Location = new System.Drawing.Point(10, 19);
      this.replaceWith.Name = "replaceWith";
      this.replaceWith.Size = new System.Drawing.Size(284, 20);
      this.replaceWith.TabIndex = 1;
      // 
      // closeBtn
      // 
      closeBtn.Location = new Point(229, 170);
      closeBtn.Name = "closeBtn";
      closeBtn.Size = new Size(75, 23);
      closeBtn.TabIndex = 6;
      closeBtn.Text = "Close";
      closeBtn.UseVisualStyleBackColor = true;
      closeBtn.Click += new System.EventHandler(closeBtn_Click);
      // 
      // updateBtn
      // 
      updateBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      updateBtn.Location = new Point(148, 170);
      updateBtn.Name = "updateBtn";
      updateBtn.Size = new Size(75, 23);
      updateBtn.TabIndex = 5;
      updateBtn.Text = "Update";
      updateBtn.UseVisualStyleBackColor = true;
      updateBtn.Click += new System.EventHandler(updateBtn_Click);
      // 
      // fieldChooser
      // 
      this.fieldChooser.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.fieldChooser.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      mainLayoutPanel.SetColumnSpan(fieldChooser, 2);
      this.fieldChooser.FormattingEnabled = true;
      this.fieldChooser.Location = new System.Drawing.Point(3, 3);
      this.fieldChooser.Name = "fieldChooser";
      this.fieldChooser.Size = new System.Drawing.Size(294, 21);
      this.fieldChooser.TabIndex = 1;
      // 
      // capitalise
      // 
      this.capitalise.AutoSize = true;
      this.capitalise.Location = new System.Drawing.Point(3, 31);
      this.capitalise.Name = "capitalise";
      this.capitalise.Size = new System.Drawing.Size(93, 17);
      this.capitalise.TabIndex = 2;
      this.capitalise.Text = "Capitalise only";
      this.capitalise.UseVisualStyleBackColor = true;
      this.capitalise.CheckedChanged += new System.EventHandler(this.capitalise_CheckedChanged);
      // 
      // searchString
      // 
      this.searchString.Location = new System.Drawing.Point(10, 44);
      this.searchString.Name = "searchString";
      this.searchString.Size = new System.Drawing.Size(284, 20);
      this.searchString.TabIndex = 1;
      // 
      // searchForGrp
      // 
      mainLayoutPanel.SetColumnSpan(searchForGrp, 2);
      searchForGrp.Controls.Add(searchString);
      searchForGrp.Controls.Add(exactMatch);
      searchForGrp.Dock = DockStyle.Fill;
      searchForGrp.Location = new Point(3, 52);
      searchForGrp.Margin = new Padding(3, 0, 3, 0);
      searchForGrp.Name = "SearchForGrp";
      searchForGrp.Size = new Size(302, 71);
      searchForGrp.TabIndex = 3;
      searchForGrp.TabStop = false;
      searchForGrp.Text = "Search for";
      // 
      // exactMatch
      // 
      this.exactMatch.AutoSize = true;
      this.exactMatch.Location = new System.Drawing.Point(10, 20);
      this.exactMatch.Name = "exactMatch";
      this.exactMatch.Size = new System.Drawing.Size(85, 17);
      this.exactMatch.TabIndex = 0;
      this.exactMatch.Text = "Exact match";
      this.exactMatch.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      mainLayoutPanel.SetColumnSpan(groupBox1, 2);
      groupBox1.Controls.Add(replaceWith);
      groupBox1.Dock = DockStyle.Fill;
      groupBox1.Location = new System.Drawing.Point(3, 123);
      groupBox1.Margin = new Padding(3, 0, 3, 0);
      groupBox1.Name = "replaceWithFrp";
      groupBox1.Size = new System.Drawing.Size(302, 44);
      groupBox1.TabIndex = 4;
      groupBox1.TabStop = false;
      groupBox1.Text = "Replace with";
      // 
      // SearchAndReplaceUI
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(308, 197);
      this.Controls.Add(mainLayoutPanel);
      this.Name = "SearchAndReplaceUI";
      this.Text = "Search and update";
      this.Load += new System.EventHandler(this.SearchAndReplaceUI_Load);
      mainLayoutPanel.ResumeLayout(false);
      mainLayoutPanel.PerformLayout();
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      searchForGrp.ResumeLayout(false);
      searchForGrp.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
