/*
 * Collects every scheduling conflict for one grid block by running a fixed series of independent
 * checks and concatenating their lists in call order. Conflicts about a single phonogram use that
 * phonogram's hash code as the id, block-wide conflicts use fixed negative ids from -2 to -10, and
 * conflicts involving several spots also record each member's hash code through AddToGroup. When
 * check_settings is true, most checks first consult a settings toggle; when false, they report
 * whatever they find. The three broadcast checks always read their own settings, and the attribute
 * check has no settings gate. The checks share no state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
	internal static class SpotConflicts
	{
		/// <summary>
		/// Each check receives only the inputs it needs: phs feeds the file and several-spots
		/// checks, all_phonograms feeds the client and broadcast checks, and
		/// attribute_conflict_phonograms feeds the attribute checks.
		/// </summary>
		public static List<ConflictBlock> GetConflicts( GridBlock block, List<Phonogram> phs, MediaPlannerComponentSettings settings, 
			int default_frequency, int duration, Dictionary<TrailerPlacementMethod, int> groups,
			List<Phonogram> all_phonograms, bool contains_conflicts, bool do_closed_day, 
			ICollection<int> checked_attributes_ids, ICollection<int> checked_disallow_duplicate_attributes_ids, List<Phonogram> attribute_conflict_phonograms,
			bool check_settings )
		{
			var result = new List<ConflictBlock>();


			result.AddRange(GetPhonogramFileConflicts(block, phs, settings, default_frequency, do_closed_day, check_settings));
			result.AddRange(GetLengthOverflowConflicts(settings, duration, check_settings));
			result.AddRange(GetSeveralSpotsInBlockConflicts(settings, phs, check_settings));
			// groups holds, for each placement method, how many spots in the block use it.
			result.AddRange(GetSpotsWithSamePositionsConflicts(groups));
			result.AddRange(GetOneClientConflicts(settings, all_phonograms, check_settings));
			result.AddRange(GetVoiceRepeatConflicts(settings, contains_conflicts, check_settings));
			result.AddRange(GetBroadcastEqualsConflict(block, settings, all_phonograms));
			result.AddRange(GetPhWithBroadcastInBlockWithoutBroadcastConflict(block, settings, all_phonograms));
			result.AddRange(GetPhWithoutBroadcastInBlockWithBroadcastConflict(block, settings, all_phonograms));
			// The same phonograms are scanned twice, once per id set, so a value whose attribute
			// id is in both sets yields two attribute conflicts.
			result.AddRange(GetAttributeConflicts(attribute_conflict_phonograms, checked_attributes_ids));
			result.AddRange(GetAttributeConflicts(attribute_conflict_phonograms, checked_disallow_duplicate_attributes_ids));
			return result;
		}

		/// <summary>
		/// Compares every ordered pair of distinct phonograms. When both hold the same value of a
		/// checked attribute, the second phonogram of the pair is filed under that value's id.
		/// Example: spots A and B both carry value V with id 7; pair (A,B) adds B and pair (B,A)
		/// adds A, so entry 7 holds [B, A] and produces one conflict.
		/// </summary>
		public static List<ConflictBlock> GetAttributeConflicts( List<Phonogram> all_phonograms, ICollection<int> checked_attributes_ids, 
			Phonogram new_phonogram = null )
		{
			var result = new List<ConflictBlock>();

			// The extra phonogram is appended to a new list, so the caller's list is left
			// unchanged.
			if ( new_phonogram != null )
			{
				all_phonograms = all_phonograms.Select( x => x ).ToList();
				all_phonograms.Add( new_phonogram );
			}

			var spotsByValue = new Dictionary<int, KeyValuePair<PhonogramAttributeValue, List<Phonogram>>>();

			foreach ( var ph_curr in all_phonograms )
			{
				foreach ( var ph_item in all_phonograms )
				{
					if ( Equals( ph_curr, ph_item ) )
					{
						continue;
					}
					foreach ( var attr in ph_curr.Attributes.Keys )
					{
						if ( checked_attributes_ids.Contains( attr.Id ) )
						{
							if ( ph_item.Attributes.ContainsKey( attr ) )
							{
								foreach ( var v in attr.Values )
								{
									// Both phonograms must hold V among their attribute values,
									// not merely share the attribute key.
									if ( ph_curr.Attributes.ContainsValue( v ) && ph_item.Attributes.ContainsValue( v ) )
									{
										if ( !spotsByValue.ContainsKey( v.Id ) )
										{
											spotsByValue.Add( v.Id, new KeyValuePair<PhonogramAttributeValue, List<Phonogram>>( v, new List<Phonogram>() ) );
										}
										// Matching by hash code stops a phonogram from being added
										// again when several pairs or attributes lead to the same
										// value.
										if ( !spotsByValue[ v.Id ].Value.Exists( conflict_ph => conflict_ph.GetHashCode() == ph_item.GetHashCode() ) )
										{
											spotsByValue[ v.Id ].Value.Add( ph_item );
										}
									}
								}
							}
						}
					}
				}
			}
			foreach ( var kvp in spotsByValue )
			{
				if ( kvp.Value.Value.Count == 0 )
				{
					continue;
				}
				var phs = new List<string>();
				// A set is used so that each plan and schedule pair appears only once in the
				// message, even when several spots share it.
				var values = new HashSet<string>();
				foreach ( var ph in kvp.Value.Value )
				{
					phs.Add( ph.Text );
					values.Add( string.Format( "'{0}' - '{1}'", ph.MediaPlanName, ph.CurrentSchedule.Name ) );
				}
				var value = kvp.Value.Key;
				// The id is the sum of the member hash codes, so it does not depend on member
				// order. Example: hashes 10 and 25 give 35. In the default unchecked context, int
				// overflow wraps.
				var id = 0;
				foreach ( var ph in kvp.Value.Value )
				{
					id += ph.GetHashCode();
				}
				var item = new ConflictBlock( id, Conflicts.AttributeConflict, string.Format( Properties.Resources.Str_AttributeConflict, string.Join( ", ", phs.ToArray() ), kvp.Value.Key.Attribute.Name, value.Text,
						string.Join( ", ", values.ToArray() ) ) );
				// The group holds each member's hash code, which is the same key that
				// per-phonogram conflicts use as their id.
				foreach ( var ph in kvp.Value.Value )
				{
					item.AddToGroup(ph.GetHashCode());
				}
				result.Add( item );
			}
			return result;
		}

		/// <summary>
		/// Detection happens outside this method; contains_conflicts only decides whether the
		/// single block-wide -9 conflict is reported.
		/// </summary>
		private static List<ConflictBlock> GetVoiceRepeatConflicts( MediaPlannerComponentSettings settings, bool contains_conflicts, 
			bool check_settings )
		{
			var result = new List<ConflictBlock>();
			if ( check_settings )
			{
				if ( !settings.VoiceRepeatCheck.Enabled )
				{
					return result;
				}
			}
			if ( contains_conflicts )
			{
				result.Add( new ConflictBlock(-9, Conflicts.VoiceRepeatConflict ) );
			}
			return result;
		}

		/// <summary>
		/// Every ordered pair i≠j whose Covenantee values compare equal with == adds the second
		/// phonogram. A spot is therefore added once for each other matching spot. Example: three
		/// spots of one client produce six entries.
		/// </summary>
		private static List<ConflictBlock> GetOneClientConflicts( MediaPlannerComponentSettings settings, List<Phonogram> all_phonograms, 
			bool check_settings )
		{
			var result = new List<ConflictBlock>();
			if ( check_settings )
			{
				if ( !settings.OneClientConflictCheck )
				{
					return result;
				}
			}


			var list = new List<Phonogram>();
			for ( var i = 0 ; i < all_phonograms.Count ; i++ )
			{
				for ( var j = 0 ; j < all_phonograms.Count ; j++ )
				{
					if ( i == j )
					{
						continue;
					}
					var ph1 = all_phonograms[ i ];
					var ph2 = all_phonograms[ j ];
					if ( ph1.Covenantee == ph2.Covenantee )
					{
						list.Add( ph2 );
					}
				}
			}
			if ( !list.Any() )
			{
				return result;
			}
			var item = new ConflictBlock( -8, Conflicts.OneClientConflict );
			foreach ( var p in list )
			{
				item.AddToGroup( p.GetHashCode() );
			}

			result.Add( item );
			return result;
		}

		/// <summary>
		/// A count above 1 for a position yields that position's fixed-id conflict. A missing key
		/// means no spot used the position. Example: FirstInBlock mapped to 2 gives conflict -3.
		/// </summary>
		public static List<ConflictBlock> GetSpotsWithSamePositionsConflicts( Dictionary<TrailerPlacementMethod, int> position_dict )
		{
			var result = new List<ConflictBlock>();

			if ( position_dict.ContainsKey( TrailerPlacementMethod.FirstInBlock ) &&
					position_dict[ TrailerPlacementMethod.FirstInBlock ] > 1 )
			{
				result.Add( new ConflictBlock( -3, Conflicts.TwoSpotsWithFirstPositionInBlock ) );
			}
			if ( position_dict.ContainsKey( TrailerPlacementMethod.SecondInBlock ) &&
					position_dict[ TrailerPlacementMethod.SecondInBlock ] > 1 )
			{
				result.Add( new ConflictBlock( -4, Conflicts.TwoSpotsWithSecondPositionInBlock ) );
			}
			if ( position_dict.ContainsKey( TrailerPlacementMethod.ThirdInBlock ) &&
					position_dict[ TrailerPlacementMethod.ThirdInBlock ] > 1 )
			{
				result.Add( new ConflictBlock( -5, Conflicts.SeveralSpotsWithThirdPositionInBlock ) );
			}
			if ( position_dict.ContainsKey( TrailerPlacementMethod.LastInBlock ) &&
					position_dict[ TrailerPlacementMethod.LastInBlock ] > 1 )
			{
				result.Add( new ConflictBlock( -6, Conflicts.SeveralSpotsWithLastPositionInBlock ) );
			}
			return result;
		}

		private static List<ConflictBlock> GetSeveralSpotsInBlockConflicts( MediaPlannerComponentSettings settings, List<Phonogram> all_phonograms, 
			bool check_settings )
		{
			var result = new List<ConflictBlock>();
			if ( check_settings )
			{
				// With check_settings, the check runs only when the setting is DisallowAction or
				// AllowWithConflict; any other value returns an empty list.
				if ( settings.SeveralSpotsInBlock != ConflictWorkType.DisallowAction )
				{
					if ( settings.SeveralSpotsInBlock != ConflictWorkType.AllowWithConflict )
					{
						return result;
					}
				}
			}

			var list = new List<Phonogram>();

			foreach ( var ph1 in all_phonograms )
			{
				foreach ( var ph2 in all_phonograms )
				{
					if ( Equals( ph2, ph1 ) )
					{
						continue;
					}
					// Two distinct spots with equal PlanNumber and MediaPlan mark the outer spot.
					// The Contains test keeps each spot in the list once.
					if ( ph1.PlanNumber == ph2.PlanNumber && ph1.MediaPlan == ph2.MediaPlan )
					{
						if ( !list.Contains( ph1 ) )
						{
							list.Add( ph1 );
						}
					}
				}
			}
			if ( !list.Any() )
			{
				return result;
			}

			var item = new ConflictBlock( -10, Conflicts.SeveralSpotsInBlock );
			foreach ( var p in list )
			{
				item.AddToGroup( p.GetHashCode() );
			}

			result.Add( item );
			return result;
		}

		/// <summary>
		/// Any setting other than AllowWithoutConflict enables this check. It does not look at
		/// check_settings, which is not passed to it.
		/// </summary>
		public static List<ConflictBlock> GetBroadcastEqualsConflict( GridBlock block, MediaPlannerComponentSettings settings, List<Phonogram> all_phonograms )
		{
			List<ConflictBlock> result = new List<ConflictBlock>();
			if ( settings.PhonogramBroadcastNotEqualsToBlockBroadcast == ConflictWorkType.AllowWithoutConflict )
			{
				return result;
			}
			foreach ( var ph in all_phonograms )
			{
				// The check fires only when both sides have a broadcast and the ids differ. A
				// missing broadcast on either side is covered by the two checks below.
				var mismatch = ph.Broadcast != null && block.BroadcastId.HasValue && ph.Broadcast.Id != block.BroadcastId.Value;
				if ( mismatch )
				{
					result.Add( new ConflictBlock( ph.GetHashCode(), Conflicts.PhonogramBroadcastNotEqualsToBlockBroadcast ) );
				}
			}
			return result;
		}

		public static List<ConflictBlock> GetPhWithBroadcastInBlockWithoutBroadcastConflict( GridBlock block, MediaPlannerComponentSettings settings, List<Phonogram> all_phonograms )
		{
			List<ConflictBlock> result = new List<ConflictBlock>();
			if ( settings.PhWithBroadcastInBlockWithoutBroadcast == ConflictWorkType.AllowWithoutConflict )
			{
				return result;
			}
			foreach ( var ph in all_phonograms )
			{
				// This check is the case where the spot has a broadcast and the block has none.
				// The next method covers the opposite case.
				var mismatch = ph.Broadcast != null && !block.BroadcastId.HasValue;
				if ( mismatch )
				{
					result.Add( new ConflictBlock( ph.GetHashCode(), Conflicts.PhWithBroadcastInBlockWithoutBroadcast ) );
				}
			}
			return result;
		}

		public static List<ConflictBlock> GetPhWithoutBroadcastInBlockWithBroadcastConflict( GridBlock block, MediaPlannerComponentSettings settings, List<Phonogram> all_phonograms )
		{
			List<ConflictBlock> result = new List<ConflictBlock>();
			if ( settings.PhWithoutBroadcastInBlockWithBroadcast == ConflictWorkType.AllowWithoutConflict )
			{
				return result;
			}
			foreach ( var ph in all_phonograms )
			{
				var mismatch = ph.Broadcast == null && block.BroadcastId.HasValue;
				if ( mismatch )
				{
					result.Add( new ConflictBlock( ph.GetHashCode(), Conflicts.PhWithoutBroadcastInBlockWithBroadcast ) );
				}
			}
			return result;
		}

		private static List<ConflictBlock> GetLengthOverflowConflicts( MediaPlannerComponentSettings settings, int free_duration_ms, bool check_settings )
		{
			var result = new List<ConflictBlock>();

			// free_duration_ms goes negative when the block overruns. LengthOverflowCheck.Value is
			// multiplied by 1000 and used as a tolerance. Example: free -3000 with Value 2 gives
			// -1000, which is a conflict; with Value 5 it gives 2000, which is not.
			var overlow_max = settings.LengthOverflowCheck.Value * 1000;
			if ( free_duration_ms + overlow_max >= 0 )
			{
				return result;
			}

			// The threshold is tested before the Enabled flag, so Value is read even when the
			// check is disabled.
			if ( check_settings )
			{
				if ( settings.LengthOverflowCheck.Enabled )
				{
					result.Add( new ConflictBlock(-2, Conflicts.LengthOverflow ) );
				}
			}
			else
			{
				result.Add( new ConflictBlock(-2, Conflicts.LengthOverflow ) );
			}
			return result;
		}

		/// <summary>
		/// Only external inner phonograms with empty Text that are not TextPhonogram instances are
		/// checked.
		/// </summary>
		private static List<ConflictBlock> GetPhonogramFileConflicts( GridBlock block, IEnumerable<Phonogram> all_phonograms, MediaPlannerComponentSettings settings, 
			int default_frequency, bool do_closed_day, bool check_settings )
		{
			var result = new List<ConflictBlock>();

			foreach ( var phonogram in all_phonograms )
			{
				if ( phonogram.RemovedFlag )
				{
					result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.OutOfPackage ) );
					// A removed phonogram gets no file checks; the scan moves on to the next
					// phonogram.
					continue;
				}
				foreach ( var inner_item in phonogram.InnerPhonograms.Items )
				{
					if ( inner_item is ExternalPhonogram )
					{
						var ex = ( ExternalPhonogram ) inner_item;
						if ( string.IsNullOrEmpty( ex.Text ) && !( ex is TextPhonogram ))
						{
							// A default_frequency of 0 turns the frequency comparison off.
							if ( default_frequency != 0 && default_frequency != ex.Frequency )
							{
								result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.PhonogramFrequencyNotEqualsToChannelDefaultValue ) );
							}

							// If all four markers are zero, the phonogram has no cue labels set.
							var is_empty_times = ex.PhStart == 0 && ex.PhStartThis == 0 && ex.PhStartNext == 0 && ex.PhStop == 0;
							// A null FileName is treated as empty. Trimming makes a name of only
							// spaces count as absent.
							var file_name = ex.FileName != null ? ex.FileName.Trim() : string.Empty;
							// Without do_closed_day, only the presence of a file name is checked.
							// With do_closed_day, the trimmed name is tested on disk, and
							// File.Exists returns false for an empty name.
							if ( !do_closed_day )
							{
								if ( !string.IsNullOrEmpty( file_name ) & is_empty_times )
								{
									if ( check_settings )
									{
										if ( settings.PhLabelsExists )
										{
											result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.PhLabelsExists ) );
										}
									}
									else
									{
										result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.PhLabelsExists ) );
									}
								}
								if ( !string.IsNullOrEmpty( file_name ) && ex.Duration == 0 )
								{
									result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.PhonogramDurationEqualsZero ) );
								}
								if ( !string.IsNullOrEmpty( file_name ) )
								{
									// continue moves on to the next inner item of the same
									// phonogram.
									continue;
								}
								result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.FilenameAbsent ) );
								// break stops scanning this phonogram's remaining inner items. The
								// outer loop then moves to the next phonogram, so each phonogram
								// gets at most one FilenameAbsent.
								break;
							}
							var file_exists = System.IO.File.Exists( file_name );
							if ( file_exists & is_empty_times )
							{
								result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.PhLabelsExists ) );
							}
							if ( file_exists && ex.Duration == 0 )
							{
								result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.PhonogramDurationEqualsZero ) );
							}
							if ( file_exists )
							{
								continue;
							}
							result.Add( new ConflictBlock( phonogram.GetHashCode(), Conflicts.FilenameAbsent ) );
							break;
						}
					}
				}
			}
			return result;
		}
	}

	public static class SpecialClickActions
	{
		/// <summary>
		/// Both are separate instances, created once when the type is initialized.
		/// </summary>
		public static readonly storm.controls.planningGrid.ClickAction SetReleasedPhonograms = new storm.controls.planningGrid.ClickAction();
		public static readonly storm.controls.planningGrid.ClickAction SetNotReleasedPhonograms = new storm.controls.planningGrid.ClickAction();
	}
}
