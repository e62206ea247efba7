/*
 * Keeps a snapshot of a commutator's outputs, keyed by output Id, and works out what changed
 * between two snapshots. FillFromEvent rebuilds the snapshot from an event. FindDifference walks
 * this snapshot and a newer one together in sorted order and collects per-output changes.
 * ApplyDiff writes such changes back into the older snapshot. SetCalculatedStates then folds the
 * event-level abnormal text and each output's abnormal text and reserve flag into totals. A delta
 * state (nonzero DIFFERENCE) may carry only some outputs, so outputs missing from it are not
 * treated as removed, and totals are computed only for full states.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Solrovan;
using Solrovan.Events;

namespace Bribenor
{
	//-------------------------------------------------------------------------
	internal class OutState
	{
		//-------------------------------------------------------------------
		public Solrovan.ManagedPlugins.BRIBENOR.OutInfoStruct Info ;
		//-------------------------------------------------------------------
		public OutState( IValueContainer ch_node )	{ Info = new Solrovan.ManagedPlugins.BRIBENOR.OutInfoStruct(ch_node); }
		//-------------------------------------------------------------------
		public bool Differs(OutState other)
		{
			// Only these three fields count as a change, so a change to any other field of Info,
			// such as Name, is not reported.
			return Info.Abnormal != other.Info.Abnormal
			||     Info.SrcRtpn  != other.Info.SrcRtpn
			||     Info.Reserve  != other.Info.Reserve
			;
		}
	}
	//-------------------------------------------------------------------
	internal class CommStateDiffType
	{
		/// <summary>
		/// Keyed by the diff's Name, so each output Id can appear at most once in the collection.
		/// </summary>
		public DiffCollection<string,OutState> OutDiffs = new DiffCollection<string,OutState>() ;
	}
	//-------------------------------------------------------------------
	internal class CommutatorStateType
	{
		//-------------------------------------------------------------------
		public bool FullState { get { return ! DeltaState ; } }
		//-------------------------------------------------------------------
		private string _Abnormal = "" ;
		//-------------------------------------------------------------------
		public bool DeltaState = true ;
		//-------------------------------------------------------------------
		private SortedDictionary<string,OutState> OutputsState 
			= new SortedDictionary<string,OutState> () ;
		//-------------------------------------------------------------------
		public void FillFromEvent(IEvent evt)
		{
			//-------------------------------------------------------------------
			OutputsState.Clear() ;
			//-------------------------------------------------------------------
			_Abnormal = (evt.GetValue("Abnormal") ?? "").ToString();
			//-------------------------------------------------------------------
			foreach (IValueContainer each_ch in evt) 
			{
				// Each child container of the event becomes one output entry.
				OutState st = new OutState(each_ch) ;
				// SortedDictionary.Add throws on a repeated Id, so a duplicate in the event aborts
				// the fill and leaves only the outputs added before it.
				OutputsState.Add( st.Info.Id, st );
			}
			//-------------------------------------------------------------------
			DeltaState = Convert.ToInt32(evt.GetValue("DIFFERENCE") ?? 0) != 0 ;
		}
		//-------------------------------------------------------------------
		public CommStateDiffType FindDifference(CommutatorStateType new_state)
		{
			//-------------------------------------------------------------------
			CommStateDiffType diff = new CommStateDiffType() ;
			//-------------------------------------------------------------------
			Iter<KeyValuePair<string,OutState>> iter_this
				= new Iter<KeyValuePair<string,OutState>>(OutputsState.GetEnumerator());
			//-------------------------------------------------------------------
			Iter<KeyValuePair<string,OutState>> iter_other
				= new Iter<KeyValuePair<string,OutState>>(new_state.OutputsState.GetEnumerator());
			//-------------------------------------------------------------------
			while (iter_this.Valid && iter_other.Valid) {
				//-------------------------------------------------------------------
				OutState this_val = iter_this.Value.Value ;
				// This is a merge of two sorted sequences. For example, with old Ids {A,B,D} and
				// new Ids {B,C,D}: A<B makes A a removal; B=B is compared; D>C makes C an
				// addition; D=D is compared.
				OutState other_val = iter_other.Value.Value ;
				//-------------------------------------------------------------------
				int res = OutputsState.Comparer.Compare( this_val.Info.Id, other_val.Info.Id ) ;
				//-------------------------------------------------------------------
				if (res == 0) {
					//-------------------------------------------------------------------
					iter_this.Next() ;
					// Both values were captured above, so advancing first does not affect the
					// comparison that follows.
					iter_other.Next() ;
					//-------------------------------------------------------------------
					if ( this_val.Differs( other_val ) )
					{
						// Previous is the object stored in this snapshot's dictionary, which lets
						// ApplyDiff update it in place.
						diff.OutDiffs.Add( new Diff<string,OutState>( this_val.Info.Id, this_val, other_val ) );
					}
					//-------------------------------------------------------------------
				}
				else if (res < 0) 
				{ //удалено, если новое состояние
					//-------------------------------------------------------------------
					if (new_state.FullState) {
						// Removals are reported only against a full state, because a delta state
						// simply omits unchanged outputs.
						diff.OutDiffs.Add( new Diff<string,OutState>( this_val.Info.Id, this_val, null ) ) ;
					}
					//-------------------------------------------------------------------
					iter_this.Next() ;
				} 
				else if (res > 0) 
				{ //новый объект
					//-------------------------------------------------------------------
					diff.OutDiffs.Add( new Diff<string,OutState>( other_val.Info.Id, null, other_val ) ) ;
					//-------------------------------------------------------------------
					iter_other.Next() ;
				}
			}
			//-------------------------------------------------------------------
			//для полного состояния - обрабатываем оставшееся
			if (new_state.FullState) {
				// After one side runs out, the rest of the old side are removals, again only for
				// a full state; the rest of the new side are additions for any state.
				while (iter_this.Valid) {
					// Removal entries carry the old state so that the log can still show which
					// output went away.
					diff.OutDiffs.Add( new Diff<string,OutState>( iter_this.Value.Value.Info.Id, iter_this.Value.Value, null ) ) ;
					// Moves on after each removal until the old sequence is exhausted.
					iter_this.Next() ;
				}
			}
			// Any new Ids left after the old side runs out are additions for either kind of state.
			while (iter_other.Valid) {
				// Additions carry a null Previous, which is how ApplyDiff and the log tell them
				// from changes.
				diff.OutDiffs.Add( new Diff<string,OutState>( iter_other.Value.Value.Info.Id, null, iter_other.Value.Value ) ) ;
				// Advances until the new sequence is exhausted.
				iter_other.Next() ;
			}
			//-------------------------------------------------------------------
			return diff ;
		}
		//-------------------------------------------------------------------
		public void ApplyDiff(CommStateDiffType diff)
		{
			//-------------------------------------------------------------------
			DeltaState = false ;
			//-------------------------------------------------------------------
			foreach (var itm in diff.OutDiffs) {
				// Both sides set means a change: Previous is the stored object, so copying Info
				// updates the entry without re-keying the dictionary.
				if (itm.New != null && itm.Previous != null ) { //изменение состояния
					itm.Previous.Info = itm.New.Info ;
				}
				else if (itm.Previous == null) { //добавление объекта
					// Add throws if the Id is already present, so additions must come from a diff
					// against this same snapshot.
					OutputsState.Add( itm.Name, itm.New ) ;
				}
				else if (itm.New == null) { //удаление объекта
					// Remove does nothing if the Id is already absent.
					OutputsState.Remove( itm.Name ) ;
				}
			}
			//-------------------------------------------------------------------
		}
		//-------------------------------------------------------------------
		private string _TotalAbnormal = "" ; //объединенная строка общей аварии
		/// <summary>
		/// Set when at least one output has Reserve set.
		/// </summary>
		private bool _TotalReserve = false ; //общий резерв
		//-------------------------------------------------------------------
		public void SetCalculatedStates()
		{
			// Delta states skip recalculation, so the totals keep their previous values; ApplyDiff
			// clears DeltaState, which lets the totals be recalculated afterwards.
			if (! FullState) return ;
			// Reset on every run so that totals never carry over from earlier snapshots.
			_TotalReserve = false ;
			//-------------------------------------------------------------------
			_TotalAbnormal = _Abnormal ;
			//-------------------------------------------------------------------
			foreach (var itm in OutputsState) {
				//-------------------------------------------------------------------
				//errors
				if ( itm.Value.Info.IsAbnormal ) {
					// The pieces are joined by newlines. With event text X and abnormal outputs Y
					// and Z, the total is X, then Y, then Z; with empty event text, Y comes first
					// with no leading newline.
					if ( !string.IsNullOrEmpty(_TotalAbnormal) ) _TotalAbnormal += "\n" ;
					// The test uses IsAbnormal, but the text that is appended is the Abnormal
					// string.
					_TotalAbnormal += itm.Value.Info.Abnormal ; 
				}
				//-------------------------------------------------------------------
				//reserves
				if (itm.Value.Info.Reserve) _TotalReserve = true ;
			}
		}
		//-------------------------------------------------------------------
		public bool IsTotalAbnormal { get { return ! string.IsNullOrEmpty(_TotalAbnormal) ; } }
		//-------------------------------------------------------------------
		public string TotalAbnormal { get { return _TotalAbnormal ; } }
		//-------------------------------------------------------------------
		public bool TotalReserve { get { return _TotalReserve ; } }
	}
}
