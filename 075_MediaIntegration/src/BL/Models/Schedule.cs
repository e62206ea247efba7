/*
 * Named schedule model holding only the id and name from BaseNamedModel.
 */
using CommonUtils.ModelProviders;

namespace MediaIntegration.BL.Models
{
    public class Schedule : BaseNamedModel
    {
    }
}
