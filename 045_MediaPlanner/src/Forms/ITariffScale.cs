/*
 * Exposes a tariff scale and a planner control, both read-only.
 */
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    public interface ITariffScale
    {
        TariffScale TariffScale { get; }
        MediaPlannerControl Component { get; }
    }
}
