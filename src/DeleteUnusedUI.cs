/*
 * Shows one dialog listing the ringers, towers, methods, method series, compositions and
 * associations that ObjectReferences reports as unused, plus unused rings keyed by tower, and
 * deletes whichever ones the user ticks. Find fills each checked list box and, in step, a native
 * id list in the same order, so a ticked index maps straight to a stored id. DeleteChecked and
 * Delete_Click read ids back through those indices. The native lists are allocated in the
 * constructor and freed by _InternalDtor from Dispose. Load runs SetLabels then Find, and every
 * delete ends by running both again, so indices never point at removed records.
 */
using System;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
	public partial class DeleteUnusedUI : System.Windows.Forms.Form
	{
		private DatabaseManager database;
		
    /// <summary>
    /// Set only while Delete_Click runs; FormClosing refuses to close the dialog while it is true.
    /// </summary>
    private bool renumberInProgress;
		
    private unsafe AssociationIdList* unusedMethods;
    
    private unsafe AssociationIdList* unusedRingers;
    
    /// <summary>
    /// Holds (tower id, ring id) pairs rather than single ids; position i matches item i of
    /// ringsList.
    /// </summary>
    private unsafe NativeRingHandle* unusedRings;
    
    private unsafe AssociationIdList* unusedTowers;
    
    private unsafe AssociationIdList* unusedMethodSeries;
    
    private unsafe AssociationIdList* unusedCompositions;
    
    private unsafe AssociationIdList* unusedAssociations;
    
    /// <summary>
    /// Points at the caller's flag: cleared when the dialog is built and set after a delete, so the
    /// caller can tell whether the database was changed.
    /// </summary>
    private unsafe bool* changesMade;
    
    private Label totalRingersLbl;
    
    private Label totalTowersLbl;
    
    private Label totalMethodsLbl;
    
    private Label totalRingsLbl;
    
    private Label totalCompositionsLbl;
    
    private Label totalSeriesLbl;
    
    private CheckedListBox ringerList;
    
    private CheckedListBox towerList;
    
    private CheckedListBox methodList;
    
    private CheckedListBox ringsList;
    
    private CheckedListBox seriesList;
    
    private CheckedListBox compositionsList;
    
    private Label totalAssociationsLbl;
    
    private CheckedListBox associationsList;
    
    private TextBox ringersEditor;
    
    private TextBox towersEditor;
    
    private TextBox methodsEditor;
    
    private TextBox ringsEditor;
    
    private TextBox seriesEditor;
    
    private TextBox compositionsEditor;
    
    private TextBox associationsEditor;
    
    private TableLayoutPanel ringersLayoutPanel;
    
    private Panel ringersPanel;
    
    private TableLayoutPanel towersLayoutPanel;
    
    private Panel towersPanel;
    
    private TableLayoutPanel methodsLayoutPanel;
    
    private Panel methodsPanel;
    
    private TableLayoutPanel ringsLayoutPanel;
    
    private Panel ringsPanel;
    
    private TableLayoutPanel seriesLayoutPanel;
    
    private Panel seriesPanel;
    
    private TableLayoutPanel compositionsLayoutPanel;
    
    private Panel compositionsPanel;
    
    private TableLayoutPanel masterLayoutPanel;
    
    private System.ComponentModel.Container components = null;
    
    private Panel btnPanel;
    
    private Button deleteBtn;
    
    private Button findBtn;
    
    private Button closeBtn;
    
    private Button selectAllBtn;
		
		/// <summary>
		/// Each native list gets 16 bytes from NativeModule and is then constructed in place. If
		/// that construction throws, the list's own flag stays false and the finally block frees
		/// only that block. A null allocation leaves the field null. If anything in the body
		/// throws, the outer finally disposes the form base before the exception leaves.
		/// </summary>
		public unsafe DeleteUnusedUI(DatabaseManager theDatabase, bool* newChangesMade)
		{
			database = theDatabase;
			changesMade = newChangesMade;
			bool constructed = false;
			try
			{
				*changesMade = false;
				this.InitializeComponent();

				AssociationIdList* methodsMemory = (AssociationIdList*)NativeModule.@new(16ul);
				bool methodsAllocated = false;
				try
				{
					unusedMethods = methodsMemory != null ? NativeModule.ConstructIdList(methodsMemory) : null;
					methodsAllocated = true;
				}
				finally
				{
					if (!methodsAllocated)
					{
						NativeModule.delete(methodsMemory, 16ul);
					}
				}

				AssociationIdList* ringersMemory = (AssociationIdList*)NativeModule.@new(16ul);
				bool ringersAllocated = false;
				try
				{
					unusedRingers = ringersMemory != null ? NativeModule.ConstructIdList(ringersMemory) : null;
					ringersAllocated = true;
				}
				finally
				{
					if (!ringersAllocated)
					{
						NativeModule.delete(ringersMemory, 16ul);
					}
				}

				AssociationIdList* towersMemory = (AssociationIdList*)NativeModule.@new(16ul);
				bool towersAllocated = false;
				try
				{
					unusedTowers = towersMemory != null ? NativeModule.ConstructIdList(towersMemory) : null;
					towersAllocated = true;
				}
				finally
				{
					if (!towersAllocated)
					{
						NativeModule.delete(towersMemory, 16ul);
					}
				}

				AssociationIdList* seriesMemory = (AssociationIdList*)NativeModule.@new(16ul);
				bool seriesAllocated = false;
				try
				{
					unusedMethodSeries = seriesMemory != null ? NativeModule.ConstructIdList(seriesMemory) : null;
					seriesAllocated = true;
				}
				finally
				{
					if (!seriesAllocated)
					{
						NativeModule.delete(seriesMemory, 16ul);
					}
				}

				AssociationIdList* compositionsMemory = (AssociationIdList*)NativeModule.@new(16ul);
				bool compositionsAllocated = false;
				try
				{
					unusedCompositions = compositionsMemory != null ? NativeModule.ConstructIdList(compositionsMemory) : null;
					compositionsAllocated = true;
				}
				finally
				{
					if (!compositionsAllocated)
					{
						NativeModule.delete(compositionsMemory, 16ul);
					}
				}

				AssociationIdList* associationsMemory = (AssociationIdList*)NativeModule.@new(16ul);
				bool associationsAllocated = false;
				try
				{
					unusedAssociations = associationsMemory != null ? NativeModule.ConstructIdList(associationsMemory) : null;
					associationsAllocated = true;
				}
				finally
				{
					if (!associationsAllocated)
					{
						NativeModule.delete(associationsMemory, 16ul);
					}
				}

				NativeRingHandle* ringsMemory = (NativeRingHandle*)NativeModule.@new(16ul);
				bool ringsAllocated = false;
				try
				{
					unusedRings = ringsMemory != null ? NativeModule.ConstructRingList(ringsMemory) : null;
					ringsAllocated = true;
				}
				finally
				{
					if (!ringsAllocated)
					{
						NativeModule.delete(ringsMemory, 16ul);
					}
				}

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
		
		/// <summary>
		/// Full teardown for Dispose(true): the native lists first, then the designer's components.
		/// </summary>
		private void _Dtor()
		{
			_InternalDtor();
	
			if (components != null)
			{
				components.Dispose();
			}
		}
		
		/// <summary>
		/// Destroys each list's contents, frees its 16-byte block and nulls the field. A repeated
		/// call, or a list the constructor left null, is therefore skipped.
		/// </summary>
		private unsafe void _InternalDtor()
		{
			if (unusedMethods != null)
			{
				NativeModule.DestroyIdList((NativeIdList*)unusedMethods);
				NativeModule.delete(unusedMethods, 16ul);
				unusedMethods = null;
			}
			if (unusedRingers != null)
			{
				NativeModule.DestroyIdList((NativeIdList*)unusedRingers);
				NativeModule.delete(unusedRingers, 16ul);
				unusedRingers = null;
			}
			if (unusedTowers != null)
			{
				NativeModule.DestroyIdList((NativeIdList*)unusedTowers);
				NativeModule.delete(unusedTowers, 16ul);
				unusedTowers = null;
			}
			if (unusedRings != null)
			{
				NativeModule.DestroyRingList((NativeRingBase*)unusedRings);
				NativeModule.delete(unusedRings, 16ul);
				unusedRings = null;
			}
			if (unusedMethodSeries != null)
			{
				NativeModule.DestroyIdList((NativeIdList*)unusedMethodSeries);
				NativeModule.delete(unusedMethodSeries, 16ul);
				unusedMethodSeries = null;
			}
			if (unusedCompositions != null)
			{
				NativeModule.DestroyIdList((NativeIdList*)unusedCompositions);
				NativeModule.delete(unusedCompositions, 16ul);
				unusedCompositions = null;
			}
			if (unusedAssociations != null)
			{
				NativeModule.DestroyIdList((NativeIdList*)unusedAssociations);
				NativeModule.delete(unusedAssociations, 16ul);
				unusedAssociations = null;
			}
		}
		
		/// <summary>
		/// Fills the "of N" captions from database totals; the rings caption shows the tower count.
		/// Runs at load and after each delete, so the totals reflect removals.
		/// </summary>
		protected void SetLabels()
		{
			totalRingersLbl.Text = ("of " + Convert.ToString((database.NumberOfObjects(TObjectType.otRinger)) + " ringers"));
			totalTowersLbl.Text = (" of " + Convert.ToString((database.NumberOfObjects(TObjectType.otTower)) + " towers"));
			totalMethodsLbl.Text = ("of " + Convert.ToString((database.NumberOfObjects(TObjectType.otReferenceMethod)) + " methods"));
			totalRingsLbl.Text = ("in " + Convert.ToString((database.NumberOfObjects(TObjectType.otTower)) + " towers"));
			totalCompositionsLbl.Text = ("of " + Convert.ToString((database.NumberOfObjects(TObjectType.otComposition)) + " compositions"));
			totalSeriesLbl.Text = ("of " + Convert.ToString((database.NumberOfObjects(TObjectType.otMethodSeries)) + " method series"));
			totalAssociationsLbl.Text = ("of " + Convert.ToString((database.NumberOfObjects(TObjectType.otAssociationBell)) + " associations"));
		}
		
		protected void findBtn_Click(System.Object sender, System.EventArgs e)
		{
			Find();
		}
		
		protected void closeBtn_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// SetItemChecked raises ItemCheck, so each tick passes through list_ItemCheck and turns
		/// the Delete button on once any list has an item.
		/// </summary>
		protected void selectAllBtn_Click(System.Object sender, System.EventArgs e)
		{
			for (int i = 0; i < ringerList.Items.Count; i++)
			{
				ringerList.SetItemChecked(i, true);
			}
			for (int i = 0; i < towerList.Items.Count; i++)
			{
				towerList.SetItemChecked(i, true);
			}
			for (int i = 0; i < methodList.Items.Count; i++)
			{
				methodList.SetItemChecked(i, true);
			}
			for (int i = 0; i < ringsList.Items.Count; i++)
			{
				ringsList.SetItemChecked(i, true);
			}
			for (int i = 0; i < seriesList.Items.Count; i++)
			{
				seriesList.SetItemChecked(i, true);
			}
			for (int i = 0; i < compositionsList.Items.Count; i++)
			{
				compositionsList.SetItemChecked(i, true);
			}
			for (int i = 0; i < associationsList.Items.Count; i++)
			{
				associationsList.SetItemChecked(i, true);
			}
		}
		
		/// <summary>
		/// Labels are set before Find, so totals and unused counts appear together when the dialog
		/// first shows.
		/// </summary>
		protected void DeleteUnusedUI_Load(System.Object sender, System.EventArgs e)
		{
			this.Icon = SystemDefaultIcon.DefaultSystemIcon();
			SetLabels();
			Find();
		}
		
		protected void DeleteUnusedUI_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (renumberInProgress)
			{
				MessageBox.Show(this, "Cannot close whilst deleting", "Error - Please wait", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}
		}
		
		/// <summary>
		/// ItemCheck is raised before the list's CheckedItems reflects the change, so the item's
		/// new state is passed on separately.
		/// </summary>
		protected void list_ItemCheck(System.Object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			EnableDeleteButton(e.NewValue == System.Windows.Forms.CheckState.Checked);
		}
		
		/// <summary>
		/// Disables Delete only when the changing item is being unticked and every list reports
		/// zero ticked items; any other case enables it. Find calls this with false after
		/// rebuilding all lists unticked, which turns the button off.
		/// </summary>
		protected void EnableDeleteButton(System.Boolean @checked)
		{
			if ((((((((!@checked && towerList.CheckedItems.Count <= 0) && methodList.CheckedItems.Count <= 0) && ringerList.CheckedItems.Count <= 0) && ringsList.CheckedItems.Count <= 0) && seriesList.CheckedItems.Count <= 0) && compositionsList.CheckedItems.Count <= 0) && associationsList.CheckedItems.Count <= 0))
			{
				deleteBtn.Enabled = false;
			}
			else
			{
				deleteBtn.Enabled = true;
			}
		}
		
		/// <summary>
		/// Lists the records of each kind, and the rings, that no performance uses, with their
		/// numbers; nothing is ticked.
		/// </summary>
		protected unsafe void Find()
		{
			FindUnused(TObjectType.kRinger, ringerList, ringersEditor, unusedRingers);
			FindUnused(TObjectType.kTower, towerList, towersEditor, unusedTowers);
			FindUnused(TObjectType.kMethod, methodList, methodsEditor, unusedMethods);
			FindUnused(TObjectType.kMethodSeries, seriesList, seriesEditor, unusedMethodSeries);
			FindUnused(TObjectType.kComposition, compositionsList, compositionsEditor, unusedCompositions);
			FindUnused(TObjectType.kAssociation, associationsList, associationsEditor, unusedAssociations);
			// Rings are handled apart from the other kinds. UnusedRings yields (tower id, ring id)
			// pairs, and each entry is shown as the tower's full name followed by the ring's name.
			RingingDatabaseData data = database.Database()->Data;
			ringsList.Items.Clear();
			unusedRings->Data.Clear();
			foreach (System.Collections.Generic.KeyValuePair<uint, uint> ring in ObjectReferences.UnusedRings(data))
			{
				TowerData tower = (TowerData)data.Towers.FindObject(ring.Key);
				unusedRings->Data.Add(ring);
				ringsList.Items.Add(tower.FullName() + ": " + tower.FindRing(ring.Value).name);
			}
			ringsEditor.Text = unusedRings->Data.Count.ToString();
			EnableDeleteButton(false);
		}

		/// <summary>
		/// Clears the list box and the id list together, then appends to both in the same order, so
		/// list index i always names ids-&gt;Data[i]. Associations are named through
		/// FindAssociationName, and all other kinds through FullName. An empty result leaves both
		/// empty and shows 0.
		/// </summary>
		private unsafe void FindUnused(TObjectType type, CheckedListBox list, TextBox countEditor, AssociationIdList* ids)
		{
			list.Items.Clear();
			ids->Data.Clear();
			foreach (uint unused in ObjectReferences.Unused(database.Database()->Data, type))
			{
				ObjectId id = new ObjectId(unused);
				ids->Data.Add(unused);
				list.Items.Add(type == TObjectType.kAssociation ? database.FindAssociationName(&id) : database.FullName(type, &id));
			}
			countEditor.Text = ids->Data.Count.ToString();
		}

		/// <summary>Deletes the ticked records and rings, once confirmed, then lists what is left unused.</summary>
		protected unsafe void Delete_Click(System.Object sender, System.EventArgs e)
		{
			if (!DucoUtils.ConfirmChanges(this))
				return;
			// Record kinds are deleted before rings, so by the time the ring loop runs, a tower
			// ticked in this same pass may already be gone.
			renumberInProgress = true;
			DeleteChecked(TObjectType.kRinger, ringerList, unusedRingers);
			DeleteChecked(TObjectType.kTower, towerList, unusedTowers);
			DeleteChecked(TObjectType.kMethod, methodList, unusedMethods);
			DeleteChecked(TObjectType.kMethodSeries, seriesList, unusedMethodSeries);
			DeleteChecked(TObjectType.kComposition, compositionsList, unusedCompositions);
			DeleteChecked(TObjectType.kAssociation, associationsList, unusedAssociations);
			foreach (int index in ringsList.CheckedIndices)
			{
				// index is a position in ringsList, which Find built in step with
				// unusedRings->Data.
				System.Collections.Generic.KeyValuePair<uint, uint> ring = unusedRings->Data[index];
				// Skips a ring whose tower can no longer be found. Otherwise it removes the ring
				// and reports the tower as updated, not deleted.
				if (database.Database()->towers.Data.FindObject(ring.Key) != null)
				{
					ObjectReferences.DeleteRing(database.Database()->Data, ring.Key, ring.Value);
					ObjectId towerId = new ObjectId(ring.Key);
					database.CallObservers(TEventType.EUpdated, TObjectType.kTower, &towerId, null);
				}
			}
			*changesMade = true;
			renumberInProgress = false;
			// List positions are stale after deletion, so labels and lists are rebuilt from the
			// database.
			SetLabels();
			Find();
		}

		/// <summary>
		/// Reads every ticked id before deleting, because the indices point into ids and are
		/// resolved while ids still matches the list. The whole batch goes to
		/// ObjectReferences.Delete once, and observers then get one EDeleted event per id. With
		/// nothing ticked, the batch is empty.
		/// </summary>
		private unsafe void DeleteChecked(TObjectType type, CheckedListBox list, AssociationIdList* ids)
		{
			System.Collections.Generic.List<uint> chosen = new System.Collections.Generic.List<uint>();
			foreach (int index in list.CheckedIndices)
				chosen.Add(ids->Data[index]);
			ObjectReferences.Delete(database.Database()->Data, type, chosen);
			foreach (uint deleted in chosen)
			{
				ObjectId id = new ObjectId(deleted);
				database.CallObservers(TEventType.EDeleted, type, &id, null);
			}
		}

		/// <summary>
		/// Builds a two-column grid with four equal rows of group boxes, each holding a count box
		/// and caption above a checked list. Associations span both columns in the fourth row, and
		/// a fixed-height button strip sits below. Every list's ItemCheck goes to list_ItemCheck,
		/// Delete starts disabled, Close serves as both the accept and cancel button, and Load and
		/// FormClosing are wired here.
		/// </summary>
		protected void InitializeComponent()
		{
			associationsList = new System.Windows.Forms.CheckedListBox();
			associationsEditor = new System.Windows.Forms.TextBox();
			totalAssociationsLbl = new System.Windows.Forms.Label();
			findBtn = new System.Windows.Forms.Button();
			closeBtn = new System.Windows.Forms.Button();
			selectAllBtn = new System.Windows.Forms.Button();
			ringersLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			ringerList = new System.Windows.Forms.CheckedListBox();
			ringersPanel = new System.Windows.Forms.Panel();
			ringersEditor = new System.Windows.Forms.TextBox();
			totalRingersLbl = new System.Windows.Forms.Label();
			towersLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			towerList = new System.Windows.Forms.CheckedListBox();
			towersPanel = new System.Windows.Forms.Panel();
			towersEditor = new System.Windows.Forms.TextBox();
			totalTowersLbl = new System.Windows.Forms.Label();
			methodsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			methodList = new System.Windows.Forms.CheckedListBox();
			methodsPanel = new System.Windows.Forms.Panel();
			methodsEditor = new System.Windows.Forms.TextBox();
			totalMethodsLbl = new System.Windows.Forms.Label();
			ringsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			ringsPanel = new System.Windows.Forms.Panel();
			totalRingsLbl = new System.Windows.Forms.Label();
			ringsEditor = new System.Windows.Forms.TextBox();
			ringsList = new System.Windows.Forms.CheckedListBox();
			seriesLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			seriesList = new System.Windows.Forms.CheckedListBox();
			seriesPanel = new System.Windows.Forms.Panel();
			seriesEditor = new System.Windows.Forms.TextBox();
			totalSeriesLbl = new System.Windows.Forms.Label();
			compositionsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			compositionsList = new System.Windows.Forms.CheckedListBox();
			compositionsPanel = new System.Windows.Forms.Panel();
			compositionsEditor = new System.Windows.Forms.TextBox();
			totalCompositionsLbl = new System.Windows.Forms.Label();
			masterLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			btnPanel = new System.Windows.Forms.Panel();
			deleteBtn = new System.Windows.Forms.Button();
			System.Windows.Forms.GroupBox associationsGroup = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.TableLayoutPanel associationsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			System.Windows.Forms.Panel associationsPanel = new System.Windows.Forms.Panel();
			System.Windows.Forms.GroupBox ringersGroup = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox towersGroup = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox methodsGroup = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox ringsGroup = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox seriesGroup = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox compositionsGroup = new System.Windows.Forms.GroupBox();
			associationsGroup.SuspendLayout();
			associationsLayoutPanel.SuspendLayout();
			associationsPanel.SuspendLayout();
			ringersGroup.SuspendLayout();
			ringersLayoutPanel.SuspendLayout();
			ringersPanel.SuspendLayout();
			towersGroup.SuspendLayout();
			towersLayoutPanel.SuspendLayout();
			towersPanel.SuspendLayout();
			methodsGroup.SuspendLayout();
			methodsLayoutPanel.SuspendLayout();
			methodsPanel.SuspendLayout();
			ringsGroup.SuspendLayout();
			ringsLayoutPanel.SuspendLayout();
			ringsPanel.SuspendLayout();
			seriesGroup.SuspendLayout();
			seriesLayoutPanel.SuspendLayout();
			seriesPanel.SuspendLayout();
			compositionsGroup.SuspendLayout();
			compositionsLayoutPanel.SuspendLayout();
			compositionsPanel.SuspendLayout();
			masterLayoutPanel.SuspendLayout();
			btnPanel.SuspendLayout();
			this.SuspendLayout();
			masterLayoutPanel.SetColumnSpan(associationsGroup, 2);
			associationsGroup.Controls.Add(associationsLayoutPanel);
			associationsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			associationsGroup.Location = new System.Drawing.Point(3, 390);
			associationsGroup.Name = "associationsGrp";
			associationsGroup.Size = new System.Drawing.Size(602, 123);
			associationsGroup.TabIndex = 27;
			associationsGroup.TabStop = false;
			associationsGroup.Text = "Associations";
			associationsLayoutPanel.ColumnCount = 1;
			associationsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			associationsLayoutPanel.Controls.Add(associationsList, 0, 1);
			associationsLayoutPanel.Controls.Add(associationsPanel, 0, 0);
			associationsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			associationsLayoutPanel.Location = new System.Drawing.Point(3, 16);
			associationsLayoutPanel.Name = "associationsLayoutPanel";
			associationsLayoutPanel.RowCount = 2;
			associationsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			associationsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			associationsLayoutPanel.Size = new System.Drawing.Size(596, 104);
			associationsLayoutPanel.TabIndex = 26;
			associationsList.Dock = System.Windows.Forms.DockStyle.Fill;
			associationsList.FormattingEnabled = true;
			associationsList.IntegralHeight = false;
			associationsList.Location = new System.Drawing.Point(3, 35);
			associationsList.Name = "associationsList";
			associationsList.Size = new System.Drawing.Size(590, 66);
			associationsList.TabIndex = 30;
			associationsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(list_ItemCheck);
			associationsPanel.Controls.Add(associationsEditor);
			associationsPanel.Controls.Add(totalAssociationsLbl);
			associationsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			associationsPanel.Location = new System.Drawing.Point(3, 3);
			associationsPanel.Name = "associationsPanel";
			associationsPanel.Size = new System.Drawing.Size(590, 26);
			associationsPanel.TabIndex = 27;
			associationsEditor.Size = new System.Drawing.Size(53, 20);
			associationsEditor.Name = "associationsEditor";
			associationsEditor.Location = new System.Drawing.Point(5, 3);
			associationsEditor.ReadOnly = true;
			associationsEditor.TabIndex = 28;
			totalAssociationsLbl.AutoSize = true;
			totalAssociationsLbl.Location = new System.Drawing.Point(62, 6);
			totalAssociationsLbl.Name = "totalAssociationsLbl";
			totalAssociationsLbl.Size = new System.Drawing.Size(0, 13);
			totalAssociationsLbl.TabIndex = 29;
			findBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			findBtn.Location = new System.Drawing.Point(285, 3);
			findBtn.Name = "findBtn";
			findBtn.Size = new System.Drawing.Size(75, 23);
			findBtn.TabIndex = 38;
			findBtn.Text = "Find";
			findBtn.UseVisualStyleBackColor = true;
			findBtn.Click += new System.EventHandler(findBtn_Click);
			closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			closeBtn.Location = new System.Drawing.Point(525, 3);
			closeBtn.Name = "closeBtn";
			closeBtn.Size = new System.Drawing.Size(75, 23);
			closeBtn.TabIndex = 40;
			closeBtn.Text = "Close";
			closeBtn.UseVisualStyleBackColor = true;
			closeBtn.Click += new System.EventHandler(closeBtn_Click);
			selectAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			selectAllBtn.Location = new System.Drawing.Point(366, 3);
			selectAllBtn.Name = "selectAllBtn";
			selectAllBtn.Size = new System.Drawing.Size(75, 23);
			selectAllBtn.TabIndex = 41;
			selectAllBtn.Text = "Select all";
			selectAllBtn.UseVisualStyleBackColor = true;
			selectAllBtn.Click += new System.EventHandler(selectAllBtn_Click);
			ringersGroup.Controls.Add(ringersLayoutPanel);
			ringersGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			ringersGroup.Location = new System.Drawing.Point(307, 261);
			ringersGroup.Name = "ringersGroup";
			ringersGroup.Size = new System.Drawing.Size(298, 123);
			ringersGroup.TabIndex = 31;
			ringersGroup.TabStop = false;
			ringersGroup.Text = "Ringers";
			ringersLayoutPanel.ColumnCount = 1;
			ringersLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			ringersLayoutPanel.Controls.Add(ringerList, 0, 1);
			ringersLayoutPanel.Controls.Add(ringersPanel, 0, 0);
			ringersLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			ringersLayoutPanel.Location = new System.Drawing.Point(3, 16);
			ringersLayoutPanel.Name = "ringersLayoutPanel";
			ringersLayoutPanel.RowCount = 2;
			ringersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			ringersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			ringersLayoutPanel.Size = new System.Drawing.Size(292, 104);
			ringersLayoutPanel.TabIndex = 32;
			ringerList.Dock = System.Windows.Forms.DockStyle.Fill;
			ringerList.FormattingEnabled = true;
			ringerList.IntegralHeight = false;
			ringerList.Location = new System.Drawing.Point(3, 35);
			ringerList.Name = "ringerList";
			ringerList.Size = new System.Drawing.Size(286, 66);
			ringerList.TabIndex = 36;
			ringerList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(list_ItemCheck);
			ringersPanel.Controls.Add(ringersEditor);
			ringersPanel.Controls.Add(totalRingersLbl);
			ringersPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			ringersPanel.Location = new System.Drawing.Point(3, 3);
			ringersPanel.Name = "ringersPanel";
			ringersPanel.Size = new System.Drawing.Size(286, 26);
			ringersPanel.TabIndex = 33;
			ringersEditor.Size = new System.Drawing.Size(53, 20);
			ringersEditor.Name = "ringersEditor";
			ringersEditor.Location = new System.Drawing.Point(5, 3);
			ringersEditor.ReadOnly = true;
			ringersEditor.TabIndex = 35;
			totalRingersLbl.AutoSize = true;
			totalRingersLbl.Location = new System.Drawing.Point(62, 6);
			totalRingersLbl.Name = "totalRingersLbl";
			totalRingersLbl.Size = new System.Drawing.Size(0, 13);
			totalRingersLbl.TabIndex = 34;
			towersGroup.Controls.Add(towersLayoutPanel);
			towersGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			towersGroup.Location = new System.Drawing.Point(3, 3);
			towersGroup.Name = "towersGroup";
			towersGroup.Size = new System.Drawing.Size(298, 123);
			towersGroup.TabIndex = 1;
			towersGroup.TabStop = false;
			towersGroup.Text = "Towers";
			towersLayoutPanel.ColumnCount = 1;
			towersLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			towersLayoutPanel.Controls.Add(towerList, 0, 1);
			towersLayoutPanel.Controls.Add(towersPanel, 0, 0);
			towersLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			towersLayoutPanel.Location = new System.Drawing.Point(3, 16);
			towersLayoutPanel.Name = "towersLayoutPanel";
			towersLayoutPanel.RowCount = 2;
			towersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			towersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			towersLayoutPanel.Size = new System.Drawing.Size(292, 104);
			towersLayoutPanel.TabIndex = 2;
			towerList.Dock = System.Windows.Forms.DockStyle.Fill;
			towerList.FormattingEnabled = true;
			towerList.IntegralHeight = false;
			towerList.Location = new System.Drawing.Point(3, 35);
			towerList.Name = "towerList";
			towerList.Size = new System.Drawing.Size(286, 66);
			towerList.TabIndex = 6;
			towerList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(list_ItemCheck);
			towersPanel.Controls.Add(towersEditor);
			towersPanel.Controls.Add(totalTowersLbl);
			towersPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			towersPanel.Location = new System.Drawing.Point(3, 3);
			towersPanel.Name = "towersPanel";
			towersPanel.Size = new System.Drawing.Size(286, 26);
			towersPanel.TabIndex = 3;
			towersEditor.Size = new System.Drawing.Size(53, 20);
			towersEditor.Name = "towersEditor";
			towersEditor.Location = new System.Drawing.Point(3, 3);
			towersEditor.ReadOnly = true;
			towersEditor.TabIndex = 4;
			totalTowersLbl.AutoSize = true;
			totalTowersLbl.Location = new System.Drawing.Point(62, 6);
			totalTowersLbl.Name = "totalTowersLbl";
			totalTowersLbl.Size = new System.Drawing.Size(0, 13);
			totalTowersLbl.TabIndex = 5;
			methodsGroup.Controls.Add(methodsLayoutPanel);
			methodsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			methodsGroup.Location = new System.Drawing.Point(3, 132);
			methodsGroup.Name = "methodsGroup";
			methodsGroup.Size = new System.Drawing.Size(298, 123);
			methodsGroup.TabIndex = 13;
			methodsGroup.TabStop = false;
			methodsGroup.Text = "Methods";
			methodsLayoutPanel.ColumnCount = 1;
			methodsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			methodsLayoutPanel.Controls.Add(methodList, 0, 1);
			methodsLayoutPanel.Controls.Add(methodsPanel, 0, 0);
			methodsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			methodsLayoutPanel.Location = new System.Drawing.Point(3, 16);
			methodsLayoutPanel.Name = "methodsLayoutPanel";
			methodsLayoutPanel.RowCount = 2;
			methodsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			methodsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			methodsLayoutPanel.Size = new System.Drawing.Size(292, 104);
			methodsLayoutPanel.TabIndex = 14;
			methodList.Dock = System.Windows.Forms.DockStyle.Fill;
			methodList.FormattingEnabled = true;
			methodList.IntegralHeight = false;
			methodList.Location = new System.Drawing.Point(3, 35);
			methodList.Name = "methodList";
			methodList.Size = new System.Drawing.Size(286, 66);
			methodList.TabIndex = 16;
			methodList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(list_ItemCheck);
			methodsPanel.Controls.Add(methodsEditor);
			methodsPanel.Controls.Add(totalMethodsLbl);
			methodsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			methodsPanel.Location = new System.Drawing.Point(3, 3);
			methodsPanel.Name = "methodsPanel";
			methodsPanel.Size = new System.Drawing.Size(286, 26);
			methodsPanel.TabIndex = 15;
			methodsEditor.Size = new System.Drawing.Size(53, 20);
			methodsEditor.Name = "methodsEditor";
			methodsEditor.Location = new System.Drawing.Point(3, 3);
			methodsEditor.ReadOnly = true;
			methodsEditor.TabIndex = 17;
			totalMethodsLbl.AutoSize = true;
			totalMethodsLbl.Location = new System.Drawing.Point(62, 6);
			totalMethodsLbl.Name = "totalMethodsLbl";
			totalMethodsLbl.Size = new System.Drawing.Size(0, 13);
			totalMethodsLbl.TabIndex = 18;
			ringsGroup.Controls.Add(ringsLayoutPanel);
			ringsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			ringsGroup.Location = new System.Drawing.Point(307, 3);
			ringsGroup.Name = "ringsGroup";
			ringsGroup.Size = new System.Drawing.Size(298, 123);
			ringsGroup.TabIndex = 7;
			ringsGroup.TabStop = false;
			ringsGroup.Text = "Rings";
			ringsLayoutPanel.ColumnCount = 1;
			ringsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			ringsLayoutPanel.Controls.Add(ringsPanel, 0, 0);
			ringsLayoutPanel.Controls.Add(ringsList, 0, 1);
			ringsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			ringsLayoutPanel.Location = new System.Drawing.Point(3, 16);
			ringsLayoutPanel.Name = "ringsLayoutPanel";
			ringsLayoutPanel.RowCount = 2;
			ringsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			ringsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			ringsLayoutPanel.Size = new System.Drawing.Size(292, 104);
			ringsLayoutPanel.TabIndex = 8;
			ringsPanel.Controls.Add(totalRingsLbl);
			ringsPanel.Controls.Add(ringsEditor);
			ringsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			ringsPanel.Location = new System.Drawing.Point(3, 3);
			ringsPanel.Name = "ringsPanel";
			ringsPanel.Size = new System.Drawing.Size(286, 26);
			ringsPanel.TabIndex = 9;
			totalRingsLbl.AutoSize = true;
			totalRingsLbl.Location = new System.Drawing.Point(62, 7);
			totalRingsLbl.Name = "totalRingsLbl";
			totalRingsLbl.Size = new System.Drawing.Size(0, 13);
			totalRingsLbl.TabIndex = 11;
			ringsEditor.Size = new System.Drawing.Size(53, 20);
			ringsEditor.Name = "ringsEditor";
			ringsEditor.Location = new System.Drawing.Point(3, 3);
			ringsEditor.ReadOnly = true;
			ringsEditor.TabIndex = 10;
			ringsList.Dock = System.Windows.Forms.DockStyle.Fill;
			ringsList.FormattingEnabled = true;
			ringsList.IntegralHeight = false;
			ringsList.Location = new System.Drawing.Point(3, 35);
			ringsList.Name = "ringsList";
			ringsList.Size = new System.Drawing.Size(286, 66);
			ringsList.TabIndex = 12;
			ringsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(list_ItemCheck);
			seriesGroup.Controls.Add(seriesLayoutPanel);
			seriesGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			seriesGroup.Location = new System.Drawing.Point(307, 132);
			seriesGroup.Name = "seriesGroup";
			seriesGroup.Size = new System.Drawing.Size(298, 123);
			seriesGroup.TabIndex = 19;
			seriesGroup.TabStop = false;
			seriesGroup.Text = "Method series";
			seriesLayoutPanel.ColumnCount = 1;
			seriesLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			seriesLayoutPanel.Controls.Add(seriesList, 0, 1);
			seriesLayoutPanel.Controls.Add(seriesPanel, 0, 0);
			seriesLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			seriesLayoutPanel.Location = new System.Drawing.Point(3, 16);
			seriesLayoutPanel.Name = "seriesLayoutPanel";
			seriesLayoutPanel.RowCount = 2;
			seriesLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			seriesLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			seriesLayoutPanel.Size = new System.Drawing.Size(292, 104);
			seriesLayoutPanel.TabIndex = 20;
			seriesList.Dock = System.Windows.Forms.DockStyle.Fill;
			seriesList.FormattingEnabled = true;
			seriesList.IntegralHeight = false;
			seriesList.Location = new System.Drawing.Point(3, 35);
			seriesList.Name = "seriesList";
			seriesList.Size = new System.Drawing.Size(286, 66);
			seriesList.TabIndex = 24;
			seriesList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(list_ItemCheck);
			seriesPanel.Controls.Add(seriesEditor);
			seriesPanel.Controls.Add(totalSeriesLbl);
			seriesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			seriesPanel.Location = new System.Drawing.Point(3, 3);
			seriesPanel.Name = "seriesPanel";
			seriesPanel.Size = new System.Drawing.Size(286, 26);
			seriesPanel.TabIndex = 21;
			seriesEditor.Size = new System.Drawing.Size(53, 20);
			seriesEditor.Name = "seriesEditor";
			seriesEditor.Location = new System.Drawing.Point(5, 3);
			seriesEditor.ReadOnly = true;
			seriesEditor.TabIndex = 23;
			totalSeriesLbl.AutoSize = true;
			totalSeriesLbl.Location = new System.Drawing.Point(62, 6);
			totalSeriesLbl.Name = "totalSeriesLbl";
			totalSeriesLbl.Size = new System.Drawing.Size(0, 13);
			totalSeriesLbl.TabIndex = 22;
			compositionsGroup.Controls.Add(compositionsLayoutPanel);
			compositionsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			compositionsGroup.Location = new System.Drawing.Point(3, 261);
			compositionsGroup.Name = "compositionsGroup";
			compositionsGroup.Size = new System.Drawing.Size(298, 123);
			compositionsGroup.TabIndex = 25;
			compositionsGroup.TabStop = false;
			compositionsGroup.Text = "Compositions";
			compositionsLayoutPanel.ColumnCount = 1;
			compositionsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			compositionsLayoutPanel.Controls.Add(compositionsList, 0, 1);
			compositionsLayoutPanel.Controls.Add(compositionsPanel, 0, 0);
			compositionsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			compositionsLayoutPanel.Location = new System.Drawing.Point(3, 16);
			compositionsLayoutPanel.Name = "compositionsLayoutPanel";
			compositionsLayoutPanel.RowCount = 2;
			compositionsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			compositionsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			compositionsLayoutPanel.Size = new System.Drawing.Size(292, 104);
			compositionsLayoutPanel.TabIndex = 26;
			compositionsList.Dock = System.Windows.Forms.DockStyle.Fill;
			compositionsList.FormattingEnabled = true;
			compositionsList.IntegralHeight = false;
			compositionsList.Location = new System.Drawing.Point(3, 35);
			compositionsList.Name = "compositionsList";
			compositionsList.Size = new System.Drawing.Size(286, 66);
			compositionsList.TabIndex = 30;
			compositionsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(list_ItemCheck);
			compositionsPanel.Controls.Add(compositionsEditor);
			compositionsPanel.Controls.Add(totalCompositionsLbl);
			compositionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			compositionsPanel.Location = new System.Drawing.Point(3, 3);
			compositionsPanel.Name = "compositionsPanel";
			compositionsPanel.Size = new System.Drawing.Size(286, 26);
			compositionsPanel.TabIndex = 27;
			compositionsEditor.Size = new System.Drawing.Size(53, 20);
			compositionsEditor.Name = "compositionsEditor";
			compositionsEditor.Location = new System.Drawing.Point(5, 3);
			compositionsEditor.ReadOnly = true;
			compositionsEditor.TabIndex = 28;
			totalCompositionsLbl.AutoSize = true;
			totalCompositionsLbl.Location = new System.Drawing.Point(62, 6);
			totalCompositionsLbl.Name = "totalCompositionsLbl";
			totalCompositionsLbl.Size = new System.Drawing.Size(0, 13);
			totalCompositionsLbl.TabIndex = 29;
			masterLayoutPanel.ColumnCount = 2;
			masterLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
			masterLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
			masterLayoutPanel.Controls.Add(associationsGroup, 0, 3);
			masterLayoutPanel.Controls.Add(towersGroup, 0, 0);
			masterLayoutPanel.Controls.Add(ringsGroup, 1, 0);
			masterLayoutPanel.Controls.Add(methodsGroup, 0, 1);
			masterLayoutPanel.Controls.Add(seriesGroup, 1, 1);
			masterLayoutPanel.Controls.Add(compositionsGroup, 0, 2);
			masterLayoutPanel.Controls.Add(ringersGroup, 1, 2);
			masterLayoutPanel.Controls.Add(btnPanel, 0, 4);
			masterLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			masterLayoutPanel.Location = new System.Drawing.Point(0, 0);
			masterLayoutPanel.Name = "masterLayoutPanel";
			masterLayoutPanel.RowCount = 5;
			masterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25f));
			masterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25f));
			masterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25f));
			masterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25f));
			masterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35f));
			masterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			masterLayoutPanel.Size = new System.Drawing.Size(608, 553);
			masterLayoutPanel.TabIndex = 0;
			btnPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			masterLayoutPanel.SetColumnSpan(btnPanel, 2);
			btnPanel.Controls.Add(selectAllBtn);
			btnPanel.Controls.Add(closeBtn);
			btnPanel.Controls.Add(deleteBtn);
			btnPanel.Controls.Add(findBtn);
			btnPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			btnPanel.Location = new System.Drawing.Point(3, 519);
			btnPanel.Name = "btnPanel";
			btnPanel.Size = new System.Drawing.Size(602, 31);
			btnPanel.TabIndex = 37;
			deleteBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			deleteBtn.Enabled = false;
			deleteBtn.Location = new System.Drawing.Point(441, 3);
			deleteBtn.Name = "deleteBtn";
			deleteBtn.Size = new System.Drawing.Size(75, 23);
			deleteBtn.TabIndex = 39;
			deleteBtn.Text = "Delete";
			deleteBtn.UseVisualStyleBackColor = true;
			deleteBtn.Click += new System.EventHandler(Delete_Click);
			this.AcceptButton = closeBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = closeBtn;
			this.ClientSize = new System.Drawing.Size(608, 553);
			this.Controls.Add(masterLayoutPanel);
			this.MinimumSize = new System.Drawing.Size(528, 350);
			this.Name = "DeleteUnusedUI";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Delete Unused";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(DeleteUnusedUI_FormClosing);
			this.Load += new System.EventHandler(DeleteUnusedUI_Load);
			associationsGroup.ResumeLayout(false);
			associationsLayoutPanel.ResumeLayout(false);
			associationsPanel.ResumeLayout(false);
			associationsPanel.PerformLayout();
			ringersGroup.ResumeLayout(false);
			ringersLayoutPanel.ResumeLayout(false);
			ringersPanel.ResumeLayout(false);
			ringersPanel.PerformLayout();
			towersGroup.ResumeLayout(false);
			towersLayoutPanel.ResumeLayout(false);
			towersPanel.ResumeLayout(false);
			towersPanel.PerformLayout();
			methodsGroup.ResumeLayout(false);
			methodsLayoutPanel.ResumeLayout(false);
			methodsPanel.ResumeLayout(false);
			methodsPanel.PerformLayout();
			ringsGroup.ResumeLayout(false);
			ringsLayoutPanel.ResumeLayout(false);
			ringsPanel.ResumeLayout(false);
			ringsPanel.PerformLayout();
			seriesGroup.ResumeLayout(false);
			seriesLayoutPanel.ResumeLayout(false);
			seriesPanel.ResumeLayout(false);
			seriesPanel.PerformLayout();
			compositionsGroup.ResumeLayout(false);
			compositionsLayoutPanel.ResumeLayout(false);
			compositionsPanel.ResumeLayout(false);
			compositionsPanel.PerformLayout();
			masterLayoutPanel.ResumeLayout(false);
			btnPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Both paths free the native lists, but only a disposing call also releases components.
		/// The finally blocks make base disposal run even if teardown throws.
		/// </summary>
		protected override void Dispose(System.Boolean disposing)
		{
			if (disposing)
			{
				try
				{
					_Dtor();
				}
				finally
				{
					base.Dispose(true);
				}
				
			}
			else
			{
				try
				{
					_InternalDtor();
				}
				finally
				{
					base.Dispose(false);
				}
				
			}
			
		}
	}
}
