/*
 * Wraps an IScheduleBlock so that most members simply read or write the wrapped block, and adds
 * typed views over its raw uint Flags and RetrFlags words. The helper keeps no state of its own
 * beyond the block reference, so every change made through it lands in the block at once. The
 * fix-time properties treat three mode bits as one setting with at most one bit set after a write.
 * Turning on a fix-time precision option on a block with no mode also selects the every-hour mode.
 * BlockCloneInfo only carries four values given to its constructor.
 */
using System;
using System.Collections;
using D23API;
using Solrovan;
using Solrovan.AirSchedule;

namespace D3API.Common
{
	#region Class BlockCloneInfo

	public class BlockCloneInfo : IBlockCloneInfo
	{
		public bool Active { get; set; }
		public uint DbId { get; set; }
		public ulong DbTimestamp { get; set; }
		public uint RepeaterCrc { get; set; }		

		/// <summary>
		/// The arguments map in order onto the four properties; the last one, cnt, is stored in
		/// RepeaterCrc.
		/// </summary>
		public BlockCloneInfo( bool active, uint db_id, ulong stamp, uint cnt){
			Active = active;
			DbId = db_id;
			DbTimestamp = stamp;
			RepeaterCrc = cnt;
		}
	}

	#endregion
	
	#region Class ScheduleBlockHelper

	/// <summary> Полезный класс для удобной работы с блоком программы </summary>
	public class ScheduleBlockHelper : IScheduleBlock {
		/// <summary>
		/// All reads and writes go to this block; Clone shares it with the new helper.
		/// </summary>
		private IScheduleBlock Block;


		public ScheduleBlockHelper(IScheduleBlock src){ Block = src; }

		/// <summary>
		/// Casts the whole Flags word to the enum and back, so a setter caller must keep the other
		/// bits; the bool properties below do this by reading, masking and writing the full word.
		/// </summary>
		public BlockFlags BlockFlags {
			get{ return (BlockFlags)Block.Flags; }
			set{ Block.Flags = (uint)value; }
		}

		public BlockRetrFlags BlockRetrFlags {
			get{ return (BlockRetrFlags)Block.RetrFlags; }
			set{ Block.RetrFlags = (uint)value; }
		}

		/// <summary> Режим фиксированного времени </summary>
		public FixTimeModes FixTimeMode {
			// The bits are tested in a fixed order, so if several are set the first match wins;
			// flags holding both BF_FIX_TIME_EVERY_HOUR and BF_FIX_TIME_ON_INTERVAL read as
			// FT_EVERY_HOUR.
			get {
				BlockFlags flags = BlockFlags;
				if((flags & BlockFlags.BF_FIX_TIME_EVERY_HOUR) != BlockFlags.BF_NONE)
					return FixTimeModes.FT_EVERY_HOUR;
				if ((flags & BlockFlags.BF_FIX_TIME_ON_RADIO_AUTO) != BlockFlags.BF_NONE)
					return FixTimeModes.FT_FIXED_TIME_FIXED;
				if((flags & BlockFlags.BF_FIX_TIME_ON_INTERVAL) != BlockFlags.BF_NONE)
					return FixTimeModes.FT_FIXED_TIME_INTERVAL;
				return FixTimeModes.FT_NONE;
			}
			set {
				// All three mode bits are cleared first, so at most one remains after the switch;
				// every other bit keeps its value. FT_NONE, or any value not listed in the switch,
				// leaves all three cleared.
				BlockFlags new_flags = BlockFlags & ~(BlockFlags.BF_FIX_TIME_EVERY_HOUR | BlockFlags.BF_FIX_TIME_ON_RADIO_AUTO | BlockFlags.BF_FIX_TIME_ON_INTERVAL);
	    
				switch(value) {
				case FixTimeModes.FT_EVERY_HOUR:
					new_flags |= BlockFlags.BF_FIX_TIME_EVERY_HOUR;
					break;
				case FixTimeModes.FT_FIXED_TIME_FIXED:
					new_flags |= BlockFlags.BF_FIX_TIME_ON_RADIO_AUTO;
					break;
				case FixTimeModes.FT_FIXED_TIME_INTERVAL:
					new_flags |= BlockFlags.BF_FIX_TIME_ON_INTERVAL;
					break;
				case FixTimeModes.FT_NONE:
					break;
				}	    

				// The result is written back in one assignment to Block.Flags.
				BlockFlags = new_flags;
			}
		}

		/// <summary> Точность режима фиксированного времени (не раньше) </summary>
		public bool FixTimeNotEarlier {
			get { return (BlockFlags & BlockFlags.FIX_TIME_NOT_EARLIER) != BlockFlags.BF_NONE; }
			set {
				// Setting true on a block with no fix-time mode also switches the mode to
				// FT_EVERY_HOUR.
				if(value && this.FixTimeMode == FixTimeModes.FT_NONE)
					this.FixTimeMode = FixTimeModes.FT_EVERY_HOUR;
				// BlockFlags is read again here, so the mode bit just set above is kept. Clearing
				// this option never changes the mode.
				if(value)	BlockFlags |=  BlockFlags.FIX_TIME_NOT_EARLIER;
				else		BlockFlags &= ~BlockFlags.FIX_TIME_NOT_EARLIER;
			} 
		}

		/// <summary> Точность режима фиксированного времени (не позже) </summary>
		public bool FixTimeNotLater {
			get { return (BlockFlags & BlockFlags.FIX_TIME_NOT_LATER) != BlockFlags.BF_NONE; }
			set { 
				// As with FixTimeNotEarlier, true on a block with no mode also selects
				// FT_EVERY_HOUR; false clears only this bit.
				if(value && this.FixTimeMode == FixTimeModes.FT_NONE)
					this.FixTimeMode = FixTimeModes.FT_EVERY_HOUR;
				if(value)	BlockFlags |=  BlockFlags.FIX_TIME_NOT_LATER;
				else		BlockFlags &= ~BlockFlags.FIX_TIME_NOT_LATER;
			}
		}

		/// <summary> Точность режима фиксированного времени (обрезать фонограммы) </summary>
		public bool FixTimeCutBlocks {
			get { return (BlockFlags & BlockFlags.FIX_CUT_BLOCKS) != BlockFlags.BF_NONE; }
			set { 
				if(value && this.FixTimeMode == FixTimeModes.FT_NONE)
					this.FixTimeMode = FixTimeModes.FT_EVERY_HOUR;
				if(value)	BlockFlags |=  BlockFlags.FIX_CUT_BLOCKS;
				else		BlockFlags &= ~BlockFlags.FIX_CUT_BLOCKS;
			} 
		}

		/// <summary> Точность режима фиксированного времени (обрезать фонограммы) </summary>
		public bool FixTimeCutPhonograms {
			// Tests FIX_CUT_PHRASES, while FixTimeCutBlocks above tests FIX_CUT_BLOCKS, even
			// though both summaries read the same.
			get { return (BlockFlags & BlockFlags.FIX_CUT_PHRASES) != BlockFlags.BF_NONE; }
			set { 
				if(value && this.FixTimeMode == FixTimeModes.FT_NONE)
					this.FixTimeMode = FixTimeModes.FT_EVERY_HOUR;
				if(value)	BlockFlags |=  BlockFlags.FIX_CUT_PHRASES;
				else		BlockFlags &= ~BlockFlags.FIX_CUT_PHRASES;
			} 
		}

		/// <summary> Старт только по команде </summary>
		public bool RetrStartByCommandOnly {
			// Each Retr property sets or clears its single bit in RetrFlags; unlike the fix-time
			// options it leaves the fix-time mode and every other bit unchanged.
			get { return (BlockRetrFlags & BlockRetrFlags.START_BY_COMMAND_ONLY) != BlockRetrFlags.BRF_NONE; }
			set {
				if(value)	BlockRetrFlags |=  BlockRetrFlags.START_BY_COMMAND_ONLY; 
				else		BlockRetrFlags &= ~BlockRetrFlags.START_BY_COMMAND_ONLY; 
			}
		}

		/// <summary> Обрезать по началу поступления музыки </summary>
		public bool RetrCutMusic {
			get { return (BlockRetrFlags & BlockRetrFlags.CUT_MUSIC) != BlockRetrFlags.BRF_NONE; }
			set {
				if(value)	BlockRetrFlags |=  BlockRetrFlags.CUT_MUSIC; 
				else		BlockRetrFlags &= ~BlockRetrFlags.CUT_MUSIC; 
			}
		}

		/// <summary> Обрезка по фонограммам</summary>
		public bool RetrCutBlocks {
			get { return (BlockRetrFlags & BlockRetrFlags.CUT_BLOCKS) != BlockRetrFlags.BRF_NONE; }
			set {
				if(value)	BlockRetrFlags |=  BlockRetrFlags.CUT_BLOCKS; 
				else		BlockRetrFlags &= ~BlockRetrFlags.CUT_BLOCKS; 
			}
		}

		/// <summary> Обрезка по элементам</summary>
		public bool RetrCutElements {
			get { return (BlockRetrFlags & BlockRetrFlags.CUT_PHRASES) != BlockRetrFlags.BRF_NONE; }
			set 
			{
				if(value)	BlockRetrFlags |= BlockRetrFlags.CUT_PHRASES; 
				else		BlockRetrFlags &= ~BlockRetrFlags.CUT_PHRASES; 
			}
		}

		/// <summary> Обходить первый джингл (бывший CharProfile)</summary>
		public bool RetrSkipFirstJingle {
			get { return (BlockRetrFlags & BlockRetrFlags.SKIP_FIRST_JINGLE) != BlockRetrFlags.BRF_NONE; }
			set {
				if(value)	BlockRetrFlags |=  BlockRetrFlags.SKIP_FIRST_JINGLE; 
				else		BlockRetrFlags &= ~BlockRetrFlags.SKIP_FIRST_JINGLE; 
			}
		}

		/// <summary> Старт по Xplayer'у </summary>
		public bool RetrStartByXPlayer {
			// The logic is inverted: the property is true while NOT_START_BY_X_PLAYER is clear, so
			// a block with RetrFlags equal to zero reads true, and setting false sets the bit.
			get { return (BlockRetrFlags & BlockRetrFlags.NOT_START_BY_X_PLAYER) == BlockRetrFlags.BRF_NONE; }
			set {
				if(!value)	BlockRetrFlags |=  BlockRetrFlags.NOT_START_BY_X_PLAYER; 
				else		BlockRetrFlags &= ~BlockRetrFlags.NOT_START_BY_X_PLAYER; 
			}
		}


		/// <summary>
		/// Kept as a named value "RetrChanEnd" in the block's value container rather than as a flag
		/// bit; the getter loads it through ValueContainer.VCLoader.Load with 0 as the last
		/// argument, and the setter stores the enum as an int under the same name.
		/// </summary>
		public RetrBlockEnds RetrBlockEnds {
			get { return (RetrBlockEnds)ValueContainer.VCLoader.Load(Block, "RetrChanEnd", 0); }
			set { Block.SetValue("RetrChanEnd", (int)value); }
		}

		/// <summary> Поведение </summary>
		public EBlockBehaviour BlockBehaviour{
			get { return Block.BlockBehaviour; }
			set { Block.BlockBehaviour = value; }
		}

		#region Generated code to implement IScheduleBlock

#pragma warning disable 1591	// missing XML comment for publicly visible type or method 
		/// <summary>
		/// From here on, each member forwards straight to the wrapped block with no checks or
		/// conversions.
		/// </summary>
		public Int32 Type {
			get {
				return Block.Type;
			}
			set {
				Block.Type  =  value;
			}
		}

		public UInt32 Flags {
			get {
				return Block.Flags;
			}
			set {
				Block.Flags  =  value;
			}
		}

		public UInt32 RetrFlags {
			get {
				return Block.RetrFlags;
			}
			set {
				Block.RetrFlags  =  value;
			}
		}

		/// <summary>
		/// Read-only here, since the wrapper exposes no setter.
		/// </summary>
		public Int32 ContentVersion { get { return Block.ContentVersion; } }
		
		public Int32 Time {
			get {
				return Block.Time;
			}
			set {
				Block.Time  =  value;
			}
		}

		public Int32 DeltaTimeMin {
			get {
				return Block.DeltaTimeMin;
			}
			set {
				Block.DeltaTimeMin  =  value;
			}
		}

		public Int32 DeltaTimeMax {
			get {
				return Block.DeltaTimeMax;
			}
			set {
				Block.DeltaTimeMax  =  value;
			}
		}

		public Int32 Size {
			get {
				return Block.Size;
			}
			set {
				Block.Size  =  value;
			}
		}

		public int RealSize {
			get {
				return Block.RealSize;
			}
			set {
				Block.RealSize  = value;
			}
		}

        public string Name {
            get {
                return Block.Name;
            }
            set {
                Block.Name  =  value;
            }
        }

		public String Comment {
			get {
				return Block.Comment;
			}
			set {
				Block.Comment  =  value;
			}
		}

		public String Description {
			get {
				return Block.Description;
			}
			set {
				Block.Description  =  value;
			}
		}

		public String FileName {
			get {
				return Block.FileName;
			}
		}

        public uint GlobalId {
            get {
                return Block.GlobalId;
            }
            set {
                Block.GlobalId = value;
            }
        }
		public IEnumerable Elements { get { return Block.Elements; } }

        public IBlockCloneInfo CloneInfo {
            get { return Block.CloneInfo; }
            set { Block.CloneInfo = value; }
        }

#pragma warning restore 1591
		#endregion

		#region Generated code to implement IValueContainer

#pragma warning disable 1591	// missing XML comment for publicly visible type or method 
		#region Generated code to implement IValueContainer for IScheduleBlock
		public String ContainerName { get { return Block.ContainerName; } }

		public void SetValue(String path, Object value) { Block.SetValue(path, value); }

		public Object GetValue(String path)	{ return Block.GetValue(path); }

		public IValueContainer CreateNode(String path, String name_for_user)	{ return Block.CreateNode(path, name_for_user); }

		public IValueContainer FindNode(String path)							{ return Block.FindNode(path); }

		public IEnumerable Values												{ get { return Block.Values; } }
		#endregion

		/// <summary>
		/// Casts the block to IEnumerable here, and to IVCSerializable in SaveTo; if the block does
		/// not implement these, the cast throws InvalidCastException.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return ((IEnumerable)(Block)).GetEnumerator();
		}
		public void SaveTo(IValueContainer dst, ISerializeOptions options) {
			((IVCSerializable)(Block)).SaveTo(dst, options);
		}
#pragma warning restore 1591
		#endregion

		#region ICloneable Members
		/// <summary>
		/// Returns a new helper around the same block, not a copy of the block, so changes made
		/// through either helper reach the same data.
		/// </summary>
		public Object Clone() {
            return new ScheduleBlockHelper(Block);
        }
		#endregion
	}
	#endregion
}
