/*
 * Shows, for each planned mediaplan position in a date range, how many players should play it and
 * how many plays the history records. FillMediaplanLinks loads the player, profile and mediaplan
 * link tables in parallel and resolves profile inheritance into player and mediaplan sets. It then
 * loads positions and spots for all mediaplans found, while play history for the same range loads
 * in the background. The grid runs in virtual mode: UpdateDataGridCellsCount sets the row count
 * from _plannedItems, and OnCellValueNeeded reads each cell from the shared fields. Changing the
 * filter reruns the same load-then-recount sequence.
 */
namespace MediaPlanner.Forms {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows.Forms;

	using MediaPlanner.ObjectModel;


	internal partial class AdvancedPlayHistory : Form {
		/// <summary>
		/// One row of the direct player-to-mediaplan link table.
		/// </summary>
		private class PlayerVsMediaplan {
			public int Id;
			public int PlayerId;
			public int MediaplanId;
			public Int64 Stamp;
		}

		/// <summary>
		/// One row of the player-to-profile link table; a player gets the mediaplans of each
		/// profile it is linked to.
		/// </summary>
		private class PlayerVsPlayerProfile {
			public int Id;
			public int PlayerId;
			public int PlayerProfileId;
			public Int64 Stamp;
		}

		/// <summary>
		/// One row of the profile-to-mediaplan link table.
		/// </summary>
		private class PlayerProfileVsMediaplan {
			public int Id;
			public int PlayerProfileId;
			public int MediaplanId;
			public Int64 Stamp;
		}

		/// <summary>
		/// A player profile; PathToRootId holds ancestor profile ids separated by backslashes,
		/// which FillMediaplanLinks reads to pass mediaplans down the profile tree.
		/// </summary>
		private class PlayerProfile {
			public int Id;
			public String Name;
			public String PathToRootId;
			public Int64 Stamp;
		}

		/// <summary>
		/// A grid row: a planned position paired with the spot matched to it by mediaplan and plan
		/// number, or null when none matches.
		/// </summary>
		private class PlannedPosition {
			public Position Position;
			public Phonogram Spot;
		}

		/// <summary>
		/// A play-history row; the query returns only rows whose phonogram, player and position ids
		/// are set.
		/// </summary>
		private class SpotHistory {
			public Int32 Id;
			public Int32? PhId;
			public Int32? ScheduleId;
			public Int32? PositionId;
			public Int32? PlayerId;
			public DateTime PlayTime;
		}

		private MediaPlannerControl _component;
		/// <summary>
		/// Date range shared with PlayHistoryFilter; From and To bound both the planned positions
		/// and the play history.
		/// </summary>
		private PlayHistoryFilterData _filter = new PlayHistoryFilterData();
		/// <summary>
		/// Backing list for the virtual grid; row index N shows element N.
		/// </summary>
		private List<PlannedPosition> _plannedItems = new List<PlannedPosition>();
		/// <summary>
		/// Play-history rows keyed by position id; the list length is the real play count shown.
		/// </summary>
		private Dictionary<Int32, List<SpotHistory>> _playHistory = new Dictionary<int, List<SpotHistory>>();
		private Dictionary<Int32, SortedSet<Int32>> _playerVsMediaplansTree = new Dictionary<int, SortedSet<int>>();
		/// <summary>
		/// Maps a mediaplan id to the distinct player ids that should play it, through direct links
		/// or profiles; the set size is the planned play count.
		/// </summary>
		private Dictionary<Int32, SortedSet<Int32>> _mediaplanVsPlayersTree = new Dictionary<int, SortedSet<int>>();

		public AdvancedPlayHistory(MediaPlannerControl component) {
			this.InitializeComponent();

			this._component = component;

			// Links must be filled before the row count is set, because setting RowCount makes the
			// grid request cell values from _plannedItems.
			this.FillMediaplanLinks();

			this.UpdateDataGridCellsCount();
		}

		private void filterButton_Click(object sender, EventArgs e) {
			PlayHistoryFilter form = new PlayHistoryFilter(this._filter);
			// On cancel the previous filter and loaded data stay as they are.
			if (form.ShowDialog() == DialogResult.Cancel) {
				return;
			}

			// The dialog edits the instance it was given, so this is the same object with From and
			// To updated; the data is then reloaded for the new range.
			this._filter = form.Filter;
			this.FillMediaplanLinks();

			this.UpdateDataGridCellsCount();
		}

		private void FillMediaplanLinks() {
			#region Load data
			// History loads at the same time as the link tables and is awaited only at the end of
			// the method, so _playHistory must not be read before then.
			Task histTask = Task.Run(() => {
				this._playHistory = this.GetSpotPlayHistory(this._filter.From, this._filter.To);
			});

			List<PlayerVsMediaplan> player_vs_mediaplans = new List<PlayerVsMediaplan>();
			List<PlayerVsPlayerProfile> player_vs_player_profiles = new List<PlayerVsPlayerProfile>();
			List<PlayerProfileVsMediaplan> player_profile_vs_mediaplans = new List<PlayerProfileVsMediaplan>();
			List<PlayerProfile> player_profiles = new List<PlayerProfile>();

			// Each task fills its own list, so no list is written by two threads.
			Task pvmTask = Task.Run(() => { this.FillPlayerVsMediaplanArray(player_vs_mediaplans); });
			Task pvppTask = Task.Run(() => { this.FillPlayerVsPlayerProfileArray(player_vs_player_profiles); });
			Task ppvmTask = Task.Run(() => { this.FillPlayerProfileVsMediaplanArray(player_profile_vs_mediaplans); });
			Task ppTask = Task.Run(() => { this.FillPlayerProfileArray(player_profiles); });

			// Blocks the calling thread until all four link tables are loaded, because the link
			// building below needs all of them.
			Task.WaitAll(new Task[] { pvmTask, pvppTask, ppvmTask, ppTask });
			#endregion

			#region Fill links
			SortedSet<Int32> total_mediaplans = new SortedSet<int>();
			Dictionary<Int32, SortedSet<Int32>> playerprofile_vs_mediaplan_tree = new Dictionary<int, SortedSet<int>>();
			Dictionary<Int32, SortedSet<Int32>> playervs_mediaplans_tree = new Dictionary<int, SortedSet<int>>();
			Dictionary<Int32, SortedSet<Int32>> mediaplan_vs_players_tree = new Dictionary<int, SortedSet<int>>();
			// For each profile, a relation matches when it belongs to the profile itself or to any
			// ancestor in its path, so mediaplans assigned higher in the tree apply to
			// descendants. Example: PathToRootId "1\3" splits into ["1","3"], so relations for
			// profiles 1 and 3 count as well as those for the profile's own id.
			foreach (PlayerProfile player_profile in player_profiles) {
				List<String> path_to_root = new List<string>();
				if (!String.IsNullOrEmpty(player_profile.PathToRootId)) {
					path_to_root = player_profile.PathToRootId.Split('\\').ToList();
				}

				foreach (PlayerProfileVsMediaplan relation in player_profile_vs_mediaplans) {
					// Mediaplan ids from profile relations enter total_mediaplans only inside this
					// loop, so with no profiles loaded only direct player links contribute.
					total_mediaplans.Add(relation.MediaplanId);

					Int32 pp_id = relation.PlayerProfileId;
					if (pp_id == player_profile.Id || path_to_root.Exists(x => Convert.ToInt32(x) == pp_id)) {
						if (!playerprofile_vs_mediaplan_tree.ContainsKey(player_profile.Id)) {
							playerprofile_vs_mediaplan_tree.Add(player_profile.Id, new SortedSet<int>());
						}

						playerprofile_vs_mediaplan_tree[player_profile.Id].Add(relation.MediaplanId);
					}
				}

				// Every player linked to this profile gets the profile's matched mediaplans,
				// recorded in both directions; the sorted sets drop duplicates when a mediaplan
				// arrives from several profiles or from a direct link.
				foreach (PlayerVsPlayerProfile pvpp in player_vs_player_profiles) {
					if (pvpp.PlayerProfileId != player_profile.Id) {
						continue;
					}

					foreach (PlayerProfileVsMediaplan ppvm in player_profile_vs_mediaplans) {
						Int32 pp_id = ppvm.PlayerProfileId;
						if (pp_id == player_profile.Id || path_to_root.Exists(x => Convert.ToInt32(x) == pp_id)) {
							if (!playervs_mediaplans_tree.ContainsKey(pvpp.PlayerId)) {
								playervs_mediaplans_tree.Add(pvpp.PlayerId, new SortedSet<int>());
							}

							if (!mediaplan_vs_players_tree.ContainsKey(ppvm.MediaplanId)) {
								mediaplan_vs_players_tree.Add(ppvm.MediaplanId, new SortedSet<int>());
							}

							playervs_mediaplans_tree[pvpp.PlayerId].Add(ppvm.MediaplanId);
							mediaplan_vs_players_tree[ppvm.MediaplanId].Add(pvpp.PlayerId);
						}
					}
				}
			}

			// Direct player-to-mediaplan links are added on top of the inherited ones.
			foreach (PlayerVsMediaplan pvm in player_vs_mediaplans) {
				total_mediaplans.Add(pvm.MediaplanId);

				if (!playervs_mediaplans_tree.ContainsKey(pvm.PlayerId)) {
					playervs_mediaplans_tree.Add(pvm.PlayerId, new SortedSet<int>());
				}

				if (!mediaplan_vs_players_tree.ContainsKey(pvm.MediaplanId)) {
					mediaplan_vs_players_tree.Add(pvm.MediaplanId, new SortedSet<int>());
				}

				playervs_mediaplans_tree[pvm.PlayerId].Add(pvm.MediaplanId);
				mediaplan_vs_players_tree[pvm.MediaplanId].Add(pvm.PlayerId);
			}

			// The fields are replaced, not merged, so links from an earlier filter run do not
			// remain.
			this._playerVsMediaplansTree = playervs_mediaplans_tree;
			this._mediaplanVsPlayersTree = mediaplan_vs_players_tree;
			#endregion

			#region Load spot and position
			// Positions for every mediaplan found are loaded for the filter range and wrapped
			// without a spot; _plannedItems is replaced inside the task.
			Task positionTask = Task.Run(() => this._plannedItems = this._component.DataAccessor.GetBasePositionsByMediaplans(total_mediaplans.ToList(), this._filter.From, this._filter.To).Select(x => new PlannedPosition { Position = x }).ToList());

			List<Phonogram> mediapan_phs = new List<Phonogram>();
			// Spots for the same mediaplans load in parallel with the positions.
			Task phonogramTask = Task.Run(() => {
				mediapan_phs = this._component.DataAccessor.GetSimpleSpotsByMediaplans(total_mediaplans.ToList());
			});

			Task.WaitAll(new Task[] { positionTask, phonogramTask});

			// Each position takes the first spot with the same mediaplan id and plan number; with
			// no match Spot stays null and the SpotName cell stays empty.
			foreach (PlannedPosition planned_spot in this._plannedItems) {
				planned_spot.Spot = mediapan_phs.FirstOrDefault(x => x.MediaPlan.Id == planned_spot.Position.MediaPlan.Id && x.PlanNumber == planned_spot.Position.PlanNumber);
			}
			#endregion

			// Makes sure _playHistory holds the new range before the caller resets the row count.
			histTask.Wait();
		}

		private void FillPlayerVsMediaplanArray(List<PlayerVsMediaplan> player_vs_mediaplans) {
			// Stamp is cast to bigint as stamp2 so it can be read as Int64; all four link loaders
			// use the same pattern.
			DataTable t = this._component.DataAccessor.Select("select *, CAST(stamp as bigint) as stamp2 from dmdb_Player_MediaPlan");
			foreach (DataRow row in t.Rows) {
				PlayerVsMediaplan relation = new PlayerVsMediaplan();
				relation.Id = (int)row["id"];
				relation.PlayerId = (int)row["playerId"];
				relation.MediaplanId = (int)row["mediaPlanId"];
				relation.Stamp = (Int64)row["stamp2"];

				player_vs_mediaplans.Add(relation);
			}
		}

		private void FillPlayerVsPlayerProfileArray(List<PlayerVsPlayerProfile> player_vs_player_profiles) {
			DataTable t = this._component.DataAccessor.Select("select *, CAST(stamp as bigint) as stamp2 from dmdb_Player_PlayerProfile");
			foreach (DataRow row in t.Rows) {
				PlayerVsPlayerProfile relation = new PlayerVsPlayerProfile();
				relation.Id = (int)row["id"];
				relation.PlayerId = (int)row["playerId"];
				relation.PlayerProfileId = (int)row["playerProfileId"];
				relation.Stamp = (Int64)row["stamp2"];

				player_vs_player_profiles.Add(relation);
			}
		}

		private void FillPlayerProfileVsMediaplanArray(List<PlayerProfileVsMediaplan> player_profile_vs_mediaplans) {
			DataTable t = this._component.DataAccessor.Select("select *, CAST(stamp as bigint) as stamp2 from dmdb_PlayerProfile_MediaPlan");
			foreach (DataRow row in t.Rows) {
				PlayerProfileVsMediaplan relation = new PlayerProfileVsMediaplan();
				relation.Id = (int)row["id"];
				relation.PlayerProfileId = (int)row["playerProfileId"];
				relation.MediaplanId = (int)row["mediaPlanId"];
				relation.Stamp = (Int64)row["stamp2"];

				player_profile_vs_mediaplans.Add(relation);
			}
		}

		private void FillPlayerProfileArray(List<PlayerProfile> player_profiles) {
			Dictionary<String, Object> parameters = new Dictionary<String, Object>();
			DataTable d = this._component.DataAccessor.Select("select *, CAST(stamp as bigint) as stamp2 from dmdb_PlayerProfiles");
			foreach (DataRow row in d.Rows) {
				PlayerProfile profile = new PlayerProfile();
				profile.Id = (int)row["id"];
				profile.Name = (string)row["name"];
				profile.PathToRootId = (string)row["pathToRootId"];
				profile.Stamp = (Int64)row["stamp2"];

				player_profiles.Add(profile);
			}
		}

		/// <summary>
		/// Returns play-history rows with begin ≤ PlayTime &lt; end, grouped by position id; a
		/// position with no plays has no key.
		/// </summary>
		private Dictionary<Int32, List<SpotHistory>> GetSpotPlayHistory(DateTime begin, DateTime end) {
			Dictionary<String, Object> parameters = new Dictionary<String, Object>();
			parameters["begDate"] = begin;
			parameters["endDate"] = end;

			Dictionary<Int32, List<SpotHistory>> dic = new Dictionary<Int32, List<SpotHistory>>();

			DataTable table = this._component.DataAccessor.Select(@"SELECT id, ph_id, sch_id, mp_pos_id, PlayTime, playerId from PH_PLAY_HISTORY where PlayTime >= @begDate and PlayTime < @endDate and ph_id is not null and playerId is not null and mp_pos_id is not null", parameters);
			foreach (DataRow row in table.Rows) {
				SpotHistory sh = new SpotHistory {
					Id = (Int32)row["id"],
					PhId = row.IsNull("ph_id") ? default(Int32?) : (Int32)row["ph_id"],
					ScheduleId = row.IsNull("sch_id") ? default(Int32?) : (Int32)row["sch_id"],
					PositionId = row.IsNull("mp_pos_id") ? default(Int32?) : (Int32)row["mp_pos_id"],
					PlayTime = (DateTime)row["PlayTime"],
					PlayerId = row.IsNull("playerId") ? default(Int32?) : (Int32)row["playerId"]
				};

				// Given the query's not-null filter on mp_pos_id, every row passes this check.
				if (sh.PositionId.HasValue) {
					if (!dic.ContainsKey(sh.PositionId.Value)) {
						dic[sh.PositionId.Value] = new List<SpotHistory>();
					}
					dic[sh.PositionId.Value].Add(sh);
				}
			}

			return dic;
		}

		private void UpdateDataGridCellsCount() {
			// Setting RowCount in virtual mode makes the grid request its values again through
			// OnCellValueNeeded.
			this.playHistoryGridView.RowCount = this._plannedItems.Count;
		}

		private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
			// Header cells arrive with a negative row index, and a repaint can ask for a row
			// beyond the current list, so both cases are ignored.
			if (e.RowIndex < 0) {
				return;
			}

			if (this._plannedItems.Count <= e.RowIndex) {
				return;
			}

			PlannedPosition planned_item = this._plannedItems[e.RowIndex];
			if (planned_item == null) {
				return;
			}

			// Columns are matched by their designer Name, so a column whose name matches no case
			// keeps an empty cell.
			switch (this.playHistoryGridView.Columns[e.ColumnIndex].Name) {
				case "MediaplanName":
					e.Value = planned_item.Position.MediaPlan.Name;
					break;

				case "SpotName":
					if (planned_item.Spot != null) {
						e.Value = planned_item.Spot.Text;
					}
					break;

				case "PlannedPlayDateTime":
					e.Value = planned_item.Position.PlannedPlayDateTime.ToString();
					break;

				case "PlannedPlayCount":
					// Counts distinct players linked to the mediaplan, not scheduled plays; a
					// mediaplan with no links shows 0.
					bool has_record_in_tree = this._mediaplanVsPlayersTree.ContainsKey(planned_item.Position.MediaPlan.Id);
					e.Value = has_record_in_tree ? this._mediaplanVsPlayersTree[planned_item.Position.MediaPlan.Id].Count.ToString() : "0";
					break;

				case "RealPlayCount":
					// Counts history rows for this exact position id within the filter range; for
					// example, three rows with mp_pos_id equal to the position id show "3".
					bool has_record_in_hist = this._playHistory.ContainsKey(planned_item.Position.Id);
					e.Value = has_record_in_hist ? this._playHistory[planned_item.Position.Id].Count.ToString() : "0";
					break;
			}
		}
	}
}
