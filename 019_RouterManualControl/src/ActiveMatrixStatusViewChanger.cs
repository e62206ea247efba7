using System.Drawing;
using System.Windows.Forms;
using RouterManualControl.Properties;

namespace RouterManualControl
{
    /// <summary>
    /// Shows in a window's status bar which matrix is in charge: main ("Base") or reserve, with
    /// its type (Axia, Synapse), or that none is.
    /// </summary>
    public class ActiveMatrixStatusViewChanger
    {
        private Control owner;

        public ActiveMatrixStatusViewChanger(Control ownerControl)
        {
            owner = ownerControl;
        }

        public void ChangeActiveMatrixStatus(ToolStripStatusLabel label, ActiveMatrixType matrixType, string matrixTypeName)
        {
            string text;
            Color color;
            switch (matrixType)
            {
                case ActiveMatrixType.Main:
                    text = Resources.Base;
                    color = Color.Green;
                    break;
                case ActiveMatrixType.Reserve:
                    text = Resources.Reserve;
                    color = Color.DarkOrange;
                    break;
                default:
                    text = Resources.Disabled;
                    color = Color.Red;
                    break;
            }

            if (!string.IsNullOrEmpty(matrixTypeName))
                text = string.Format("{0} ({1})", text, matrixTypeName);

            label.Text = text;
            label.BackColor = color;
        }
    }
}
