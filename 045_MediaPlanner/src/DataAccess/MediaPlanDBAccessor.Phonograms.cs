/*
 * Reads and writes phonogram rows (spots) in the phonograms table, including sponsoring spots,
 * whose header row has inner rows linked to it by parent_id, replacement spots, and attribute
 * values from the attribute tables. On load, GetPhonograms and the single-spot getters run a query
 * and pass the rows to a converter, and TableToSponsoringSpots builds header objects before it
 * attaches child rows to them, so rows must arrive with each header before its children. On save,
 * UpdatePhonogram deletes removed items, then writes the header, then its inner items, then any
 * replacement spots, so children can take the header's new id as parent_id. The attribute loaders
 * group values by media plan and plan number and hand each list to the matching phonogram.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MediaPlanner.ObjectModel;
using System.Windows.Forms;
using Solrovan;
using System.Data;
using Wintellect.PowerCollections;

namespace MediaPlanner.DataAccess
{
	public partial class MediaPlanDBAccessor : IDisposable
	{
		/// <summary>
		/// Turns rows into sponsoring spots. A row is a header when plan_number &gt;= 0 and
		/// parent_id is null, and it becomes a child otherwise. Children are attached only to a
		/// header already in the list, so a child that comes before its header, or a row with a
		/// negative plan number and no parent, is dropped. For example, a row with plan_number -2
		/// and parent_id null goes to the child branch, finds no parent and is skipped.
		/// </summary>
		private List<ObjectModel.Phonogram> TableToSponsoringSpots(DataTable dt, string attrPredicate, bool isReplacement)
		{
			List<ObjectModel.Phonogram> phonogramsArray = new List<ObjectModel.Phonogram>();
			// Ids of show-type spots that had no physical ph_id. They are converted in memory and
			// then written back in one update after the loop. The set keeps each id once.
			Wintellect.PowerCollections.Set<Int32> broadcastPlanFixedSet = new Wintellect.PowerCollections.Set<int>();
			// The broadcast list is fetched once per call and searched for each row.
			var broadcasts = BroadcastUtils.GetBroadcasts();

			foreach (DataRow r in dt.Rows)
			{
				Int32 phonogram_id = (Int32)r["id"];
				Int16 plan_number = (Int16)r["plan_number"];
				Int32? mediaplan_id = !r.IsNull("mediaplan_id") ? (Int32?)r["mediaplan_id"] : null;
				Int32? parentId = r["parent_id"] != DBNull.Value ? (Int32?)r["parent_id"] : null;

				// With isReplacement false, a header with plan_number 0 is skipped. Single-spot
				// loads pass true so that such a row is still returned.
				if (isReplacement || plan_number != 0 || parentId != null)
				{ // только основные ролики для выборки; в случае выборки ролика замены выбираем всё
					if (plan_number >= 0 && parentId == null)
					{
						ObjectModel.Phonogram phonogram = new ObjectModel.Phonogram(this.component);

						phonogram.Id = phonogram_id;

						phonogram.MediaPlan = mediaplan_id.HasValue ? GetMediaPlan(mediaplan_id.Value, true) :
							null;

						phonogram.PlanNumber = plan_number;

						if (r["covenantee_id"] == DBNull.Value)
						{
							phonogram.CovenanteeID = null;
						}
						else
						{
							Int32 coventeeId = (int) r["covenantee_id"];
							phonogram.Covenantee = GetCovenantee(coventeeId);
							phonogram.CovenanteeID = coventeeId;
						}

						// The stored type number is mapped through the component's list of spot
						// show types.
						phonogram.Type =
							ObjectModel.SpotShowTypeExt.GetCustomSpotShowType(component.SpotShowTypes,
								Convert.ToInt32(r["type"]));
						// A show spot needs a physical phonogram. Without ph_id it is logged as an
						// error and retyped as a sponsoring spot, so the text rule below applies
						// to it.
						if ((phonogram.Type.IsShowSpot() && r["ph_id"] == DBNull.Value))
						{
							component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR,
								string.Format("Ошибка в БД: ролику {0}, имеющему тип 'Прокат ролика', не назначен физический ролик." +
										  "Преобразован в тип 'Спонсорский прокат'", phonogram.Id));
							broadcastPlanFixedSet.Add(phonogram.Id);
							phonogram.Type =
							ObjectModel.SpotShowTypeExt.GetCustomSpotShowType(component.SpotShowTypes,
								Convert.ToInt32(SpotType.SponsoringSpot));
						}
						// Only sponsoring templates keep the row's text. Every other type gets an
						// empty string.
						phonogram.Text = (phonogram.Type.Template == SpotType.SponsoringSpot && !r.IsNull("text")) ?
										(String)r["text"] : String.Empty;

						// A spot with no media plan is counted under plan id 0. The last argument
						// is 1 only when the plan status is Reserved or higher.
						phonogram.SpotsCount = GetSpotsCount(phonogram.MediaPlan != null ? phonogram.MediaPlan.Id : 0,
							phonogram.PlanNumber, (phonogram.MediaPlan != null ? phonogram.MediaPlan.Status >= MediaPlanStatus.Reserved : false) ? 1 : 0);

						// Replacement spots are loaded per header, after MediaPlan and PlanNumber
						// are set.
						phonogram.SubstSpots = GetReplacementSpots(phonogram);

						// When the column is null, the placement method defaults to
						// BeforeFirstProductAfterLastProduct.
						phonogram.PlacementMethod = (!r.IsNull("placement_method")) ?
							(TrailerPlacementMethod)r["placement_method"] : TrailerPlacementMethod.BeforeFirstProductAfterLastProduct;
						if (!r.IsNull("broadcast_id"))
						{
							int broadcast_id = (int)r["broadcast_id"];
							// An id that is not in the broadcast list leaves Broadcast null.
							phonogram.Broadcast = broadcasts.FirstOrDefault(x => x.Id == broadcast_id);
						}
						phonogramsArray.Add(phonogram);
					}
					else
					{
						// The parent is looked up only among headers built so far. A null parentId
						// never matches, so the row is left out.
						ObjectModel.Phonogram phonogram = phonogramsArray.Find(
							delegate (ObjectModel.Phonogram existSpot)
							{
								return parentId.HasValue && existSpot.Id == parentId.Value;
							});

						if (phonogram != null)
						{
							ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem refItem =
								new ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem();
							// The as-cast turns DBNull into null, so a row without ph_id becomes a
							// text item.
							Int32? phId = r["ph_id"] as Int32?;
							if (phId != null)
							{
								refItem.Value = GetExternalPhonogram(phId.Value);
								refItem.PhId = phId.Value;
							}
							else
							{
								// A text-only item with a null duration gets a duration of 0.
								refItem.Value = new ObjectModel.TextPhonogram()
								{
									Text = r["text"] as String,
									Duration = !r.IsNull("duration") ? Convert.ToInt32(r["duration"]) : 0
								};
							}

							refItem.Id = phonogram_id;
							// plan_number_pos orders the item inside its header.
							refItem.Number = Convert.ToInt16(r["plan_number_pos"]);

							phonogram.InnerPhonograms.Add(refItem);
						}
					}
				}
			}

			// For example, fixed ids 5 and 9 give the filter "id IN (5, 9)". The stored type and
			// template_type become sponsoring, and the stored text is cleared.
			if (broadcastPlanFixedSet.Count > 0)
			{
				List<string> listPlanFixedSet = new List<string>();
				foreach (Int32 entry in broadcastPlanFixedSet)
				{
					listPlanFixedSet.Add(entry.ToString());
				}
				var updateParams = new Dictionary<string, object>();
				updateParams["type"] = Convert.ToInt32(SpotType.SponsoringSpot);
				updateParams["template_type"] = Convert.ToInt32(SpotType.SponsoringSpot);
				updateParams["text"] = "";

				ExecuteUpdateQuery(PhonogramsTable, "id IN (" + string.Join(", ", listPlanFixedSet.ToArray()) + ")", updateParams);
			}


			// Attributes are attached only after all headers exist, because they are matched by
			// media plan and plan number.
			GetPhonogramsAtrributes(attrPredicate, phonogramsArray);
			ClearCovenanteeCache();
			return phonogramsArray;
		}

		/// <summary>
		/// Loads a plan's spots in two passes. Rows with template_type other than 1 go through
		/// TableToPhonograms, and rows with template_type 1 go through TableToSponsoringSpots. The
		/// two lists are merged and sorted with PhonogramItemComparer.
		/// </summary>
		public List<ObjectModel.Phonogram> GetPhonograms(ObjectModel.MediaPlan mediaPlan)
		{
			// Ordering by plan_number_pos puts each sponsoring header, saved at position 0, ahead
			// of its inner rows, which the converter depends on.
			string query = string.Format(
				"SELECT * FROM {0} WHERE mediaplan_id = {1} and template_type <> 1 ORDER BY plan_number, plan_number_pos",
				PhonogramsTable, mediaPlan == null ? DBNull.Value : (Object)mediaPlan.Id);
			DataTable dt = Select(query);
			// The predicate is inserted into the attribute query, where it filters the aliased
			// phonogram table.
			var phonograms = TableToPhonograms(dt, string.Format("mediaplan_id = {0}", mediaPlan.Id), false);
			query = string.Format(
				"SELECT * FROM {0} WHERE mediaplan_id = {1} and template_type = 1 ORDER BY plan_number_pos",
				PhonogramsTable, mediaPlan == null ? DBNull.Value : (Object)mediaPlan.Id);
			dt = Select(query);
			var spons_phonograms = TableToSponsoringSpots(dt, string.Format("mediaplan_id = {0}", mediaPlan.Id), false);
			phonograms.AddRange(spons_phonograms);

			phonograms.Sort(new PhonogramItemComparer());
			return phonograms;
		}

		/// <summary>
		/// Loads every row of the listed plans, with no template filter and in replacement mode, so
		/// headers numbered 0 are included. The ids are joined into the IN list as they are.
		/// </summary>
		public List<ObjectModel.Phonogram> GetSimpleSpotsByMediaplans(List<int> mediaplan_ids)
		{
			var sqlquery = string.Format("SELECT * FROM {0} WHERE mediaplan_id in ({1})",
				PhonogramsTable, string.Join(",", mediaplan_ids.ToArray()));
			DataTable res = Select(sqlquery);
			return TableToPhonograms(res, string.Empty, true);
		}
		/// <summary>
		/// Returns the first converted spot for this id, or null when the converter yields nothing.
		/// </summary>
		public ObjectModel.Phonogram GetSimpleSpot(int spotId)
		{
			var sqlquery = string.Format("SELECT * FROM {0} WHERE id = {1} ORDER BY plan_number, plan_number_pos",
				PhonogramsTable, spotId);

			DataTable res = Select(sqlquery);
			// The predicate uses the alias p because it is inserted into the attribute query's
			// WHERE clause.
			var items = TableToPhonograms(res, string.Format("p.id = {0}", spotId), true);
			if (items.Count == 0)
				return null;
			return items[0];
		}

		/// <summary>
		/// Loads one sponsoring header by id. The query returns only that row, so its inner rows
		/// cannot be attached by the converter and are read by a second query on parent_id. If the
		/// row itself has a parent or a negative plan number, the converter drops it and the method
		/// returns null.
		/// </summary>
		private ObjectModel.Phonogram GetSponsoringSpot(int spotId)
		{
			var sqlquery = string.Format("SELECT * FROM {0} WHERE id = {1} ORDER BY plan_number_pos",
					PhonogramsTable, spotId);

			DataTable res = Select(sqlquery);
			var items = TableToSponsoringSpots(res, string.Format("p.id = {0}", spotId), true);
			if (items.Count == 0)
				return null;
			var phonogram = items[0];

			// Children are read in position order, so InnerPhonograms receives them in that order.
			sqlquery = string.Format("SELECT id, ph_id, text, duration, plan_number_pos " +
				" FROM {0} WHERE parent_id = {1} ORDER BY plan_number_pos", PhonogramsTable, phonogram.Id);

			var tableinner = Select(sqlquery);
			foreach (DataRow r in tableinner.Rows)
			{
				ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem refItem =
									new ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem();
				refItem.Id = (Int32)r["id"];
				refItem.Number = (Int16)r["plan_number_pos"];
				// DBNull in ph_id gives null here, so the child is built as a text item.
				Int32? phId = r["ph_id"] as Int32?;
				if (phId != null)
				{
					refItem.Value = GetExternalPhonogram(phId.Value);
					refItem.PhId = phId.Value;
				}
				else
				{
					refItem.Value = new ObjectModel.TextPhonogram()
					{
						Text = r["text"] as String,
						Duration = !r.IsNull("duration") ? Convert.ToInt32(r["duration"]) : 0
					};
				}
				phonogram.InnerPhonograms.Add(refItem);
			}

			return phonogram;
		}

		/// <summary>
		/// Rebuilds one spot's attributes from its DDB_ID and does nothing when that id is null.
		/// The existing attributes are cleared before the query runs.
		/// </summary>
		public void UpdatePhonogramAtrributes(ObjectModel.Phonogram spot)
		{
			if (!spot.DDB_ID.HasValue)
				return;
			spot.Attributes.Clear();
			// These maps make repeated rows share one attribute object and one value object per
			// id.
			Dictionary<int, ObjectModel.PhonogramAttribute> attributes = new Dictionary<int, ObjectModel.PhonogramAttribute>();
			Dictionary<int, ObjectModel.PhonogramAttributeValue> attributeValues = new Dictionary<int, ObjectModel.PhonogramAttributeValue>();

			var query = string.Format(
																	@" SELECT av.id AS attrval_id, av.name AS attrval_name, av.color AS attrval_color, 
                                                   a.id AS attr_id, a.name AS attr_name
                                            FROM ph_to_attrvals AS pta 
                                            INNER JOIN attrib_vals AS av ON av.id = pta.attrval_id
                                            INNER JOIN attribs AS a ON a.id = av.attr_id WHERE pta.ph_id = {0}",
			 spot.DDB_ID.Value);
			DataTable data = Select(query);

			List<ObjectModel.PhonogramAttributeValue> spotAttributeValues =
				new List<ObjectModel.PhonogramAttributeValue>();

			foreach (DataRow r in data.Rows)
			{
				int attributeId = (int)r["attr_id"];
				ObjectModel.PhonogramAttribute attribute;
				if (!attributes.TryGetValue(attributeId, out attribute))
				{
					attribute = new ObjectModel.PhonogramAttribute(attributeId);
					attribute.Name = (string)r["attr_name"];
					attributes[attributeId] = attribute;
				}

				int attributeValueId = (int)r["attrval_id"];
				ObjectModel.PhonogramAttributeValue value;
				if (!attributeValues.TryGetValue(attributeValueId, out value))
				{
					value = new ObjectModel.PhonogramAttributeValue(attributeValueId, attribute);
					value.Text = (string)r["attrval_name"];
					value.Color = (int)r["attrval_color"];
					attributeValues[attributeValueId] = value;
				}

				// The value is added to its attribute on every row, with no check for one already
				// present.
				attribute.Values.Add(value);
				spotAttributeValues.Add(value);
			}

			spot.SetAttributes(spotAttributeValues);
		}

		/// <summary>
		/// Loads attribute values for every row matching the predicate. Only rows whose ph_id has
		/// attribute links are joined in. Values are grouped by (media plan, plan number), so the
		/// attributes of inner rows land on the header that shares their plan number.
		/// </summary>
		private void GetPhonogramsAtrributes(string predicate, IEnumerable<ObjectModel.Phonogram> phonograms)
		{
			// Keys pair the id with the plan number, so the same attribute under two plan numbers
			// gets two separate objects.
			Dictionary<Pair<int, short>, ObjectModel.PhonogramAttribute> attributes
				= new Dictionary<Pair<int, short>, ObjectModel.PhonogramAttribute>();

			Dictionary<Pair<int, short>, ObjectModel.PhonogramAttributeValue> attributeValues
				= new Dictionary<Pair<int, short>, ObjectModel.PhonogramAttributeValue>();

			Dictionary<Pair<int?, short>, List<ObjectModel.PhonogramAttributeValue>> phonogramAttributeValues
				= new Dictionary<Pair<int?, short>, List<ObjectModel.PhonogramAttributeValue>>();

			string query = string.Format(@"
				SELECT av.id AS attrval_id, av.name AS attrval_name, av.color AS attrval_color, 
					a.id AS attr_id, a.name AS attr_name,
					p.plan_number AS plan_number,
					p.mediaplan_id as mediaplan_id
				FROM mp_phonograms AS p
				INNER JOIN ph_to_attrvals AS pta ON p.ph_id = pta.ph_id
				INNER JOIN attrib_vals AS av ON av.id = pta.attrval_id
				INNER JOIN attribs AS a ON a.id = av.attr_id
				WHERE {0}",
				predicate);

			DataTable data = Select(query);

			foreach (DataRow r in data.Rows)
			{
				short planNumber = (short)r["plan_number"];
				int? mediaplanid = r["mediaplan_id"] != DBNull.Value ? (int?)r["mediaplan_id"] : null;
				int attributeId = (int)r["attr_id"];
				ObjectModel.PhonogramAttribute attribute;
				var attributeKey = new Pair<int, short>(attributeId, planNumber);
				if (!attributes.TryGetValue(attributeKey, out attribute))
				{
					attribute = new ObjectModel.PhonogramAttribute(attributeId);
					attribute.Name = (string)r["attr_name"];
					attributes[attributeKey] = attribute;
				}

				int attributeValueId = (int)r["attrval_id"];
				ObjectModel.PhonogramAttributeValue value;
				var attributeValueKey = new Pair<int, short>(attributeValueId, planNumber);
				if (!attributeValues.TryGetValue(attributeValueKey, out value))
				{
					value = new ObjectModel.PhonogramAttributeValue(attributeValueId, attribute);
					value.Text = (string)r["attrval_name"];
					value.Color = (int)r["attrval_color"];

					attributeValues[attributeValueKey] = value;
				}

				attribute.Values.Add(value);

				// A null media plan is a valid key part. It matches phonograms whose MediaPlan is
				// null, as built in the loop below.
				var valuesKey = new Pair<int?, short>(mediaplanid, planNumber);
				List<ObjectModel.PhonogramAttributeValue> values;
				if (!phonogramAttributeValues.TryGetValue(valuesKey, out values))
				{
					values = new List<ObjectModel.PhonogramAttributeValue>();

					phonogramAttributeValues[valuesKey] = values;
				}

				values.Add(value);
			}

			foreach (ObjectModel.Phonogram phonogram in phonograms)
			{
				// For example, plan 7 with plan number 3 looks up key (7, 3). A phonogram with no
				// matching group keeps whatever attributes it already had.
				Pair<int?, short> valuesKey = new Pair<int?, short>(phonogram.MediaPlan == null ? (int?)null : phonogram.MediaPlan.Id, phonogram.PlanNumber);
				List<ObjectModel.PhonogramAttributeValue> values;
				if (phonogramAttributeValues.TryGetValue(valuesKey, out values))
					phonogram.SetAttributes(values);
			}
		}

		/// <summary>
		/// Deletes a spot's rows. It removes both removed and current inner items with non-negative
		/// ids, because negative ids were never inserted. It then deletes each replacement link
		/// and, recursively, the replacement's spot. The row with the phonogram's own id is deleted
		/// only for sponsoring templates, whose header is a separate row.
		/// </summary>
		public void DeletePhonogram(ObjectModel.Phonogram phonogram)
		{
			foreach (ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem refItem in phonogram.InnerPhonograms.RemovedItems)
			{
				// A negative id marks an item that was never inserted, so there is no row to
				// delete.
				if (refItem.Id >= 0)
				{
					ExecuteDeleteQuery(PhonogramsTable, "id = " + refItem.Id.ToString());
				}
			}

			foreach (ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem refItem in phonogram.InnerPhonograms)
			{
				if (refItem.Id >= 0)
				{
					ExecuteDeleteQuery(PhonogramsTable, "id = " + refItem.Id.ToString());
				}
			}

			// The replacement link row is deleted before the replacement's own spot rows.
			foreach (ObjectModel.ReplacementSpot replacement in phonogram.SubstSpots)
			{
				ExecuteDeleteQuery(ReplacementPhTable, "id = " + replacement.Id.ToString());
				if (replacement.Spot != null)
					DeletePhonogram(replacement.Spot);
			}

			if (phonogram.Type.Template == SpotType.SponsoringSpot)
			{
				ExecuteDeleteQuery(PhonogramsTable, "id = " + phonogram.Id.ToString());
			}
		}

		/// <summary>
		/// Saves the sponsoring header as an item at position 0 that carries the spot's text. An
		/// insert returning 0 leaves the id unchanged. The plan number stays as it is, so the inner
		/// rows saved after it carry the same number.
		/// </summary>
		private void UpdateSponsoring(ObjectModel.Phonogram phonogram)
		{
			var refItem = new ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem()
			{
				Number = 0,
				Value = new ObjectModel.TextPhonogram() { Duration = 0, Text = phonogram.Text }
			};
			// A non-positive id means the header has no row yet. Its parameters carry no
			// parent_id, because the header's Number is 0.
			if (phonogram.Id <= 0)
			{
				Int32 id = ExecuteInsertQuery(PhonogramsTable, GetPhonogramItemParams(phonogram, refItem));
				if (id == 0)
					return;
				phonogram.Id = id;
			}
			else
			{
				ExecuteUpdateQuery(PhonogramsTable, "id = " + phonogram.Id.ToString(), GetPhonogramItemParams(phonogram, refItem));
			}
		}

		/// <summary>
		/// Items with id &gt;= 0 are updated and the rest are inserted, and a successful insert
		/// gives the item its new id. The header must be saved first, because parent_id is taken
		/// from phonogram.Id and becomes DBNull while that id is still &lt;= 0.
		/// </summary>
		private void UpdateInnerPhonograms(ObjectModel.Phonogram phonogram)
		{
			foreach (ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem refItem in phonogram.InnerPhonograms)
			{
				if (refItem.Id >= 0)
				{
					ExecuteUpdateQuery(PhonogramsTable, "id = " + refItem.Id.ToString(), GetPhonogramItemParams(phonogram, refItem));
				}
				else
				{
					Int32 id = ExecuteInsertQuery(PhonogramsTable, GetPhonogramItemParams(phonogram, refItem));
					if (id != 0)
					{
						refItem.Id = id;                     
					}
				}
			}

		}

		/// <summary>
		/// Saves a spot in a fixed order: removed items are deleted, then the sponsoring header is
		/// written, then the inner items, then the replacements. The replacements need the header's
		/// id and the inner items' ids, which only exist after the earlier steps.
		/// </summary>
		public void UpdatePhonogram(ObjectModel.Phonogram phonogram)
		{
			foreach (ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem item in phonogram.InnerPhonograms.RemovedItems)
			{
				if (item.Id >= 0)
				{
					ExecuteDeleteQuery(PhonogramsTable, "id = " + item.Id.ToString());
					// A removed inner item can be the target of a replacement. Its replacement row
					// and its link are deleted only when both already exist in the database.
					ObjectModel.ReplacementSpot deletedReplacementSpot = phonogram.SubstSpots.Find(spot => spot.SpotId == item.Id);
					if (deletedReplacementSpot != null &&
						deletedReplacementSpot.Id > 0 &&
						deletedReplacementSpot.NewSpotId > 0)
					{
						ExecuteDeleteQuery(PhonogramsTable, "id = " + deletedReplacementSpot.NewSpotId.ToString());
						ExecuteDeleteQuery(ReplacementPhTable, "id = " + deletedReplacementSpot.Id.ToString());
					}
				}
			}

			if (phonogram.Type.Template == SpotType.SponsoringSpot)
			{
				UpdateSponsoring(phonogram);
			}

			// Inner items are saved after the header so that new children get its id as parent_id.
			UpdateInnerPhonograms(phonogram);

			foreach (ObjectModel.ReplacementSpot replacement in phonogram.SubstSpots)
			{
				if (replacement.Spot != null)
				{
					Int16 origPlanNumber = replacement.Spot.PlanNumber;

					//Даже если повтор без уточнения отображен как обычный повтор, то в таблице у него может быть
					//номер плана не равный 0. Это повторы без уточнения, которые точно можно заменять, если ненадо, то в нём укажут
					//нужный отрицательный номер плана. Но если отрицательный номер плана просто перенис из оригинального спота, то не надо в следующий
					//раз его замнять
					replacement.Spot.PlanNumber = 0;

					if (replacement.Spot.Type.Template == SpotType.SponsoringSpot)
					{
						UpdateSponsoring(replacement.Spot);

						// A new sponsoring replacement is linked to the main spot's id. If the
						// link insert returns 0, continue skips this replacement's inner items.
						if (replacement.Id == 0)
						{
							replacement.SpotId = phonogram.Id;
							Int32 id = ExecuteInsertQuery(ReplacementPhTable, GetReplacementSpotsParams(replacement));
							if (id == 0)
								continue;

							replacement.Id = id;
						}
						else
						{
							ExecuteUpdateQuery(ReplacementPhTable, "id = " + replacement.Id.ToString(), GetReplacementSpotsParams(replacement));
						}

						UpdateInnerPhonograms(replacement.Spot);
					}
					else
					{
						// Each item falls into one of three cases. A new link with an unsaved item
						// inserts the row and the link. A saved link with an unsaved item reuses
						// NewSpotId as the item's id. A saved link with a saved item updates both.
						// A new link with a saved item is left alone.
						foreach (ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem replItem in replacement.Spot.InnerPhonograms)
						{
							if (replacement.Id == 0 && replItem.Id < 0)
							{
								Int32 spotId = ExecuteInsertQuery(PhonogramsTable, GetPhonogramItemParams(replacement.Spot, replItem));
								if (spotId != 0)
								{
									// The original item is matched by position. For example, a
									// replacement item with Number 2 links to the original inner
									// item with Number 2, say id 40, so SpotId becomes 40.
									ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem originalSpotReference =
										phonogram.InnerPhonograms.FindReference(
											parentRef => parentRef.Number == replItem.Number);
									if (originalSpotReference != null)
									{
										replacement.SpotId = originalSpotReference.Id;
										replacement.Spot.Id = spotId;

										Int32 replacementId = ExecuteInsertQuery(ReplacementPhTable, GetReplacementSpotsParams(replacement));
										if (replacementId != 0)
										{
											// Once the link exists, later items of the same
											// replacement take the saved-link branches.
											replacement.Id = replacementId;
										}
									}
								}
							}
							else if (replacement.Id > 0 && replItem.Id < 0)
							{
								if (replacement.NewSpotId > 0)
								{
									replItem.Id = replacement.NewSpotId;
									ExecuteUpdateQuery(ReplacementPhTable, "id = " + replacement.Id.ToString(), GetReplacementSpotsParams(replacement));
									ExecuteUpdateQuery(PhonogramsTable, "id = " + replItem.Id.ToString(), GetPhonogramItemParams(replacement.Spot, replItem));
								}
							}
							else if (replacement.Id > 0 && replItem.Id >= 0)
							{
								ExecuteUpdateQuery(ReplacementPhTable, "id = " + replacement.Id.ToString(), GetReplacementSpotsParams(replacement));
								ExecuteUpdateQuery(PhonogramsTable, "id = " + replItem.Id.ToString(), GetPhonogramItemParams(replacement.Spot, replItem));
							}

						}
					}

					//Вернём отрицательный номер, если он есть в памяти
					replacement.Spot.PlanNumber = origPlanNumber;
				}
			}
		}

		/// <summary>
		/// Builds the column-to-value map for one item row. The spot gives the shared columns and
		/// the item gives plan_number_pos and its own value parameters.
		/// </summary>
		private Dictionary<string, object> GetPhonogramItemParams(ObjectModel.Phonogram phonogram, ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem item)
		{
			Dictionary<string, object> args = new Dictionary<string, object>();
			args.Add("mediaplan_id", phonogram.MediaPlan == null ? DBNull.Value : (Object)phonogram.MediaPlan.Id);
			args.Add("covenantee_id", phonogram.CovenanteeID == null ? DBNull.Value : (Object)phonogram.CovenanteeID);
			args.Add("type", phonogram.Type.ShowType);
			args.Add("plan_number", phonogram.PlanNumber);
			args.Add("plan_number_pos", item.Number);
			args.Add("placement_method", (int)phonogram.PlacementMethod);
			args.Add("use_planned_duration", phonogram.UsePlannedDuration);

			// Only sponsoring children, those with Number > 0, carry parent_id. The header at
			// position 0 gets none.
			if (phonogram.Type.Template == SpotType.SponsoringSpot && item.Number > 0)
			{
				args.Add("parent_id", phonogram.Id <= 0 ? DBNull.Value : (Object)phonogram.Id);
			}

			if (item.Value != null)
			{
				// Dictionary.Add throws if an item parameter repeats a key already in the map.
				foreach (var ph_item in item.Value.GetParameters())
				{
					args.Add(ph_item.Key, ph_item.Value);
				}
			}

			// ph_id is always present in the map, as DBNull for text items.
			if (!args.ContainsKey("ph_id"))
			{
				args.Add("ph_id", DBNull.Value);
			}

			// When Broadcast is null, broadcast_id is left out of the map entirely rather than set
			// to null.
			if (phonogram.Broadcast != null)
			{
				args.Add("broadcast_id", phonogram.Broadcast.Id);
			}
			args.Add("template_type", (Int32)phonogram.Type.Template);
			return args;
		}

		/// <summary>
		/// A spot is in use when any mp_positions row has the same media plan and plan number. A
		/// null spot, or one without a plan, counts as not in use.
		/// </summary>
		public bool CheckPhonogramInUse(ObjectModel.Phonogram ph)
		{
			if (ph == null || ph.MediaPlan == null) return false;

			string sqlquery =
				@"
				SELECT COUNT(*) 
				FROM mp_positions 
				WHERE mediaplans_id = @mediaplans_id AND plan_number = @plan_number";
			var param_list = new Dictionary<string, object>();
			param_list["mediaplans_id"] = ph.MediaPlan.Id;
			param_list["plan_number"] = ph.PlanNumber;
			var count = Convert.ToInt32(SelectScalar(sqlquery, param_list));
			return count > 0;
		}

		/// <summary>
		/// Returns the attributes of one media type, Television by default, with no values loaded.
		/// </summary>
		public List<ObjectModel.PhonogramAttribute> GetAttributes(MediaType attr_type = MediaType.Television)
		{
			string query = "SELECT id, name, type FROM attribs WHERE type=" + ((Int32)attr_type).ToString();
			DataTable data = Select(query);
			List<ObjectModel.PhonogramAttribute> attributes = new List<ObjectModel.PhonogramAttribute>();
			foreach (DataRow r in data.Rows)
			{
				ObjectModel.PhonogramAttribute attribute = new ObjectModel.PhonogramAttribute((Int32)r["id"]);
				attribute.Name = (string)r["name"];
				attribute.AttributeType = (MediaType)r["type"];
				attributes.Add(attribute);
			}

			return attributes;
		}

		/// <summary>
		/// Groups all attributes by media type. A type with no attributes has no key in the result.
		/// </summary>
		public Dictionary<MediaType, List<ObjectModel.PhonogramAttribute>> GetAllAttributes()
		{
			string query = "SELECT id, name, type FROM attribs";
			DataTable data = Select(query);
			Dictionary<MediaType, List<ObjectModel.PhonogramAttribute>> attributes = new Dictionary<MediaType, List<ObjectModel.PhonogramAttribute>>();
			foreach (DataRow r in data.Rows)
			{
				ObjectModel.PhonogramAttribute attribute = new ObjectModel.PhonogramAttribute((Int32)r["id"]);
				attribute.Name = (string)r["name"];
				attribute.AttributeType = (MediaType)r["type"];
				if (!attributes.ContainsKey(attribute.AttributeType))
				{
					attributes.Add(attribute.AttributeType, new List<ObjectModel.PhonogramAttribute>());
				}

				attributes[attribute.AttributeType].Add(attribute);
			}

			return attributes;
		}

		/// <summary>
		/// Refreshes colors of the given values from ATTRIB_VALS. Only rows whose color is not
		/// 16777215 are loaded, and the first row wins for a repeated id.
		/// </summary>
		public void UpdateAttributeValueColors(IEnumerable<ObjectModel.PhonogramAttributeValue> attribute_values)
		{
			string query = string.Format(@"
                SELECT  id, color
                FROM ATTRIB_VALS
                WHERE Color <> {0}", 16777215);
			DataTable data = Select(query);
			Dictionary<int, int> colors = new Dictionary<int, int>();
			foreach (DataRow r in data.Rows)
			{
				int id = (int)r["id"];
				int color = (int)r["color"];

				if (!colors.ContainsKey(id))
				{
					colors.Add(id, color);
				}
			}


			foreach (ObjectModel.PhonogramAttributeValue value in attribute_values)
			{
				if (colors.ContainsKey(value.Id))
				{
					value.Color = colors[value.Id];
				}
				else
				{
					// A value missing from the map gets 16777215. This covers both values stored
					// with that color and ids that are not in the table.
					value.Color = 16777215;
				}
			}
		}
	}
}
