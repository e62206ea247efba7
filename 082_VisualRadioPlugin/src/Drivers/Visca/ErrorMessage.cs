/*
 * Callback signature that receives an error message as a string.
 */
namespace VisualRadioPlugin.Drivers.Visca
{
    public delegate void ErrorMessage(string msg);
}
