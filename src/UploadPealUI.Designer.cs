namespace DucoUI {

		using System;
		
		
		public partial class UploadPealUI : global::System.Windows.Forms.Form {
			
			protected global::System.ComponentModel.IContainer components;
			
			protected DatabaseManager database;
			
			protected unsafe global::Duco.Peal* currentPeal;
			
			protected bool submitted;
			
			protected bool rwpagesubmitted;
			
			protected global::CefSharp.WinForms.ChromiumWebBrowser chromeBrowser;
			
			protected global::System.Windows.Forms.ToolStripMenuItem populatePerformanceToolStripMenuItem;
			
			protected global::System.Windows.Forms.ToolStripStatusLabel statusLabel;
			
			protected bool firstActivation;
			[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
				if (disposing) {
					try {
						this.DisposeManagedResources();
					}
					finally {
						base.Dispose(true);
					}
				}
				else {
					try {
						this.DisposeUnmanagedResources();
					}
					finally {
						base.Dispose(false);
					}
				}
			}

			private void DisposeManagedResources() {
				this.DisposeUnmanagedResources();
				if (this.components != null) {
					global::System.ComponentModel.IContainer components = this.components;
					if (components != null) {
						components.Dispose();
					}
				}
				global::System.GC.KeepAlive(this);
			}
			
			protected void UploadPealUI_Load(object sender, global::System.EventArgs e) {
				this.Icon = SystemDefaultIcon.DefaultSystemIcon();
				global::CefSharp.WinForms.ChromiumWebBrowser chromiumWebBrowser = this.chromeBrowser;
				global::System.EventHandler<global::CefSharp.LoadingStateChangedEventArgs> loadingStateChanged = BrowserLoadingStateChanged;
				chromiumWebBrowser.LoadingStateChanged += loadingStateChanged;
				global::System.GC.KeepAlive(this);
			}
			
			protected void UploadPealUI_Activated(object sender, global::System.EventArgs e) {
				if (firstActivation) {
					this.GoToWebSite();
				}
				firstActivation = false;
			}
			
			protected void populatePerformanceToolStripMenuItem_Click(object sender, global::System.EventArgs e) {
				this.SetUploadParameters();
			}

			
			protected void InitializeCEFSharp() {
				this.chromeBrowser = new global::CefSharp.WinForms.ChromiumWebBrowser();
				global::System.Windows.Forms.Control.ControlCollection controls = this.Controls;
				global::CefSharp.WinForms.ChromiumWebBrowser browser = this.chromeBrowser;
				controls.Add(browser);
				// Added last, the browser would be docked first and lie under the menu and status strips.
				this.chromeBrowser.BringToFront();
				this.chromeBrowser.Dock = global::System.Windows.Forms.DockStyle.Fill;
				this.chromeBrowser.Location = new global::System.Drawing.Point(3, 50);
				this.chromeBrowser.Margin = new global::System.Windows.Forms.Padding(3, 0, 3, 0);
				this.chromeBrowser.Name = "chromeBrowser";
				this.chromeBrowser.TabIndex = 5;
				global::System.GC.KeepAlive(this);
			}
			
			protected unsafe void GoToWebSite() {
				Exception error = default(Exception);
				try {
					string url = DucoUtils.ConvertString(Module1.SubmitAddress(this.database.Settings()));
					this.chromeBrowser.Load(url);
				}
				catch (Exception caught) {
					Exception ex = caught;
					error = ex;
					SoundUtils.PlayErrorSound();
					string caption = "Bad download URL";
					string text = "Please check the peal download URL in settings\n" + error.ToString();
					global::System.Windows.Forms.MessageBox.Show(this, text, caption, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Exclamation);
				}
				global::System.GC.KeepAlive(this);
			}
			
			protected void GoToSubmit() {
				string scriptText = null;
				scriptText = "var elements = document.getElementsByTagName('a'); for (var i = 0; i < elements.length; i++) { if (elements[i].innerText.includes('ubmit')) { elements[i].click(); } }";
				global::CefSharp.WebBrowserExtensions.ExecuteScriptAsync(this.chromeBrowser, scriptText);
				global::System.GC.KeepAlive(this);
			}
			
			protected void RequestView() {
				string scriptText = null;
				scriptText = "var element = document.querySelector('#page-content a[href*=\"view\"]'); element.click()";
				global::CefSharp.WebBrowserExtensions.ExecuteScriptAsync(this.chromeBrowser, scriptText);
				global::System.GC.KeepAlive(this);
			}
			
			protected static void BrowserLoadingStateChanged(object sender, global::CefSharp.LoadingStateChangedEventArgs e) {
				UploadPealUI uploadPealUI = null;
				global::CefSharp.WinForms.ChromiumWebBrowser chromiumWebBrowser = null;
				if (!e.IsLoading) {
					chromiumWebBrowser = (global::CefSharp.WinForms.ChromiumWebBrowser)sender;
					string address = chromiumWebBrowser.Address;
					DucoUILog.PrintDebug("BrowserLoadingStateChanged: " + address);
					uploadPealUI = (UploadPealUI)chromiumWebBrowser.FindForm();
					if (chromiumWebBrowser.Address.EndsWith(".co.uk/"))
					{
						if (uploadPealUI.submitted)
						{
							uploadPealUI.submitted = false;
							uploadPealUI.rwpagesubmitted = false;
						}
						else
						{
							uploadPealUI.GoToSubmit();
						}
					}
					else if (chromiumWebBrowser.Address.Contains("submit.php") && !uploadPealUI.submitted)
					{
						uploadPealUI.SetUploadParameters();
					}
					else if (chromiumWebBrowser.Address.Contains("submit.php") && uploadPealUI.submitted)
					{
						uploadPealUI.RequestView();
					}
					else if (chromiumWebBrowser.Address.Contains("/view.php?id="))
					{
						if (uploadPealUI.submitted && !uploadPealUI.rwpagesubmitted)
						{
							uploadPealUI.SavePealId();
						}
					}
					else if (chromiumWebBrowser.Address.Contains("send-to-rw") && !uploadPealUI.rwpagesubmitted)
					{
						if (uploadPealUI.submitted)
						{
							uploadPealUI.SetRWParameters(chromiumWebBrowser.Address);
						}
					}
					else if (chromiumWebBrowser.Address.Contains("send-to-rw.php") && uploadPealUI.rwpagesubmitted)
					{
						uploadPealUI.RequestView();
					}
					else
					{
						uploadPealUI.submitted = false;
						uploadPealUI.rwpagesubmitted = false;
					}
				}
			}

			public unsafe UploadPealUI(DatabaseManager theDatabase, global::Duco.Peal* thePeal) {
				this.database = theDatabase;
				this.currentPeal = new global::Duco.Peal();
				DucoNative.AssignPeal(this.currentPeal, thePeal);
				this.firstActivation = true;
				this.submitted = false;
				this.rwpagesubmitted = false;
				this.InitializeComponent();
				this.InitializeCEFSharp();
			}

			protected unsafe void DisposeUnmanagedResources() {
				if (this.currentPeal != null) {
					this.currentPeal->Destruct();
					Module1.delete(this.currentPeal, (ulong)sizeof(global::Duco.Peal));
					this.currentPeal = null;
				}
			}

			private static string ScriptString(string text) => "'" + text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n") + "'";

			/// <summary>
			/// Fills the site's submission form from the peal, field by field name, for the user
			/// to check and submit.
			/// </summary>
			protected unsafe void SetUploadParameters() {
				global::Duco.PealData peal = this.currentPeal->Data;
				global::Duco.RingingDatabaseData data = this.database.Database()->Data;
				global::Duco.TowerData tower = data.Towers.FindObject(peal.towerId) as global::Duco.TowerData ?? new global::Duco.TowerData();
				global::Duco.ObjectId methodId = new global::Duco.ObjectId(peal.methodId);
				global::Duco.PerformanceDate date = peal.date;
				global::System.Text.StringBuilder script = new global::System.Text.StringBuilder("function setField(name, value) { var field = document.getElementsByName(name)[0]; if (field) { if (field.type == 'checkbox') { field.checked = value; } else { field.value = value; } } }\n");
				global::System.Action<string, string> setField = (name, value) => script.Append("setField('" + name + "', " + value + ");\n");
				setField("association", ScriptString((data.Associations.FindObject(peal.associationId) as global::Duco.AssociationData)?.name ?? ""));
				setField("place", ScriptString(tower.city));
				setField("dedication", ScriptString(tower.name));
				setField("county", ScriptString(tower.county));
				setField("date", ScriptString(peal.date.Valid() ? peal.date.ToDateTime().ToString("yyyy-MM-dd") : ""));
				setField("changes", ScriptString(peal.changes.ToString()));
				setField("method", ScriptString(this.database.FullName(global::Duco.TObjectType.kMethod, &methodId)));
				setField("duration", ScriptString(peal.time / 60 + "h " + (peal.time % 60).ToString("00") + "m"));
				setField("composer", ScriptString(peal.composer));
				setField("footnotes", ScriptString(peal.footnotes));
				setField("handbells", peal.handbell ? "true" : "false");
				foreach (global::Duco.PealRinger ringer in peal.ringers) {
					global::Duco.ObjectId ringerId = new global::Duco.ObjectId(ringer.ringerId), strapperId = new global::Duco.ObjectId(ringer.strapperId);
					string name = this.database.RingerName(&ringerId, &date);
					string strapper = ringer.strapperId == global::Duco.ObjectId.InvalidId ? "" : " & " + this.database.RingerName(&strapperId, &date);
					setField("ringer" + ringer.bell, ScriptString(name + strapper));
					setField("conductor" + ringer.bell, ringer.conductor || ringer.strapperConductor ? "true" : "false");
				}
				global::CefSharp.WebBrowserExtensions.ExecuteScriptAsync(this.chromeBrowser, script.ToString());
				this.submitted = true;
				this.statusLabel.Text = "Check the performance, then submit it";
			}

			/// <summary>Stores the id in the performance's address (view.php?id=) on the peal.</summary>
			protected unsafe void SavePealId() {
				string address = this.chromeBrowser.Address;
				string id = address.Substring(address.IndexOf("/view.php?id=") + "/view.php?id=".Length).Split('&', '#')[0];
				this.currentPeal->Data.bellBoardId = id;
				if (this.database.UpdatePeal(this.currentPeal, true)) {
					this.statusLabel.Text = "Performance id " + id + " saved";
				}
				else {
					SoundUtils.PlayErrorSound();
					this.statusLabel.Text = "Performance id " + id + " could not be saved";
				}
			}

			protected void SetRWParameters(string address) {
				this.rwpagesubmitted = true;
				this.statusLabel.Text = "Check the details for the Ringing World, then send them";
			}

			protected void InitializeComponent() {
				global::System.Windows.Forms.MenuStrip menuStrip = null;
				global::System.Windows.Forms.StatusStrip statusStrip = null;
				global::System.Windows.Forms.ToolStripItem[] statusItems = null;
				global::System.Windows.Forms.ToolStripItem[] menuItems = null;
				this.populatePerformanceToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
				this.statusLabel = new global::System.Windows.Forms.ToolStripStatusLabel();
				menuStrip = new global::System.Windows.Forms.MenuStrip();
				statusStrip = new global::System.Windows.Forms.StatusStrip();
				menuStrip.SuspendLayout();
				statusStrip.SuspendLayout();
				this.SuspendLayout();
				menuStrip.AllowMerge = false;
				menuItems = new global::System.Windows.Forms.ToolStripItem[1]
				{
					this.populatePerformanceToolStripMenuItem
				};
				menuStrip.Items.AddRange(menuItems);
				menuStrip.Location = new global::System.Drawing.Point(0, 0);
				menuStrip.Name = "menuStrip1";
				menuStrip.ShowItemToolTips = true;
				menuStrip.Size = new global::System.Drawing.Size(1223, 24);
				menuStrip.TabIndex = 0;
				menuStrip.Text = "menuStrip1";
				this.populatePerformanceToolStripMenuItem.Name = "populatePerformanceToolStripMenuItem";
				this.populatePerformanceToolStripMenuItem.Size = new global::System.Drawing.Size(155, 20);
				this.populatePerformanceToolStripMenuItem.Text = "Re-populate performance";
				this.populatePerformanceToolStripMenuItem.Click += new global::System.EventHandler(this.populatePerformanceToolStripMenuItem_Click);
				statusItems = new global::System.Windows.Forms.ToolStripItem[1]
				{
					this.statusLabel
				};
				statusStrip.Items.AddRange(statusItems);
				statusStrip.Location = new global::System.Drawing.Point(0, 789);
				statusStrip.Name = "statusStrip1";
				statusStrip.Size = new global::System.Drawing.Size(1223, 22);
				statusStrip.TabIndex = 1;
				statusStrip.Text = "statusStrip1";
				this.statusLabel.Name = "statusLabel";
				this.statusLabel.Size = new global::System.Drawing.Size(1208, 17);
				this.statusLabel.Spring = true;
				this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
				this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
				this.ClientSize = new global::System.Drawing.Size(1223, 811);
				this.Controls.Add(statusStrip);
				this.Controls.Add(menuStrip);
				this.MainMenuStrip = menuStrip;
				this.Name = "UploadPealUI";
				this.StartPosition = global::System.Windows.Forms.FormStartPosition.Manual;
				this.Text = "Upload a performance to Bellboard";
				this.Activated += new global::System.EventHandler(this.UploadPealUI_Activated);
				this.Load += new global::System.EventHandler(this.UploadPealUI_Load);
				menuStrip.ResumeLayout(false);
				menuStrip.PerformLayout();
				statusStrip.ResumeLayout(false);
				statusStrip.PerformLayout();
				this.ResumeLayout(false);
				this.PerformLayout();
			}
		}
	
}
