namespace MediaIntegration.BL
{
    /// <summary>
    /// Действие с медиапланом
    /// </summary>
    public enum PermissionsAction
    {
        /// <summary>
        /// Adding members changes no stored numbers only if they are appended at the end.
        /// </summary>
        CreateMediaPlan,
        ModifyMediaPlan,
        ModifyMediaPlanSpots
    }
}
