using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// Prelisten (PFL) through the matrix: the pin heard on the prelisten destination chosen in
    /// the router settings.
    /// </summary>
    public class PflHelper
    {
        private PflHelper()
        {
        }

        /// <summary>
        /// True when the matrix reports this pin as the source heard on the current prelisten
        /// destination.
        /// </summary>
        public static bool IsActivePfl(IMatrixControl matrixCtrl, MatrixPin pin)
        {
            if (matrixCtrl == null || pin == null || string.IsNullOrEmpty(pin.Id))
                return false;

            IPflItem currentPfl = RouterMatrixManager.SettingsManager.Settings.CurrentPfl;
            if (currentPfl == null || currentPfl.DstPin == null || string.IsNullOrEmpty(currentPfl.DstPin.Id))
                return false;

            return matrixCtrl.PflManager.Items.Exists(item =>
            {
                IPflItem pfl = item as IPflItem;
                return pfl != null && pfl.DstPin != null && pfl.SrcPin != null &&
                       pfl.DstPin.Id == currentPfl.DstPin.Id && pfl.SrcPin.Id == pin.Id;
            });
        }

        /// <summary>
        /// Asks the matrix to let dstPin hear srcPin; an empty source switches prelisten off.
        /// </summary>
        public static void SetPfl(IMatrixControl matrixCtrl, MatrixPin dstPin, MatrixPin srcPin)
        {
            if (matrixCtrl == null || dstPin == null)
                return;

            PflItem item = new PflItem();
            item.DstPin = dstPin;
            item.SrcPin = srcPin ?? new MatrixPin();
            matrixCtrl.PflManager.TrySaveItem(item);
        }

        /// <summary>
        /// Switches prelisten off on the current prelisten destination.
        /// </summary>
        public static void ResetActivePfl(IMatrixControl matrixCtrl)
        {
            SetPfl(matrixCtrl, RouterMatrixManager.SettingsManager.Settings.CurrentPfl.DstPin, new MatrixPin());
        }
    }
}
