/*
 * Callback signature that receives raw bytes as an array.
 */
namespace VisualRadioPlugin.Drivers.Visca
{
    public delegate void ReceiveData(byte[] data);
}
