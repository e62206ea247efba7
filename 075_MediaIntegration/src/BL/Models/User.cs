/*
 * User model; with Login "ops" and Name "Operator", LoginWithName gives "ops (Operator)".
 */
using CommonUtils.ModelProviders;

namespace MediaIntegration.BL.Models
{
    public class User : BaseNamedModel
    {
        public string Login { get; set; }
        public string LoginWithName => Login + " (" + Name + ")";
    }
}
