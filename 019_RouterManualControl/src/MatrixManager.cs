using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The main and the reserve matrix: the main one is in charge while it reports itself active,
    /// else the reserve one while it does, else none. Windows hear when that changes and when the
    /// matrix in charge sends its pins.
    /// </summary>
    public class MatrixManager
    {
        private readonly IMatrixControl mainMatrix;
        private readonly IMatrixControl reserveMatrix;
        private readonly object activeLock = new object();
        private ActiveMatrixType activeType = ActiveMatrixType.None;

        public event ChangeActiveMatrixEvent OnChangeActiveMatrix;
        public event MatrixConfigReply OnMatrixConfigReply;

        public MatrixManager(IRouterControlSettings settings)
        {
            mainMatrix = new MaxtixControl(new MatrixControlProtocol(settings.FirstMatrixSettings));
            reserveMatrix = new MaxtixControl(new MatrixControlProtocol(settings.SecondMatrixSettings));

            foreach (IMatrixControl matrix in new[] { mainMatrix, reserveMatrix })
            {
                matrix.OnMatrixStatusChange += OnMatrixStatusChange;
                matrix.OnMatrixConfigChange += OnMatrixConfigChange;
            }
        }

        /// <summary>
        /// The matrix in charge, or null when neither is active.
        /// </summary>
        public IMatrixControl ActiveMatrixControl
        {
            get
            {
                switch (activeType)
                {
                    case ActiveMatrixType.Main:
                        return mainMatrix;
                    case ActiveMatrixType.Reserve:
                        return reserveMatrix;
                    default:
                        return null;
                }
            }
        }

        public void Activate()
        {
            mainMatrix.Activate();
            reserveMatrix.Activate();
        }

        public void Deactivate()
        {
            mainMatrix.Deactivate();
            reserveMatrix.Deactivate();
        }

        private void OnMatrixStatusChange(IMatrixStatus status)
        {
            ActiveMatrixType type = mainMatrix.IsActive() ? ActiveMatrixType.Main
                : reserveMatrix.IsActive() ? ActiveMatrixType.Reserve : ActiveMatrixType.None;
            lock (activeLock)
            {
                if (type == activeType)
                    return;
                activeType = type;
            }
            if (OnChangeActiveMatrix != null)
                OnChangeActiveMatrix(type);
        }

        private void OnMatrixConfigChange(IMatrixControl matrixCtrl)
        {
            if (matrixCtrl != ActiveMatrixControl)
                return;
            if (OnMatrixConfigReply != null)
                OnMatrixConfigReply(matrixCtrl, matrixCtrl.GetMatrixConfig());
        }
    }
}
