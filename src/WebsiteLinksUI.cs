/*
 * A dialog for editing the web addresses kept in the database settings. On load, Populate fills
 * seven text boxes from the settings, using the defaults in Links for any key that is missing.
 * Edits made after that mark the form as changed and enable Save. SaveSettings writes every box
 * back, plus one address built from the two BellBoard boxes. Closing with unsaved edits asks the
 * user whether to save them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DucoUI {
  public unsafe partial class WebsiteLinksUI : Form {
    DatabaseManager database;
    private Button saveBtn;
    private TextBox bellBoardSuffixEditor;
    private TextBox bellBoardEditor;
    private TextBox felsteadUrlEditor;
    private TextBox pealBaseAssociationUrl;
    private TextBox compLibUrl;
    private System.ComponentModel.IContainer components;
    private TextBox googleMapsUrl;
    /// <summary>
    /// Set while Populate writes the boxes, because assigning Text raises TextChanged and must not
    /// count as a user edit.
    /// </summary>
    private bool populatingData;
    private ToolTip toolTip1;
    private TextBox pealBaseTowersUrl;

    /// <summary>
    /// Decides whether Save is enabled and whether closing asks to save.
    /// </summary>
    bool settingsChanged;

    public WebsiteLinksUI(DatabaseManager theDatabase) {
      database = theDatabase;
      populatingData = false;
      settingsChanged = false;
      try {
        InitializeComponent();
      } catch {
        // If building the controls throws, the half-built form is disposed before the exception is
        // rethrown.
        base.Dispose(true);
        throw;
      }
    }

    protected void cancelBtn_Click(object sender, EventArgs e) {
      // Cleared so that ClosingEvent does not offer to save edits the user chose to discard.
      settingsChanged = false;
      Close();
    }

    protected void saveBtn_Click(object sender, EventArgs e) {
      // Read before SaveSettings clears it, so the form closes only when there were changes to
      // save.
      bool closeFlag = settingsChanged;
      SaveSettings();
      if (closeFlag){
        Close();
      }
    }

    protected void WebsiteLinksUI_Load(object sender, EventArgs e) {
      this.Icon = SystemDefaultIcon.DefaultSystemIcon();
      this.Closing += ClosingEvent;

      Populate(database.Settings());
    }

    protected void ClosingEvent(Object sender, CancelEventArgs e) {
      // Answering No closes without saving; the close is never cancelled.
      if ((settingsChanged)
        && (MessageBox.Show(this, "Do you want to save changes?", "Unsaved settings changes",
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)) {

        SaveSettings();
      }
    }

    protected void TextChanged(Object sender, EventArgs e) {
      if (!populatingData) {
        settingsChanged = true;
      }
      saveBtn.Enabled = settingsChanged;
    }

    /// <summary>The setting each box edits, in the boxes' order, with its default address.</summary>
    private static readonly string[,] Links = {
      { "BellBoardDownloadURL", "https://bb.ringingworld.co.uk/" }, { "BellBoardViewSuffix", "view.php?id=" },
      { "FelsteadURL", "https://felstead.cccbr.org.uk/tbid.php?tid=" }, { "PealbaseAssociationURL", "https://www.pealbase.co.uk/pealbase/association.php?id=" },
      { "PealbaseTowerURL", "https://www.pealbase.co.uk/pealbase/tower.php?id=" }, { "CompLibURL", "https://complib.org/search?q=" },
      { "GoogleMapsURL", "https://www.google.com/maps/search/?api=1&query=" } };

    /// <summary>
    /// Index i must line up with row i of Links, because Populate, SaveSettings and Reset all pair
    /// them by position.
    /// </summary>
    private TextBox[] Editors() => new[] { bellBoardEditor, bellBoardSuffixEditor, felsteadUrlEditor, pealBaseAssociationUrl, pealBaseTowersUrl, compLibUrl, googleMapsUrl };

    protected void Populate(Duco.DatabaseSettings* settings) {
      populatingData = true;
      for (int i = 0; i < Editors().Length; ++i) {
        Editors()[i].Text = settings->Data.Get(Links[i, 0], Links[i, 1]);
      }
      populatingData = false;
      settingsChanged = false;
      saveBtn.Enabled = false;
    }

    /// <summary>Writes the addresses to the database settings; the peal page is BellBoard's address and its suffix.</summary>
    protected void SaveSettings() {
      Duco.DatabaseSettingsData settings = database.Settings()->Data;
      for (int i = 0; i < Editors().Length; ++i) {
        settings.Set(Links[i, 0], Editors()[i].Text);
      }
      // With the defaults this gives the BellBoard address followed by "view.php?id=".
      settings.Set("BellBoardURL", bellBoardEditor.Text + bellBoardSuffixEditor.Text);
      settingsChanged = false;
      saveBtn.Enabled = false;
    }

    protected void resetBtn_Click(object sender, EventArgs e) {
      for (int i = 0; i < Editors().Length; ++i) {
        // Because populatingData is false here, each change counts as a user edit, so Reset
        // enables Save but stores nothing.
        Editors()[i].Text = Links[i, 1];
      }
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      GroupBox bellBoardGroup = new GroupBox();
      this.bellBoardSuffixEditor = new TextBox();
      this.bellBoardEditor = new TextBox();
      GroupBox felsteadGrp = new GroupBox();
      this.felsteadUrlEditor = new TextBox();
      Button resetBtn = new Button();
      GroupBox pealbaseTowers = new GroupBox();
      this.pealBaseTowersUrl = new TextBox();
      GroupBox pealbaseAssociationGroup = new GroupBox();
      this.pealBaseAssociationUrl = new TextBox();
      GroupBox compLibGroup = new GroupBox();
      this.compLibUrl = new TextBox();
      this.saveBtn = new Button();
      this.toolTip1 = new ToolTip(this.components);
      GroupBox googleMapsGroup = new GroupBox();
      this.googleMapsUrl = new TextBox();
      Button cancelBtn = new Button();
      bellBoardGroup.SuspendLayout();
      felsteadGrp.SuspendLayout();
      pealbaseTowers.SuspendLayout();
      pealbaseAssociationGroup.SuspendLayout();
      compLibGroup.SuspendLayout();
      googleMapsGroup.SuspendLayout();
      this.SuspendLayout();
      cancelBtn.DialogResult = DialogResult.Cancel;
      cancelBtn.Location = new Point(273, 385);
      cancelBtn.Name = "cancelBtn";
      cancelBtn.Size = new Size(75, 23);
      cancelBtn.TabIndex = 0;
      cancelBtn.Text = "Cancel";
      cancelBtn.Click += new EventHandler(cancelBtn_Click);
      bellBoardGroup.AutoSize = true;
      bellBoardGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      bellBoardGroup.Controls.Add(this.bellBoardSuffixEditor);
      bellBoardGroup.Controls.Add(this.bellBoardEditor);
      bellBoardGroup.Location = new Point(12, 12);
      bellBoardGroup.Name = "bellBoardGroup";
      bellBoardGroup.Size = new Size(335, 56);
      bellBoardGroup.TabIndex = 2;
      bellBoardGroup.TabStop = false;
      bellBoardGroup.Text = "BellBoard Url";
      this.bellBoardSuffixEditor.Location = new Point(248, 20);
      this.bellBoardSuffixEditor.Margin = new Padding(3, 3, 3, 0);
      this.bellBoardSuffixEditor.Name = "bellBoardSuffixEditor";
      this.bellBoardSuffixEditor.Size = new Size(81, 20);
      this.bellBoardSuffixEditor.TabIndex = 1;
      this.toolTip1.SetToolTip(this.bellBoardSuffixEditor, "Peal display suffix");
      this.bellBoardSuffixEditor.TextChanged += new EventHandler(TextChanged);
      this.bellBoardEditor.Location = new Point(7, 20);
      this.bellBoardEditor.Margin = new Padding(3, 3, 3, 0);
      this.bellBoardEditor.Name = "bellBoardEditor";
      this.bellBoardEditor.Size = new Size(234, 20);
      this.bellBoardEditor.TabIndex = 0;
      this.toolTip1.SetToolTip(this.bellBoardEditor, "Download link");
      this.bellBoardEditor.TextChanged += new EventHandler(TextChanged);
      felsteadGrp.AutoSize = true;
      felsteadGrp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      felsteadGrp.Controls.Add(this.felsteadUrlEditor);
      felsteadGrp.Location = new Point(12, 74);
      felsteadGrp.Name = "felsteadGrp";
      felsteadGrp.Size = new Size(335, 56);
      felsteadGrp.TabIndex = 3;
      felsteadGrp.TabStop = false;
      felsteadGrp.Text = "Felstead Url";
      this.felsteadUrlEditor.Location = new Point(7, 20);
      this.felsteadUrlEditor.Margin = new Padding(3, 3, 3, 0);
      this.felsteadUrlEditor.Name = "felsteadUrlEditor";
      this.felsteadUrlEditor.Size = new Size(322, 20);
      this.felsteadUrlEditor.TabIndex = 0;
      this.toolTip1.SetToolTip(this.felsteadUrlEditor, "Download link");
      this.felsteadUrlEditor.TextChanged += new EventHandler(TextChanged);
      resetBtn.Location = new Point(12, 385);
      resetBtn.Name = "resetBtn";
      resetBtn.Size = new Size(75, 23);
      resetBtn.TabIndex = 4;
      resetBtn.Text = "Reset";
      resetBtn.UseVisualStyleBackColor = true;
      resetBtn.Click += new EventHandler(resetBtn_Click);
      pealbaseTowers.Controls.Add(this.pealBaseTowersUrl);
      pealbaseTowers.Location = new Point(12, 199);
      pealbaseTowers.Name = "pealbaseTowers";
      pealbaseTowers.Size = new Size(335, 57);
      pealbaseTowers.TabIndex = 4;
      pealbaseTowers.TabStop = false;
      pealbaseTowers.Text = "Pealbase tower Url";
      this.pealBaseTowersUrl.Location = new Point(7, 20);
      this.pealBaseTowersUrl.Name = "pealBaseTowersUrl";
      this.pealBaseTowersUrl.Size = new Size(322, 20);
      this.pealBaseTowersUrl.TabIndex = 0;
      this.toolTip1.SetToolTip(this.pealBaseTowersUrl, "Download link");
      this.pealBaseTowersUrl.TextChanged += new EventHandler(TextChanged);
      pealbaseAssociationGroup.Controls.Add(this.pealBaseAssociationUrl);
      pealbaseAssociationGroup.Location = new Point(12, 136);
      pealbaseAssociationGroup.Name = "pealbaseAssociationGroup";
      pealbaseAssociationGroup.Size = new Size(335, 57);
      pealbaseAssociationGroup.TabIndex = 5;
      pealbaseAssociationGroup.TabStop = false;
      pealbaseAssociationGroup.Text = "Pealbase association Url";
      this.pealBaseAssociationUrl.Location = new Point(7, 20);
      this.pealBaseAssociationUrl.Name = "pealBaseAssociationUrl";
      this.pealBaseAssociationUrl.Size = new Size(322, 20);
      this.pealBaseAssociationUrl.TabIndex = 0;
      this.toolTip1.SetToolTip(this.pealBaseAssociationUrl, "Download link");
      this.pealBaseAssociationUrl.TextChanged += new EventHandler(TextChanged);
      compLibGroup.Controls.Add(this.compLibUrl);
      compLibGroup.Location = new Point(12, 262);
      compLibGroup.Name = "compLibGroup";
      compLibGroup.Size = new Size(335, 57);
      compLibGroup.TabIndex = 5;
      compLibGroup.TabStop = false;
      compLibGroup.Text = "Comp lib Url";
      this.compLibUrl.Location = new Point(7, 20);
      this.compLibUrl.Name = "compLibUrl";
      this.compLibUrl.Size = new Size(322, 20);
      this.compLibUrl.TabIndex = 0;
      this.toolTip1.SetToolTip(this.compLibUrl, "Download link");
      this.compLibUrl.TextChanged += new EventHandler(TextChanged);
      this.saveBtn.Enabled = false;
      this.saveBtn.Location = new Point(192, 385);
      this.saveBtn.Name = "saveBtn";
      this.saveBtn.Size = new Size(75, 23);
      this.saveBtn.TabIndex = 0;
      this.saveBtn.Text = "Save";
      this.saveBtn.Click += new EventHandler(saveBtn_Click);
      googleMapsGroup.Controls.Add(this.googleMapsUrl);
      googleMapsGroup.Location = new Point(13, 326);
      googleMapsGroup.Name = "googleMapsGroup";
      googleMapsGroup.Size = new Size(334, 53);
      googleMapsGroup.TabIndex = 6;
      googleMapsGroup.TabStop = false;
      googleMapsGroup.Text = "Google maps Url";
      this.googleMapsUrl.Location = new Point(7, 20);
      this.googleMapsUrl.Name = "googleMapsUrl";
      this.googleMapsUrl.Size = new Size(321, 20);
      this.googleMapsUrl.TabIndex = 0;
      this.googleMapsUrl.TextChanged += new EventHandler(TextChanged);
      this.AcceptButton = saveBtn;
      this.CancelButton = cancelBtn;
      this.ClientSize = new Size(360, 417);
      this.Controls.Add(googleMapsGroup);
      this.Controls.Add(compLibGroup);
      this.Controls.Add(pealbaseAssociationGroup);
      this.Controls.Add(pealbaseTowers);
      this.Controls.Add(resetBtn);
      this.Controls.Add(felsteadGrp);
      this.Controls.Add(bellBoardGroup);
      this.Controls.Add(cancelBtn);
      this.Controls.Add(this.saveBtn);
      this.Name = "WebsiteLinksUI";
      this.Text = "Websites";
      this.Load += new EventHandler(WebsiteLinksUI_Load);
      bellBoardGroup.ResumeLayout(false);
      bellBoardGroup.PerformLayout();
      felsteadGrp.ResumeLayout(false);
      felsteadGrp.PerformLayout();
      pealbaseTowers.ResumeLayout(false);
      pealbaseTowers.PerformLayout();
      pealbaseAssociationGroup.ResumeLayout(false);
      pealbaseAssociationGroup.PerformLayout();
      compLibGroup.ResumeLayout(false);
      compLibGroup.PerformLayout();
      googleMapsGroup.ResumeLayout(false);
      googleMapsGroup.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        try {
          if (this.components != null) {
            this.components.Dispose();
          }
        } finally {
          // The finally block makes sure the base form is disposed even if disposing the
          // components throws.
          base.Dispose(true);
          GC.KeepAlive(this);
        }
      } else {
        base.Dispose(false);
      }
    }
  }
}
