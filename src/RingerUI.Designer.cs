using Duco;

namespace DucoUI
{
    public partial class RingerUI : System.Windows.Forms.Form, RingingDatabaseObserver
    {
        unsafe private Duco.Ringer *currentRinger;
        private DatabaseManager database;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox forenameEditor;
        private System.Windows.Forms.TextBox surnameEditor;
        private System.Windows.Forms.TextBox pealbaseRefEditor;
        private System.Windows.Forms.TextBox notesEditor;
        private System.Windows.Forms.TextBox akaEditor;
        private System.Windows.Forms.RadioButton male;
        private System.Windows.Forms.RadioButton female;
        private System.Windows.Forms.DateTimePicker akaChangedDate;
        private System.Windows.Forms.TrackBar ringerNameChanges;
        private System.Windows.Forms.ToolStripStatusLabel ringerIdLabel;
        private System.Windows.Forms.Button startBtn;
        private System.Windows.Forms.Button back10Btn;
        private System.Windows.Forms.Button previousBtn;
        private System.Windows.Forms.Button nextBtn;
        private System.Windows.Forms.Button forward10Btn;
        private System.Windows.Forms.Button endBtn;
        private System.Windows.Forms.Button editBtn;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button addAkaBtn;
        private System.Windows.Forms.Button deleteAkaBtn;
        private System.Windows.Forms.Button pealbaseBtn;
        private DucoWindowState windowState;
        private bool dataChanged;
        private bool changingName;
        private System.Windows.Forms.TabPage namePage;
        private System.Windows.Forms.Label fromDateLbl;
        private System.Windows.Forms.TabPage referencesPage;
        private System.Windows.Forms.TabPage otherPage;
        private System.Windows.Forms.TabPage notesPage;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem statsBtn;
        private System.Windows.Forms.ToolStripMenuItem bellsBtn;
        private System.Windows.Forms.CheckBox nonHuman;
        private System.Windows.Forms.TabPage linkedRingersPage;
        private System.Windows.Forms.CheckedListBox linkedRingers;
        private System.Windows.Forms.Button similarBtn;
        private System.Windows.Forms.DateTimePicker deceasedDate;
        private System.Windows.Forms.CheckBox deceased;
        unsafe private Duco.ObjectIdVector *currentRingerLinkedIds;
        
        // Shows the ringer UI for a ringer id. Verifies the ringer id is valid before
        // showing the UI.
        unsafe public static void ShowRinger(DatabaseManager theDatabase, System.Windows.Forms.Form parent, Duco.ObjectId *ringerId)
        {
            if (ringerId->IsNotBlank())
            {
                RingerUI ringerUI = new RingerUI(theDatabase, ringerId);
                ringerUI.MdiParent = parent;
                ringerUI.Show();
            }
        }

        unsafe public virtual void DatabaseChanged(TEventType eventId, Duco.TObjectType type, Duco.ObjectId* id, Duco.ObjectId* id2)
        {
            if (type == Duco.TObjectType.kRinger)
            {
                if (windowState == DucoWindowState.kStateView)
                {
                    PopulateView();
                }
                UpdateIdLabel();
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                DeleteNativeObjects();
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    System.GC.KeepAlive(this);
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region Windows Form Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        protected void InitializeComponent()
        {
            this.male = new System.Windows.Forms.RadioButton();
            this.female = new System.Windows.Forms.RadioButton();
            this.ringerIdLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.back10Btn = new System.Windows.Forms.Button();
            this.saveBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.editBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.endBtn = new System.Windows.Forms.Button();
            this.startBtn = new System.Windows.Forms.Button();
            this.forward10Btn = new System.Windows.Forms.Button();
            this.nextBtn = new System.Windows.Forms.Button();
            this.previousBtn = new System.Windows.Forms.Button();
            this.namePage = new System.Windows.Forms.TabPage();
            this.ringerNameChanges = new System.Windows.Forms.TrackBar();
            this.surnameEditor = new System.Windows.Forms.TextBox();
            this.forenameEditor = new System.Windows.Forms.TextBox();
            this.deleteAkaBtn = new System.Windows.Forms.Button();
            this.addAkaBtn = new System.Windows.Forms.Button();
            this.fromDateLbl = new System.Windows.Forms.Label();
            this.akaChangedDate = new System.Windows.Forms.DateTimePicker();
            this.linkedRingersPage = new System.Windows.Forms.TabPage();
            this.linkedRingers = new System.Windows.Forms.CheckedListBox();
            this.similarBtn = new System.Windows.Forms.Button();
            this.otherPage = new System.Windows.Forms.TabPage();
            this.nonHuman = new System.Windows.Forms.CheckBox();
            this.akaEditor = new System.Windows.Forms.TextBox();
            this.referencesPage = new System.Windows.Forms.TabPage();
            this.pealbaseRefEditor = new System.Windows.Forms.TextBox();
            this.pealbaseBtn = new System.Windows.Forms.Button();
            this.notesPage = new System.Windows.Forms.TabPage();
            this.notesEditor = new System.Windows.Forms.TextBox();
            this.deceasedDate = new System.Windows.Forms.DateTimePicker();
            this.deceased = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.statsBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.bellsBtn = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.TabControl tabControl1;
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
            System.Windows.Forms.GroupBox pealbaseGroup;
            System.Windows.Forms.TextBox linkedRingersDescription;
            System.Windows.Forms.TabPage deceasedPage;
            System.Windows.Forms.GroupBox genderGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox akaGroup;
            System.Windows.Forms.StatusStrip statusStrip1;
            System.Windows.Forms.Label forenameLbl;
            System.Windows.Forms.Label surnameLbl = new System.Windows.Forms.Label();
            forenameLbl = new System.Windows.Forms.Label();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            panel1 = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            tabControl1 = new System.Windows.Forms.TabControl();
            tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            linkedRingersDescription = new System.Windows.Forms.TextBox();
            akaGroup = new System.Windows.Forms.GroupBox();
            pealbaseGroup = new System.Windows.Forms.GroupBox();
            deceasedPage = new System.Windows.Forms.TabPage();
            genderGroup.SuspendLayout();
            statusStrip1.SuspendLayout();
            panel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tabControl1.SuspendLayout();
            this.namePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ringerNameChanges)).BeginInit();
            this.linkedRingersPage.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            this.otherPage.SuspendLayout();
            akaGroup.SuspendLayout();
            this.referencesPage.SuspendLayout();
            pealbaseGroup.SuspendLayout();
            this.notesPage.SuspendLayout();
            deceasedPage.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // genderGroup
            // 
            genderGroup.Controls.Add(this.male);
            genderGroup.Controls.Add(this.female);
            genderGroup.Location = new System.Drawing.Point(6, 5);
            genderGroup.Name = "genderGroup";
            genderGroup.Size = new System.Drawing.Size(150, 38);
            genderGroup.TabIndex = 0;
            genderGroup.TabStop = false;
            genderGroup.Text = "Gender";
            // 
            // male
            // 
            this.male.AutoSize = true;
            this.male.Location = new System.Drawing.Point(5, 13);
            this.male.Name = "male";
            this.male.Size = new System.Drawing.Size(48, 17);
            this.male.TabIndex = 0;
            this.male.Text = "Male";
            this.male.UseVisualStyleBackColor = true;
            this.male.CheckedChanged += new System.EventHandler(this.Male_CheckedChanged);
            // 
            // female
            // 
            this.female.AutoSize = true;
            this.female.Location = new System.Drawing.Point(77, 13);
            this.female.Name = "female";
            this.female.Size = new System.Drawing.Size(59, 17);
            this.female.TabIndex = 1;
            this.female.Text = "Female";
            this.female.UseVisualStyleBackColor = true;
            this.female.CheckedChanged += new System.EventHandler(this.Female_CheckedChanged);
            // 
            // surnameLbl
            // 
            surnameLbl.AutoSize = true;
            surnameLbl.Location = new System.Drawing.Point(10, 36);
            surnameLbl.Name = "surnameLbl";
            surnameLbl.Size = new System.Drawing.Size(52, 13);
            surnameLbl.TabIndex = 2;
            surnameLbl.Text = "Surname:";
            // 
            // forenameLbl
            // 
            forenameLbl.AutoSize = true;
            forenameLbl.Location = new System.Drawing.Point(5, 10);
            forenameLbl.Name = "forenameLbl";
            forenameLbl.Size = new System.Drawing.Size(57, 13);
            forenameLbl.TabIndex = 0;
            forenameLbl.Text = "Forename:";
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ringerIdLabel});
            statusStrip1.Location = new System.Drawing.Point(0, 217);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(444, 22);
            statusStrip1.TabIndex = 14;
            statusStrip1.Text = "statusStrip1";
            // 
            // ringerIdLabel
            // 
            this.ringerIdLabel.Name = "ringerIdLabel";
            this.ringerIdLabel.Size = new System.Drawing.Size(429, 17);
            this.ringerIdLabel.Spring = true;
            this.ringerIdLabel.Text = "toolStripStatusLabel1";
            this.ringerIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ringerIdLabel.Click += new System.EventHandler(this.RingerIdLabel_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(this.back10Btn);
            panel1.Controls.Add(this.saveBtn);
            panel1.Controls.Add(this.cancelBtn);
            panel1.Controls.Add(this.editBtn);
            panel1.Controls.Add(this.closeBtn);
            panel1.Controls.Add(this.endBtn);
            panel1.Controls.Add(this.startBtn);
            panel1.Controls.Add(this.forward10Btn);
            panel1.Controls.Add(this.nextBtn);
            panel1.Controls.Add(this.previousBtn);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(3, 159);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(438, 31);
            panel1.TabIndex = 16;
            // 
            // back10Btn
            // 
            this.back10Btn.Location = new System.Drawing.Point(34, 3);
            this.back10Btn.Name = "back10Btn";
            this.back10Btn.Size = new System.Drawing.Size(31, 23);
            this.back10Btn.TabIndex = 5;
            this.back10Btn.Text = "<<";
            this.back10Btn.UseVisualStyleBackColor = true;
            this.back10Btn.Click += new System.EventHandler(this.Back10Btn_Click);
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.Location = new System.Drawing.Point(285, 3);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 12;
            this.saveBtn.Text = "&Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Visible = false;
            this.saveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.Location = new System.Drawing.Point(360, 3);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 13;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Visible = false;
            this.cancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // editBtn
            // 
            this.editBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editBtn.Location = new System.Drawing.Point(285, 3);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(75, 23);
            this.editBtn.TabIndex = 10;
            this.editBtn.Text = "&Edit";
            this.editBtn.UseVisualStyleBackColor = true;
            this.editBtn.Click += new System.EventHandler(this.EditBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.Location = new System.Drawing.Point(360, 3);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.TabIndex = 11;
            this.closeBtn.Text = "Cl&ose";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // endBtn
            // 
            this.endBtn.AutoSize = true;
            this.endBtn.Location = new System.Drawing.Point(170, 3);
            this.endBtn.Name = "endBtn";
            this.endBtn.Size = new System.Drawing.Size(31, 23);
            this.endBtn.TabIndex = 9;
            this.endBtn.Text = ">|";
            this.endBtn.UseVisualStyleBackColor = true;
            this.endBtn.Click += new System.EventHandler(this.EndBtn_Click);
            // 
            // startBtn
            // 
            this.startBtn.Location = new System.Drawing.Point(3, 3);
            this.startBtn.Name = "startBtn";
            this.startBtn.Size = new System.Drawing.Size(31, 23);
            this.startBtn.TabIndex = 4;
            this.startBtn.Text = "|<";
            this.startBtn.UseVisualStyleBackColor = true;
            this.startBtn.Click += new System.EventHandler(this.StartBtn_Click);
            // 
            // forward10Btn
            // 
            this.forward10Btn.Location = new System.Drawing.Point(139, 3);
            this.forward10Btn.Name = "forward10Btn";
            this.forward10Btn.Size = new System.Drawing.Size(31, 23);
            this.forward10Btn.TabIndex = 8;
            this.forward10Btn.Text = ">>";
            this.forward10Btn.UseVisualStyleBackColor = true;
            this.forward10Btn.Click += new System.EventHandler(this.Forward10Btn_Click);
            // 
            // nextBtn
            // 
            this.nextBtn.Location = new System.Drawing.Point(108, 3);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(31, 23);
            this.nextBtn.TabIndex = 7;
            this.nextBtn.Text = ">";
            this.nextBtn.UseVisualStyleBackColor = true;
            this.nextBtn.Click += new System.EventHandler(this.NextBtn_Click);
            // 
            // previousBtn
            // 
            this.previousBtn.Location = new System.Drawing.Point(65, 3);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.Size = new System.Drawing.Size(31, 23);
            this.previousBtn.TabIndex = 6;
            this.previousBtn.Text = "<";
            this.previousBtn.UseVisualStyleBackColor = true;
            this.previousBtn.Click += new System.EventHandler(this.PreviousBtn_Click);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(tabControl1, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(444, 193);
            tableLayoutPanel1.TabIndex = 17;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(this.namePage);
            tabControl1.Controls.Add(this.linkedRingersPage);
            tabControl1.Controls.Add(this.otherPage);
            tabControl1.Controls.Add(this.referencesPage);
            tabControl1.Controls.Add(this.notesPage);
            tabControl1.Controls.Add(deceasedPage);
            tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl1.Location = new System.Drawing.Point(3, 3);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(438, 150);
            tabControl1.TabIndex = 0;
            // 
            // namePage
            // 
            this.namePage.Controls.Add(this.ringerNameChanges);
            this.namePage.Controls.Add(surnameLbl);
            this.namePage.Controls.Add(this.surnameEditor);
            this.namePage.Controls.Add(this.forenameEditor);
            this.namePage.Controls.Add(this.deleteAkaBtn);
            this.namePage.Controls.Add(forenameLbl);
            this.namePage.Controls.Add(this.addAkaBtn);
            this.namePage.Controls.Add(this.fromDateLbl);
            this.namePage.Controls.Add(this.akaChangedDate);
            this.namePage.Location = new System.Drawing.Point(4, 22);
            this.namePage.Name = "namePage";
            this.namePage.Padding = new System.Windows.Forms.Padding(3);
            this.namePage.Size = new System.Drawing.Size(430, 124);
            this.namePage.TabIndex = 1;
            this.namePage.Text = "Names";
            this.namePage.UseVisualStyleBackColor = true;
            // 
            // ringerNameChanges
            // 
            this.ringerNameChanges.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ringerNameChanges.Location = new System.Drawing.Point(190, 60);
            this.ringerNameChanges.Name = "ringerNameChanges";
            this.ringerNameChanges.Size = new System.Drawing.Size(95, 45);
            this.ringerNameChanges.TabIndex = 6;
            this.ringerNameChanges.ValueChanged += new System.EventHandler(this.ActiveNameChanged);
            // 
            // surnameEditor
            // 
            this.surnameEditor.Location = new System.Drawing.Point(68, 33);
            this.surnameEditor.Name = "surnameEditor";
            this.surnameEditor.Size = new System.Drawing.Size(345, 20);
            this.surnameEditor.TabIndex = 3;
            this.surnameEditor.TextChanged += new System.EventHandler(this.RingerDataChanged);
            // 
            // forenameEditor
            // 
            this.forenameEditor.Location = new System.Drawing.Point(68, 7);
            this.forenameEditor.Name = "forenameEditor";
            this.forenameEditor.Size = new System.Drawing.Size(345, 20);
            this.forenameEditor.TabIndex = 1;
            this.forenameEditor.TextChanged += new System.EventHandler(this.RingerDataChanged);
            // 
            // deleteAkaBtn
            // 
            this.deleteAkaBtn.Location = new System.Drawing.Point(338, 91);
            this.deleteAkaBtn.Name = "deleteAkaBtn";
            this.deleteAkaBtn.Size = new System.Drawing.Size(75, 23);
            this.deleteAkaBtn.TabIndex = 7;
            this.deleteAkaBtn.Text = "Delete Aka";
            this.deleteAkaBtn.UseVisualStyleBackColor = true;
            this.deleteAkaBtn.Visible = false;
            this.deleteAkaBtn.Click += new System.EventHandler(this.DeleteAkaBtn_Click);
            // 
            // addAkaBtn
            // 
            this.addAkaBtn.Location = new System.Drawing.Point(338, 62);
            this.addAkaBtn.Name = "addAkaBtn";
            this.addAkaBtn.Size = new System.Drawing.Size(75, 23);
            this.addAkaBtn.TabIndex = 6;
            this.addAkaBtn.Text = "Add Aka";
            this.addAkaBtn.UseVisualStyleBackColor = true;
            this.addAkaBtn.Click += new System.EventHandler(this.AddAkaBtn_Click);
            // 
            // fromDateLbl
            // 
            this.fromDateLbl.AutoSize = true;
            this.fromDateLbl.Location = new System.Drawing.Point(30, 62);
            this.fromDateLbl.Name = "fromDateLbl";
            this.fromDateLbl.Size = new System.Drawing.Size(33, 13);
            this.fromDateLbl.TabIndex = 4;
            this.fromDateLbl.Text = "From:";
            // 
            // akaChangedDate
            // 
            this.akaChangedDate.Location = new System.Drawing.Point(68, 59);
            this.akaChangedDate.Name = "akaChangedDate";
            this.akaChangedDate.Size = new System.Drawing.Size(118, 20);
            this.akaChangedDate.TabIndex = 5;
            this.akaChangedDate.TextChanged += new System.EventHandler(this.RingerDataChanged);
            // 
            // linkedRingersPage
            // 
            this.linkedRingersPage.Controls.Add(tableLayoutPanel4);
            this.linkedRingersPage.Location = new System.Drawing.Point(4, 22);
            this.linkedRingersPage.Name = "linkedRingersPage";
            this.linkedRingersPage.Padding = new System.Windows.Forms.Padding(3);
            this.linkedRingersPage.Size = new System.Drawing.Size(430, 124);
            this.linkedRingersPage.TabIndex = 23;
            this.linkedRingersPage.Text = "Linked ringers";
            this.linkedRingersPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel4.Controls.Add(this.linkedRingers, 0, 0);
            tableLayoutPanel4.Controls.Add(linkedRingersDescription, 0, 1);
            tableLayoutPanel4.Controls.Add(this.similarBtn, 1, 0);
            tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel4.Name = "tableLayoutPanel2";
            tableLayoutPanel4.RowCount = 2;
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel4.Size = new System.Drawing.Size(424, 118);
            tableLayoutPanel4.TabIndex = 1;
            // 
            // linkedRingers
            // 
            this.linkedRingers.CheckOnClick = true;
            this.linkedRingers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkedRingers.FormattingEnabled = true;
            this.linkedRingers.Location = new System.Drawing.Point(3, 3);
            this.linkedRingers.Name = "linkedRingers";
            this.linkedRingers.Size = new System.Drawing.Size(337, 76);
            this.linkedRingers.TabIndex = 0;
            this.linkedRingers.SelectedValueChanged += new System.EventHandler(this.linkedRingers_SelectedValueChanged);
            // 
            // linkedRingersDescription
            // 
            linkedRingersDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
            linkedRingersDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            linkedRingersDescription.CausesValidation = false;
            tableLayoutPanel4.SetColumnSpan(linkedRingersDescription, 2);
            linkedRingersDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            linkedRingersDescription.Location = new System.Drawing.Point(3, 85);
            linkedRingersDescription.Multiline = true;
            linkedRingersDescription.Name = "linkedRingersDescription";
            linkedRingersDescription.ReadOnly = true;
            linkedRingersDescription.Size = new System.Drawing.Size(418, 30);
            linkedRingersDescription.TabIndex = 0;
            linkedRingersDescription.TabStop = false;
            linkedRingersDescription.Text = "Ringers linked to this one, can be seen and removed from here. To remove links, c" +
    "heck them and save. To add links, go to ringer search, select two ringers and r" +
    "ight click.";
            // 
            // similarBtn
            // 
            this.similarBtn.Location = new System.Drawing.Point(346, 3);
            this.similarBtn.Name = "similarBtn";
            this.similarBtn.Size = new System.Drawing.Size(75, 23);
            this.similarBtn.TabIndex = 1;
            this.similarBtn.Text = "Similar";
            this.similarBtn.UseVisualStyleBackColor = true;
            this.similarBtn.Click += new System.EventHandler(this.similarBtn_Click);
            // 
            // otherPage
            // 
            this.otherPage.Controls.Add(this.nonHuman);
            this.otherPage.Controls.Add(akaGroup);
            this.otherPage.Controls.Add(genderGroup);
            this.otherPage.Location = new System.Drawing.Point(4, 22);
            this.otherPage.Name = "otherPage";
            this.otherPage.Padding = new System.Windows.Forms.Padding(3);
            this.otherPage.Size = new System.Drawing.Size(430, 124);
            this.otherPage.TabIndex = 16;
            this.otherPage.Text = "Other";
            this.otherPage.UseVisualStyleBackColor = true;
            // 
            // nonHuman
            // 
            this.nonHuman.AutoSize = true;
            this.nonHuman.Location = new System.Drawing.Point(166, 19);
            this.nonHuman.Name = "nonHuman";
            this.nonHuman.Size = new System.Drawing.Size(169, 17);
            this.nonHuman.TabIndex = 4;
            this.nonHuman.Text = "Non human or computer ringer";
            this.nonHuman.UseVisualStyleBackColor = true;
            this.nonHuman.CheckedChanged += new System.EventHandler(this.nonHuman_CheckedChanged);
            // 
            // akaGroup
            // 
            akaGroup.Controls.Add(this.akaEditor);
            akaGroup.Location = new System.Drawing.Point(6, 49);
            akaGroup.Name = "akaGroup";
            akaGroup.Size = new System.Drawing.Size(407, 52);
            akaGroup.TabIndex = 3;
            akaGroup.TabStop = false;
            akaGroup.Text = "Also known as";
            // 
            // akaEditor
            // 
            this.akaEditor.Location = new System.Drawing.Point(6, 19);
            this.akaEditor.Name = "akaEditor";
            this.akaEditor.Size = new System.Drawing.Size(395, 20);
            this.akaEditor.TabIndex = 2;
            this.akaEditor.TextChanged += new System.EventHandler(this.AkaEditor_TextChanged);
            // 
            // referencesPage
            // 
            this.referencesPage.Controls.Add(pealbaseGroup);
            this.referencesPage.Location = new System.Drawing.Point(4, 22);
            this.referencesPage.Name = "referencesPage";
            this.referencesPage.Padding = new System.Windows.Forms.Padding(3);
            this.referencesPage.Size = new System.Drawing.Size(430, 124);
            this.referencesPage.TabIndex = 9;
            this.referencesPage.Text = "Web links";
            this.referencesPage.UseVisualStyleBackColor = true;
            // 
            // pealbaseGroup
            // 
            pealbaseGroup.AutoSize = true;
            pealbaseGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            pealbaseGroup.Controls.Add(this.pealbaseRefEditor);
            pealbaseGroup.Controls.Add(this.pealbaseBtn);
            pealbaseGroup.Location = new System.Drawing.Point(6, 6);
            pealbaseGroup.Name = "pealbaseGroup";
            pealbaseGroup.Size = new System.Drawing.Size(243, 58);
            pealbaseGroup.TabIndex = 7;
            pealbaseGroup.TabStop = false;
            pealbaseGroup.Text = "Pealbase";
            // 
            // pealbaseRefEditor
            // 
            this.pealbaseRefEditor.Location = new System.Drawing.Point(6, 19);
            this.pealbaseRefEditor.Name = "pealbaseRefEditor";
            this.pealbaseRefEditor.Size = new System.Drawing.Size(150, 20);
            this.pealbaseRefEditor.TabIndex = 5;
            this.pealbaseRefEditor.TextChanged += new System.EventHandler(this.PealbaseRefEditor_TextChanged);
            // 
            // pealbaseBtn
            // 
            this.pealbaseBtn.AutoSize = true;
            this.pealbaseBtn.Location = new System.Drawing.Point(162, 16);
            this.pealbaseBtn.Name = "pealbaseBtn";
            this.pealbaseBtn.Size = new System.Drawing.Size(75, 23);
            this.pealbaseBtn.TabIndex = 6;
            this.pealbaseBtn.Text = "Open";
            this.pealbaseBtn.UseVisualStyleBackColor = true;
            this.pealbaseBtn.Click += new System.EventHandler(this.PealbaseBtn_Click);
            // 
            // notesPage
            // 
            this.notesPage.Controls.Add(this.notesEditor);
            this.notesPage.Location = new System.Drawing.Point(4, 22);
            this.notesPage.Name = "notesPage";
            this.notesPage.Padding = new System.Windows.Forms.Padding(3);
            this.notesPage.Size = new System.Drawing.Size(430, 124);
            this.notesPage.TabIndex = 22;
            this.notesPage.Text = "Notes";
            this.notesPage.UseVisualStyleBackColor = true;
            // 
            // notesEditor
            // 
            this.notesEditor.AcceptsReturn = true;
            this.notesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesEditor.Location = new System.Drawing.Point(3, 3);
            this.notesEditor.Multiline = true;
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.Size = new System.Drawing.Size(424, 118);
            this.notesEditor.TabIndex = 0;
            this.notesEditor.TextChanged += new System.EventHandler(this.NotesEditor_TextChanged);
            // 
            // deceasedPage
            // 
            deceasedPage.Controls.Add(this.deceasedDate);
            deceasedPage.Controls.Add(this.deceased);
            deceasedPage.Location = new System.Drawing.Point(4, 22);
            deceasedPage.Name = "deceasedPage";
            deceasedPage.Padding = new System.Windows.Forms.Padding(3);
            deceasedPage.Size = new System.Drawing.Size(430, 124);
            deceasedPage.TabIndex = 24;
            deceasedPage.Text = "Deceased";
            deceasedPage.UseVisualStyleBackColor = true;
            // 
            // deceasedDate
            // 
            this.deceasedDate.Location = new System.Drawing.Point(7, 31);
            this.deceasedDate.Name = "deceasedDate";
            this.deceasedDate.Size = new System.Drawing.Size(200, 20);
            this.deceasedDate.TabIndex = 1;
            this.deceasedDate.ValueChanged += new System.EventHandler(this.deceasedDate_ValueChanged);
            // 
            // deceased
            // 
            this.deceased.AutoSize = true;
            this.deceased.Location = new System.Drawing.Point(7, 7);
            this.deceased.Name = "deceased";
            this.deceased.Size = new System.Drawing.Size(75, 17);
            this.deceased.TabIndex = 0;
            this.deceased.Text = "Deceased";
            this.deceased.UseVisualStyleBackColor = true;
            this.deceased.CheckedChanged += new System.EventHandler(this.deceased_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.AllowMerge = false;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statsBtn,
            this.bellsBtn});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(444, 24);
            this.menuStrip1.TabIndex = 15;
            this.menuStrip1.Text = "ringerMenuStrip";
            // 
            // statsBtn
            // 
            this.statsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statsBtn.Name = "statsBtn";
            this.statsBtn.Size = new System.Drawing.Size(65, 20);
            this.statsBtn.Text = "Statistics";
            this.statsBtn.Click += new System.EventHandler(this.StatsBtn_Click);
            // 
            // bellsBtn
            // 
            this.bellsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bellsBtn.Name = "bellsBtn";
            this.bellsBtn.Size = new System.Drawing.Size(88, 20);
            this.bellsBtn.Text = "Leading bells";
            this.bellsBtn.Click += new System.EventHandler(this.bellsBtn_Click);
            // 
            // RingerUI
            // 
            this.AcceptButton = this.saveBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.closeBtn;
            this.ClientSize = new System.Drawing.Size(444, 239);
            this.Controls.Add(tableLayoutPanel1);
            this.Controls.Add(statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MaximizeBox = false;
            this.Name = "RingerUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Ringer";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.RingerUI_Load);
            genderGroup.ResumeLayout(false);
            genderGroup.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            this.namePage.ResumeLayout(false);
            this.namePage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ringerNameChanges)).EndInit();
            this.linkedRingersPage.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            this.otherPage.ResumeLayout(false);
            this.otherPage.PerformLayout();
            akaGroup.ResumeLayout(false);
            akaGroup.PerformLayout();
            this.referencesPage.ResumeLayout(false);
            this.referencesPage.PerformLayout();
            pealbaseGroup.ResumeLayout(false);
            pealbaseGroup.PerformLayout();
            this.notesPage.ResumeLayout(false);
            this.notesPage.PerformLayout();
            deceasedPage.ResumeLayout(false);
            deceasedPage.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        protected unsafe void DeleteAkaBtn_Click(object sender, System.EventArgs e)
        {
            dataChanged = true;
            // We're definitely going to change the name data so set change flag
            changingName = true;
            // Delete the name of view.
            Duco.Ringer* theRinger = currentRinger;
            ulong nameVal = (ulong)(ringerNameChanges.Value - 2);
            Utilities.DeleteRingerName(theRinger, nameVal);
            // Check for no names
            if (currentRinger->NumNames() == 0)
            {
                // Ringer doesn't have any alias nicknames. Hide some stuff.
                ringerNameChanges.Visible = false;
                deleteAkaBtn.Visible = false;
                SetActiveName(1);
            }
            else
            {
                // Force a data changed event to update the view
                ringerNameChanges.Value = ringerNameChanges.Value - 1;
                // Reset range
                ringerNameChanges.Maximum = ringerNameChanges.Maximum - 1;
                SetActiveName((uint)ringerNameChanges.Value);
            }
            // DONE CHANGING NAME
            changingName = false;
        }

        protected unsafe void EditBtn_Click(object sender, System.EventArgs e)
        {
            if (database.StartEdit(Duco.TObjectType.kRinger, &currentRinger->objectId))
            {
                SetEditState();
            }
            else
            {
                SoundUtils.PlayErrorSound();
            }
            System.GC.KeepAlive(this);
        }

        protected void ActiveNameChanged(object sender, System.EventArgs e)
        {
            changingName = true;
            int nameNumber = ringerNameChanges.Value;
            SetActiveName((uint)nameNumber);
            changingName = false;
            if (windowState == DucoWindowState.kStateEdit && nameNumber != 1)
            {
                deleteAkaBtn.Visible = true;
            }
            else
            {
                deleteAkaBtn.Visible = false;
            }
            System.GC.KeepAlive(this);
        }

        unsafe protected void nonHuman_CheckedChanged(object sender, System.EventArgs e)
        {
            // Save and set up the data
            if (windowState == DucoWindowState.kStateEdit || windowState == DucoWindowState.kStateNew)
            {
                Duco.Ringer* theRinger = currentRinger;
                theRinger->SetNonHuman(nonHuman.Checked);
                dataChanged = true;
            }
            // Double check the gender setups
            male.Enabled = !nonHuman.Checked ? true : false;
            female.Enabled = !nonHuman.Checked ? true : false;
            System.GC.KeepAlive(this);
        }

        unsafe protected void bellsBtn_Click(object sender, System.EventArgs e)
        {
            LeadingBellsUI bellsUI = new LeadingBellsUI(database, &currentRinger->objectId);
            bellsUI.MdiParent = MdiParent;
            bellsUI.Show();
            System.GC.KeepAlive(this);
        }

        protected void linkedRingers_SelectedValueChanged(object sender, System.EventArgs e)
        {
            dataChanged = true;
        }

        unsafe protected void similarBtn_Click(object sender, System.EventArgs e)
        {
            RingerSearchUI ringerSearch = new RingerSearchUI(database, false);
            ringerSearch.SetSimilarRingerId(&currentRinger->objectId);
            ringerSearch.MdiParent = MdiParent;
            ringerSearch.Show();
            System.GC.KeepAlive(this);
        }

        unsafe protected void Male_CheckedChanged(object sender, System.EventArgs e)
        {
            if (windowState == DucoWindowState.kStateEdit || windowState == DucoWindowState.kStateNew)
            {
                if (((System.Windows.Forms.RadioButton)sender).Checked)
                {
                    dataChanged = true;
                    currentRinger->SetMale();
                }
            }
            System.GC.KeepAlive(this);
        }

        unsafe protected void Female_CheckedChanged(object sender, System.EventArgs e)
        {
            if (windowState == DucoWindowState.kStateEdit || windowState == DucoWindowState.kStateNew)
            {
                if (((System.Windows.Forms.RadioButton)sender).Checked)
                {
                    dataChanged = true;
                    currentRinger->SetFemale();
                }
            }
            System.GC.KeepAlive(this);
        }

        unsafe protected void deceased_CheckedChanged(object sender, System.EventArgs e)
        {
            if (windowState == DucoWindowState.kStateEdit || windowState == DucoWindowState.kStateNew)
            {
                dataChanged = true;
                currentRinger->SetDeceased(deceased.Checked);
                if (deceased.Checked == true)
                {
                    deceasedDate.Visible = true;
                }
                else
                {
                    deceasedDate.Visible = false;
                }
            }
            System.GC.KeepAlive(this);
        }

        protected unsafe void ClosingEvent(object @object, System.ComponentModel.CancelEventArgs args)
        {
            if (dataChanged && DucoUtils.ConfirmLooseChanges("ringer", this))
            {
                args.Cancel = true;
            }
            // Cancel all edits.
            if (!args.Cancel)
            {
                database.CancelEdit(Duco.TObjectType.kRinger, &currentRinger->objectId);
                database.RemoveObserver(this);
            }
        }

        unsafe protected void SetEditState()
        {
            forenameEditor.ReadOnly = false;
            surnameEditor.ReadOnly = false;
            male.Enabled = true;
            female.Enabled = true;
            nonHuman.Enabled = true;
            notesEditor.Enabled = true;
            akaEditor.Enabled = true;
            pealbaseRefEditor.Enabled = true;
            bellsBtn.Enabled = false;
            bool firstName = currentRinger->NumNames() == 0 ? true : false;
            fromDateLbl.Visible = firstName ? false : true;
            akaChangedDate.Visible = !firstName && ringerNameChanges.Value != 1 ? true : false;
            akaChangedDate.Enabled = firstName ? false : true;
            ringerNameChanges.Visible = firstName ? false : true;
            ringerNameChanges.Enabled = firstName ? false : true;
            deleteAkaBtn.Visible = !firstName && ringerNameChanges.Value != 1 ? true : false;
            editBtn.Visible = false;
            closeBtn.Visible = false;
            saveBtn.Visible = true;
            cancelBtn.Visible = true;
            addAkaBtn.Visible = true;
            forward10Btn.Visible = false;
            back10Btn.Visible = false;
            nextBtn.Visible = false;
            startBtn.Visible = false;
            endBtn.Visible = false;
            previousBtn.Visible = false;
            statsBtn.Enabled = false;
            pealbaseBtn.Visible = false;
            linkedRingers.Enabled = true;
            deceased.Enabled = true;
            deceasedDate.Enabled = true;
            windowState = DucoWindowState.kStateEdit;
        }

        protected void SetNewState()
        {
            forenameEditor.ReadOnly = false;
            forenameEditor.Text = "";
            surnameEditor.ReadOnly = false;
            surnameEditor.Text = "";
            fromDateLbl.Visible = false;
            akaChangedDate.Visible = false;
            ringerNameChanges.Visible = false;
            male.Enabled = true;
            female.Enabled = true;
            nonHuman.Enabled = true;
            notesEditor.Enabled = true;
            akaEditor.Enabled = true;
            pealbaseRefEditor.Enabled = true;
            editBtn.Visible = false;
            closeBtn.Visible = false;
            saveBtn.Visible = true;
            cancelBtn.Visible = true;
            addAkaBtn.Visible = true;
            deleteAkaBtn.Visible = false;
            forward10Btn.Visible = false;
            back10Btn.Visible = false;
            nextBtn.Visible = false;
            previousBtn.Visible = false;
            startBtn.Visible = false;
            endBtn.Visible = false;
            statsBtn.Enabled = false;
            bellsBtn.Enabled = false;
            pealbaseBtn.Visible = false;
            ringerIdLabel.Text = "New ringer";
            windowState = DucoWindowState.kStateNew;
        }

        unsafe protected void PopulateViewWithId(Duco.ObjectId* ringerId)
        {
            if (database.FindRinger(ringerId, currentRinger, false))
            {
                PopulateView();
            }
            else
            {
                SoundUtils.PlayErrorSound();
                ringerNameChanges.Visible = false;
                akaChangedDate.Visible = false;
            }
            System.GC.KeepAlive(this);
        }
    }
}
