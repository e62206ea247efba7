namespace RouterManualControl
{
    /// <summary>
    /// Settings of the router control: both matrices, the request timeout and the prelisten item.
    /// </summary>
    public interface IRouterControlSettings
    {
        IMatrixSettings FirstMatrixSettings { get; }
        IMatrixSettings SecondMatrixSettings { get; }
        int Timeout { get; set; }
        IPflItem CurrentPfl { get; set; }
        void Load();
        void Save();
    }
}
