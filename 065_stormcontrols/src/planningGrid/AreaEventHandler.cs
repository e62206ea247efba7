namespace storm.controls.planningGrid
{
    internal delegate void AreaEventHandler(object sender, AreaEventArgs e);
}
