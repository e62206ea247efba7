/*
 * Turns changes in the player queue into actions to run by matching newly started elements against
 * configured external conditions. Conditions are split by type, and each type is paired with the
 * matching list of started elements; last-of-block conditions are also checked against overdue
 * last elements. For each element, a condition is kept only if every filter it sets matches; then
 * within each group only the highest-priority matches remain. Their sequence configs become
 * PlayerActionConfig objects. All results are produced lazily as the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerTrackers;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;
using VisualRadioPlugin.Utils.Helpers;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerActions
{
    public static class PlayerActionConfigFactory
    {
        /// <summary>
        /// Results come in a fixed order: any-element matches, then first-of-block, then
        /// last-of-block, then overdue last-of-block.
        /// </summary>
        public static IEnumerable<PlayerActionConfig> FindAndBuildTriggeredActions(PlayerQueueTracker.StateChanges player_changes, ICollection<ExternalConditionConfig> all_condition_configs)
        {
            var any_elem_conditions = all_condition_configs.Where(x => x.Type == ExternalConditionType.AnyElement).ToList();
            foreach (var action_config in FindAndBuildTriggeredActions(player_changes.StartedAllElems, any_elem_conditions, false))
                yield return action_config;

            var first_elem_conditions = all_condition_configs.Where(x => x.Type == ExternalConditionType.FirstElementOfBlock).ToList();
            foreach (var action_config in FindAndBuildTriggeredActions(player_changes.StartedFirstInBlockElems, first_elem_conditions, false))
                yield return action_config;

            var last_elem_conditions = all_condition_configs.Where(x => x.Type == ExternalConditionType.LastElementOfBlock).ToList();
            foreach (var action_config in FindAndBuildTriggeredActions(player_changes.StartedLastInBlockElems, last_elem_conditions, false))
                yield return action_config;

            // Overdue last elements reuse the last-of-block conditions but are flagged overdue,
            // which drops sequence configs marked NotExecute.
            foreach (var action_config in FindAndBuildTriggeredActions(player_changes.OverdueStartedLastInBlockElems, last_elem_conditions, true))
                yield return action_config;
        }

        private static IEnumerable<PlayerActionConfig> FindAndBuildTriggeredActions(IReadOnlyCollection<PlayerElem> elems, IReadOnlyCollection<ExternalConditionConfig> conditions, bool is_overdue = false)
        {
            // Skips the per-element work when there is nothing to match on either side.
            if (elems.IsEmpty() || conditions.IsEmpty())
                yield break;

            foreach (var elem in elems)
            {
                // Priority filtering runs per element, so it only compares conditions that matched
                // the same element.
                var fulfilled_conditions = FilterConditions(FindFulfilledConditions(elem, conditions));
                foreach (var action_config in fulfilled_conditions.SelectMany(x => x.SequenceConfigs))
                {
                    // Normal elements yield every sequence config; overdue ones skip configs whose
                    // EarlyCompletionType is NotExecute.
                    if (!is_overdue || action_config.EarlyCompletionType != EarlyCompletionType.NotExecute)
                        yield return new PlayerActionConfig(action_config, elem, is_overdue);
                }
            }
        }

        /// <summary>
        /// Each filter a condition sets adds its bit to expected, and a matching value adds the
        /// same bit to fulfilled. The condition passes only if at least one filter is set and every
        /// set filter matched. Example: BlockMediaType and BlockAttribute set gives expected 1|4 =
        /// 5; if only the media type matches, fulfilled is 1, and 1 ≠ 5 rejects it. A condition
        /// with no filters stays at 0 and is rejected.
        /// </summary>
        private static IEnumerable<ExternalConditionConfig> FindFulfilledConditions(PlayerElem elem, IEnumerable<ExternalConditionConfig> conditions)
        {
            foreach (var condition in conditions)
            {
                int fulfilled_conditions = 0;
                int expected_conditions = 0;
                if (condition.BlockAttribute != null)
                {
                    expected_conditions |= FulfillChecker.BlockAttribute;
                    // "genre=jazz" gives key genre and value jazz, and "genre" gives value "". For
                    // "a=b=c" the value is b and the rest is ignored.
                    var data = condition.BlockAttribute.Split('=');
                    if (data.Length > 0)
                    {
                        var (key, value) = (data[0], data.Length > 1 ? data[1] : "");
                        if (elem.ContainsBlockAttribute(key, value))
                            fulfilled_conditions |= FulfillChecker.BlockAttribute;
                    }
                }

                if (condition.BlockMediaType != null)
                {
                    expected_conditions |= FulfillChecker.BlockMediaType;
                    if (condition.BlockMediaType == elem.ScheduleElemInfo?.BlockType)
                        fulfilled_conditions |= FulfillChecker.BlockMediaType;
                }

                // Element-level filters count only for AnyElement conditions; on first- or
                // last-of-block conditions they are ignored even when set.
                if (condition.Type == ExternalConditionType.AnyElement && condition.ElementAttribute != null)
                {
                    expected_conditions |= FulfillChecker.ElementAttribute;
                    var data = condition.ElementAttribute.Split('=');
                    if (data.Length > 0)
                    {
                        var (key, value) = (data[0], data.Length > 1 ? data[1] : "");
                        if (elem.ContainsElemAttribute(key, value))
                            fulfilled_conditions |= FulfillChecker.ElementAttribute;
                    }
                }

                if (condition.Type == ExternalConditionType.AnyElement && condition.ElementMediaType != null)
                {
                    expected_conditions |= FulfillChecker.ElementMediaType;
                    if (condition.ElementMediaType == elem.ElemType)
                        fulfilled_conditions |= FulfillChecker.ElementMediaType;
                }

                if (fulfilled_conditions != 0 && fulfilled_conditions == expected_conditions)
                {
                    yield return condition;
                }
            }
        }

        /// <summary>
        /// Groups the matched conditions by Group and keeps every condition that ties for that
        /// group's highest priority. For example, a group with priorities 1, 3 and 3 keeps both
        /// conditions with priority 3.
        /// </summary>
        private static IEnumerable<ExternalConditionConfig> FilterConditions(IEnumerable<ExternalConditionConfig> conditions)
        {
            var groups = new Dictionary<string, List<ExternalConditionConfig>>();
            foreach (var condition in conditions)
            {
                if (!groups.ContainsKey(condition.Group))
                    groups.Add(condition.Group, new List<ExternalConditionConfig>());
                groups[condition.Group].Add(condition);
            }

            var result = new List<ExternalConditionConfig>();
            foreach (var group_conditions in groups.Values)
            {
                var max_priority = group_conditions.Max(x => x.Priority);
                result.AddRange(group_conditions.Where(x => x.Priority == max_priority));
            }
            return result;
        }

        /// <summary>
        /// Distinct powers of two, so each filter occupies its own bit in the masks.
        /// </summary>
        private static class FulfillChecker
        {
            public const int BlockMediaType = 1;
            public const int ElementMediaType = 2;
            public const int BlockAttribute = 4;
            public const int ElementAttribute = 8;
        }
    }
}
