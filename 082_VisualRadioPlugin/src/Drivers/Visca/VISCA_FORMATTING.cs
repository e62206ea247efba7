/*
 * Byte constants used to build VISCA packets. The enum is byte-backed, so every value must fit in
 * 0 to 255.
 */
namespace VisualRadioPlugin.Drivers.Visca
{
    public enum VISCA_FORMATTING : byte
    {
        VISCA_COMMAND = 0x01,
        VISCA_INQUIRY = 0x09,
        VISCA_TERMINATOR = 0xFF,
        VISCA_CATEGORY_INTERFACE = 0x00,
        VISCA_CATEGORY_CAMERA1 = 0x04,
        VISCA_CATEGORY_PAN_TILTER = 0x06,
        VISCA_CATEGORY_CAMERA2 = 0x07
    }
}
