namespace VisualRadioPlugin.Drivers.Visca
{
	/* 
	 * UDP PACKET MESSAGES
	 * All VISCA commands are preceded by the following 8-byte header. 
	 * 
	 * HEADER (S -->> R) | PAYLOAD TYPE | PAYLOAD LENGTH (in bytes) | SEQUENCE NUMBER (MSB to LSB) | VISCA COMMAND 
	 * HEADER (R -->> S) | PAYLOAD TYPE | PAYLOAD LENGTH (in bytes) | SEQUENCE NUMBER ( | MSB to LSB)  VISCA RESPONSE 
	 * 
	 * S->>R . . . Transmitted from Sender to Receiver 
	 * R-->>S . . . Returned from Receiver to Sender 
	 * 
	 * Payload Type = 0x0100. Payload is a standard VISCA packet. 
	 * Payload Type = 0x0110. Payload is a VISCA inquiry packet (i.e. returns data from the PTZ). 
	 * Payload Type = 0x0120. Payload is a VISCA control command. 
	 * 
	 * Payload Length is 2 bytes. 
	 * Sequence Number is 32 bits. It increments by one with each packet. It can be used to detect lost or out -of-order packets.
	 * 
	 * VISCA COMMAND PRE-AMBLE: Usually the first byte sent. Combine with Camera address [0 ... 7] for proper syntax.
	 * Type|Address|Bit Pattern|Hex Value
	 * COMMAND|1|0x8X [COMMAND ...]|0x80
	 * INQUIRY|1|0x8X [COMMAND ...]|0x81
	 * 
	 * Cam Num|Address|Command|Byte 7|Byte 6|Byte 5|Byte 4|Byte 3|Byte 2|Byte 1|Byte 0|
	 * Cam #1|0x0000000D|0x01000015|0x00000000|0x00000000|0x00000000|0x00000000|0x0000810A|(0 seq) 0x00000000 [0x00 00 00 00]|
	 */

	public class ViscaPacket
	{
		/// <summary>
		/// Bytes is fixed at this size, so AppendByte throws IndexOutOfRangeException once 16 bytes
		/// are written.
		/// </summary>
		public const int BUFFER_SIZE = 16;

		public void AppendByte(byte item)
		{
			Bytes[Length] = item;
			Length++;
		}

		public ViscaPacket(VISCA_FORMATTING visca_type, VISCA_FORMATTING visca_category, byte command)
		{
			Bytes = new byte[BUFFER_SIZE]; // max VISCA packet length is 16 bytes
			// Slot 0 is reserved for the start byte set in Prepare, so appending begins at index
			// 1.
			Length = 1;
			ViscaType = visca_type;
			AppendByte((byte)visca_type);
			ViscaCategory = visca_category;
			AppendByte((byte)visca_category);
			// Command is only stored; it is not written into Bytes, so callers append it
			// themselves.
			Command = command;
		}

		/// <summary>
		/// Call once, after all payload bytes: it appends the 0xFF terminator, and a second call
		/// adds another.
		/// </summary>
		public void Prepare(int camera_address)
		{
			Bytes[0] = 0x80;    // start byte
			// The address is ORed into the low bits, e.g. address 1 gives 0x81; values above 7
			// also change higher bits.
			Bytes[0] |= (byte)camera_address;
			AppendByte((byte)VISCA_FORMATTING.VISCA_TERMINATOR);     // <-- termination byte
		}

		public byte[] Bytes { get; }

		public int Length { get; set; }
		public VISCA_FORMATTING ViscaType { get; }
		public VISCA_FORMATTING ViscaCategory { get; }
		public byte Command { get; }
	}
}
