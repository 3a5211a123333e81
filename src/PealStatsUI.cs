/*
 * Shows one peal's speed in changes per minute, and where that speed falls between the slowest and
 * fastest peals in the whole database and in the peal's tower. The constructor fills the form's
 * own unmanaged peal through the database manager. Dispose frees that peal. On load, all peal
 * bodies are read and filtered by this peal's tower id. Each of the two lists then goes to
 * ShowComparison, which sets its pair of labels and a disabled track bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

namespace DucoUI
{
	public partial class PealStatsUI : System.Windows.Forms.Form
	{
        private System.ComponentModel.Container components;
        private DatabaseManager database;
        /// <summary>
        /// The form's own copy of the peal, made in the constructor and freed by
        /// UnManagedResources.
        /// </summary>
        unsafe private Duco.Peal* currentPeal;
		private System.Windows.Forms.TextBox changesPerMinute;
		private System.Windows.Forms.TrackBar allPealsComparision;
		private System.Windows.Forms.TrackBar towerComparision;
		private System.Windows.Forms.Label allPealsSlowestLbl;
		private System.Windows.Forms.Label allPealsFastestLbl;
		private System.Windows.Forms.Label thisTowerSlowestLbl;
		private System.Windows.Forms.Label thisTowerFastestLbl;
        private System.Windows.Forms.TextBox totalPeals;

        public unsafe PealStatsUI(DatabaseManager theDatabase, Duco.ObjectId* pealId)
        {
            database = theDatabase;
            currentPeal = new Duco.Peal();
            database.FindPeal(pealId, currentPeal, false);
            InitializeComponent();
        }

        private unsafe void UnManagedResources()
        {
            if (currentPeal != null)
            {
                // Destruct runs before the memory is released. Nulling the pointer makes a second
                // call do nothing.
                currentPeal->Destruct();
                Module1.delete(currentPeal, (ulong)sizeof(Duco.Peal));
                currentPeal = null;
            }
        }

        /// <summary>
        /// Shows this peal's changes per minute, and places it between the slowest and fastest
        /// peals of the database and of its tower. Peals with no changes or time have no speed.
        /// </summary>
        unsafe protected void PealStatsUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            Duco.PealData peal = currentPeal->Data;
            List<Duco.PealData> allPeals = database.Database()->peals.Data.Bodies<Duco.PealData>().ToList();
            // Peals are matched on towerId alone, so the count below is every peal with the same
            // tower id.
            List<Duco.PealData> towerPeals = allPeals.Where(other => other.towerId == peal.towerId).ToList();
            double speed = ChangesPerMinute(peal);
            changesPerMinute.Text = speed.ToString("0.00");
            totalPeals.Text = towerPeals.Count.ToString();
            ShowComparison(allPeals, speed, allPealsComparision, allPealsSlowestLbl, allPealsFastestLbl);
            ShowComparison(towerPeals, speed, towerComparision, thisTowerSlowestLbl, thisTowerFastestLbl);
        }

        private static double ChangesPerMinute(Duco.PealData peal)
        {
            // For example, 5040 changes in 180 minutes gives 28.00. A zero time gives 0 instead of
            // dividing by zero.
            return peal.time == 0 ? 0 : (double)peal.changes / peal.time;
        }

        /// <summary>The track bar counts in hundredths of a change per minute.</summary>
        private static void ShowComparison(List<Duco.PealData> peals, double speed, TrackBar comparison, Label slowestLbl, Label fastestLbl)
        {
            // Speeds of 0 are dropped. If none remain, the list holds only this peal's speed, so
            // Min and Max below always have a value to work on.
            List<double> speeds = peals.Select(ChangesPerMinute).Where(other => other > 0).DefaultIfEmpty(speed).ToList();
            slowestLbl.Text = speeds.Min().ToString("0.00");
            fastestLbl.Text = speeds.Max().ToString("0.00");
            // Speeds from 18.50 to 30.25 give a range of 1850 to 3025.
            comparison.SetRange((int)Math.Round(speeds.Min() * 100), (int)Math.Round(speeds.Max() * 100));
            // Clamped because this peal's speed can lie outside the range. A speed of 0 against
            // 1850 to 3025 puts the thumb at 1850.
            comparison.Value = Math.Max(comparison.Minimum, Math.Min(comparison.Maximum, (int)Math.Round(speed * 100)));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
                // Called before the disposing check, so the unmanaged peal is freed even when
                // disposing is false.
                UnManagedResources();
	            if( disposing )
	            {
	                if (components != null) 
	                {
	                    components.Dispose();
	                }
	            }
	            base.Dispose( disposing );
	        }


		protected void closeBtn_Click(object sender, System.EventArgs e)
		{
            Close();
		}



		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected  void InitializeComponent()
		{
			this.thisTowerFastestLbl = new System.Windows.Forms.Label();
			this.allPealsComparision = new System.Windows.Forms.TrackBar();
			this.thisTowerSlowestLbl = new System.Windows.Forms.Label();
			this.towerComparision = new System.Windows.Forms.TrackBar();
			this.allPealsFastestLbl = new System.Windows.Forms.Label();
			this.allPealsSlowestLbl = new System.Windows.Forms.Label();
			this.changesPerMinute = new System.Windows.Forms.TextBox();
            this.totalPeals = new System.Windows.Forms.TextBox();
            GroupBox groupBox1 = new GroupBox();
            Button closeBtn = new System.Windows.Forms.Button();
            Label label5 = new System.Windows.Forms.Label();
            Label label1 = new Label(); //"Changes per minute"
            Label label2 = new Label(); //"Compared to all peals"
            Label label3 = new Label(); //"Compared to peals in this tower"
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allPealsComparision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.towerComparision)).BeginInit();
            this.SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(9, 12);
            label1.Name = "label1"; ;
            label1.Size = new System.Drawing.Size(101, 13);
            label1.TabIndex = 0;
            label1.Text = "Changes per minute";

            label2.AutoSize = true;
            label2.Location = new Point(8, 45);
            label2.Name = "label2"; ;
            label2.Size = new System.Drawing.Size(108, 13);
            label2.TabIndex = 4;
            label2.Text = "Compared to all peals";

            label3.AutoSize = true;
            label3.Location = new Point(8, 86);
            label3.Name = "label3"; ;
            label3.Size = new System.Drawing.Size(154, 13);
            label3.TabIndex = 9;
            label3.Text = "Compared to peals in this tower";

            closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeBtn.DialogResult = DialogResult.Cancel;
            closeBtn.Location = new System.Drawing.Point(366, 177);
            closeBtn.Margin = new Padding(2);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 23);
            closeBtn.TabIndex = 13;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new System.EventHandler(this.closeBtn_Click);

            label5.AutoSize = true;
            label5.Location = new Point(244, 11);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(143, 13);
            label5.TabIndex = 3;
            label5.Text = "Number of peals in this tower";

            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(thisTowerFastestLbl);
            groupBox1.Controls.Add(allPealsComparision);
            groupBox1.Controls.Add(thisTowerSlowestLbl);
            groupBox1.Controls.Add(towerComparision);
            groupBox1.Controls.Add(allPealsFastestLbl);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(allPealsSlowestLbl);
            groupBox1.Location = new System.Drawing.Point(8, 34);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(433, 136);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "Peal speed comparison";
            // thisTowerFastestLbl
            // 
            this.thisTowerFastestLbl.AutoSize = true;
            this.thisTowerFastestLbl.Location = new System.Drawing.Point(377, 118);
            this.thisTowerFastestLbl.Name = "thisTowerFastestLbl";
            this.thisTowerFastestLbl.Size = new System.Drawing.Size(34, 13);
            this.thisTowerFastestLbl.TabIndex = 12;
            this.thisTowerFastestLbl.Text = "12.34";
            this.thisTowerFastestLbl.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // allPealsComparision
            // 
            this.allPealsComparision.CausesValidation = false;
            this.allPealsComparision.Enabled = false;
            this.allPealsComparision.Location = new System.Drawing.Point(168, 45);
            this.allPealsComparision.Name = "allPealsComparision";
            this.allPealsComparision.Size = new System.Drawing.Size(244, 45);
            this.allPealsComparision.TabIndex = 6;
            this.allPealsComparision.TickFrequency = 0;
            this.allPealsComparision.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            // 
            // thisTowerSlowestLbl
            // 
            this.thisTowerSlowestLbl.AutoSize = true;
            this.thisTowerSlowestLbl.Location = new System.Drawing.Point(165, 118);
            this.thisTowerSlowestLbl.Name = "thisTowerSlowestLbl";
            this.thisTowerSlowestLbl.Size = new System.Drawing.Size(34, 13);
            this.thisTowerSlowestLbl.TabIndex = 10;
            this.thisTowerSlowestLbl.Text = "12.34";
            this.thisTowerSlowestLbl.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // towerComparision
            // 
            this.towerComparision.Enabled = false;
            this.towerComparision.Location = new System.Drawing.Point(168, 86);
            this.towerComparision.Name = "towerComparision";
            this.towerComparision.Size = new System.Drawing.Size(244, 45);
            this.towerComparision.TabIndex = 10;
            this.towerComparision.TickFrequency = 0;
            // 
            // allPealsFastestLbl
            // 
            this.allPealsFastestLbl.AutoSize = true;
            this.allPealsFastestLbl.Location = new System.Drawing.Point(378, 29);
            this.allPealsFastestLbl.Name = "allPealsFastestLbl";
            this.allPealsFastestLbl.Size = new System.Drawing.Size(34, 13);
            this.allPealsFastestLbl.TabIndex = 7;
            this.allPealsFastestLbl.Text = "12.34";
            this.allPealsFastestLbl.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // allPealsSlowestLbl
            // 
            this.allPealsSlowestLbl.AutoSize = true;
            this.allPealsSlowestLbl.Location = new System.Drawing.Point(165, 29);
            this.allPealsSlowestLbl.Name = "allPealsSlowestLbl";
            this.allPealsSlowestLbl.Size = new System.Drawing.Size(34, 13);
            this.allPealsSlowestLbl.TabIndex = 5;
            this.allPealsSlowestLbl.Text = "12.34";
            this.allPealsSlowestLbl.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // changesPerMinute
            // 
            this.changesPerMinute.CausesValidation = false;
            this.changesPerMinute.Location = new System.Drawing.Point(116, 8);
            this.changesPerMinute.Name = "changesPerMinute";
            this.changesPerMinute.ReadOnly = true;
            this.changesPerMinute.Size = new System.Drawing.Size(47, 20);
            this.changesPerMinute.TabIndex = 1;
            this.changesPerMinute.TabStop = false;
            this.changesPerMinute.TextAlign = HorizontalAlignment.Right;
            // 
            // totalPeals
            // 
            this.totalPeals.Location = new System.Drawing.Point(393, 9);
            this.totalPeals.Name = "totalPeals";
            this.totalPeals.ReadOnly = true;
            this.totalPeals.Size = new System.Drawing.Size(47, 20);
            this.totalPeals.TabIndex = 4;
            this.totalPeals.TabStop = false;
            // 
            // PealStatsUI
            // 
            this.AcceptButton = closeBtn;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CancelButton = closeBtn;
            this.ClientSize = new System.Drawing.Size(452, 211);
            this.Controls.Add(groupBox1);
            this.Controls.Add(totalPeals);
            this.Controls.Add(label5);
            this.Controls.Add(closeBtn);
            this.Controls.Add(changesPerMinute);
            this.Controls.Add(label1);
            this.MaximumSize = new System.Drawing.Size(468, 265);
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "PealStatsUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Peal speed";
            this.Load += new System.EventHandler(this.PealStatsUI_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allPealsComparision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.towerComparision)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
