namespace MediaIntegration.BL.Models.Configs
{
}
