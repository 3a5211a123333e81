using Duco;

namespace DucoUI
{
    public class PrintPealUtil : PrintUtilBase
    {
        unsafe protected Peal* currentPeal;
        unsafe protected Tower* currentTower;
        public PrintPealUtil(DatabaseManager theDatabase, 
                    System.Drawing.Printing.PrintPageEventArgs args) : base(theDatabase, 12.0F, args, false)
        {
        }

        /// <summary>
        /// Both pointers are stored without copying, so the peal and tower must stay valid while
        /// printing.
        /// </summary>
        unsafe public void SetObjects(Peal* thePeal, Tower* theTower)
        {
            currentPeal = thePeal;
            currentTower = theTower;
        }
    }
}
