namespace storm.controls.planningGrid
{
    public static class PlanningGridClickActions
    {
        /// <summary>Adds the chosen spot (PlanningGrid.TrailerIndex) to the clicked block.</summary>
        public static readonly ClickAction AddTrailer = new ClickAction();
    }
}
