/*
 * Builds media-plan permission view models and reads them back. Rows say in which plan statuses
 * each action is allowed, and a grid says from which status to which a plan may be moved. Every
 * row, column and cell follows the fixed status order of SameMediaPlannerOrderStatuses.
 * DefaultPermissions gives built-in defaults, the public row and grid builders turn stored
 * MediaPlanPermission bit masks into view models, and BuildMediaPlanPermissions and
 * BuildChangeMediaPlanStatusMap fold edited checkboxes back into masks. Which cells can be toggled
 * comes from the IsEnabled rules, not from the stored values.
 */
namespace MediaIntegration.BL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Models.Enums;
    using Properties;
    using ViewModels.Permissions;
    using Solrovan.Helpers;

    public static class PermissionsFactory
    {
        /// <summary>
        /// A new object is built on every read, so callers can edit the result without changing
        /// later defaults; row checks come from IsChecked(action) and every transition cell starts
        /// checked.
        /// </summary>
        public static PermissionsViewModel DefaultPermissions
        {
            get
            {
                return
                    new PermissionsViewModel
                    {

                        CreateMediaPlanPermissionsRow =
                            BuildMediaPlanPermissionsRow(PermissionsAction.CreateMediaPlan),

                        ModifyMediaPlanPermissionsRow =
                            BuildMediaPlanPermissionsRow(PermissionsAction.ModifyMediaPlan),

                        ModifyMediaPlanSpotsPermissionsRow =
                            BuildMediaPlanPermissionsRow(PermissionsAction.ModifyMediaPlanSpots),

                        ChangeMediaPlanStatusPermissionsGrid =
                            BuildMediaPlanChangeStatusPermissionsGrid()
                    };
            }
        }

        /// <summary>
        /// Folds each grid column into one mask keyed by its source status, the reverse of the
        /// public BuildMediaPlanChangeStatusPermissionsGrid. ToDictionary throws ArgumentException
        /// if two columns share a status, and an empty grid gives an empty map.
        /// </summary>
        public static Dictionary<MediaPlanStatus, MediaPlanPermission> BuildChangeMediaPlanStatusMap(PermissionGridViewModel grid)
        {
            return
                grid
                    .PermissionColumns
                    .OrderBy(x => x.Status)
                    .ToDictionary(
                        x => x.Status,
                        x => x.Permissions.Aggregate());
        }

        /// <summary>
        /// Reduces a row's checkboxes to one mask while ignoring IsEnabled, so a checked but
        /// disabled cell still sets its bit.
        /// </summary>
        public static MediaPlanPermission BuildMediaPlanPermissions(PermissionRowViewModel row)
        {
            return row.Permissions.Aggregate();
        }

        /// <summary>
        /// Rebuilds the transition grid from stored masks, one column per source status, with each
        /// cell checked when that source's mask has the destination's flag. The dictionary must
        /// hold every status in SameMediaPlannerOrderStatuses, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public static PermissionGridViewModel BuildMediaPlanChangeStatusPermissionsGrid(Dictionary<MediaPlanStatus, MediaPlanPermission> permissions_dictionary)
        {
            var grid = new PermissionGridViewModel();

            foreach (var status_source in SameMediaPlannerOrderStatuses)
            {
                // The predicate captures only this source's mask, so each column reflects its own
                // allowed transitions.
                Predicate<MediaPlanStatus> is_checked = IsChecked(permissions_dictionary[status_source]);

                var column = PermissionColumnViewModel(status_source, is_checked);
                grid.PermissionColumns.Add(column);
            }

            return grid;
        }

        /// <summary>
        /// Default grid in which every cell starts checked, including the disabled same-status
        /// cells on the diagonal.
        /// </summary>
        private static PermissionGridViewModel BuildMediaPlanChangeStatusPermissionsGrid()
        {
            var grid = new PermissionGridViewModel();

            foreach (var status_source in SameMediaPlannerOrderStatuses)
            {
                Predicate<MediaPlanStatus> is_checked = x => true;

                var column = PermissionColumnViewModel(status_source, is_checked);
                grid.PermissionColumns.Add(column);
            }

            return grid;
        }

        /// <summary>
        /// Default row for an action, checked by the built-in table in IsChecked(action).
        /// </summary>
        private static PermissionRowViewModel BuildMediaPlanPermissionsRow(PermissionsAction action)
        {
            Predicate<MediaPlanStatus> is_checked = IsChecked(action);

            return PermissionRowViewModel(action, is_checked);
        }

        /// <summary>
        /// Row for an action built from a stored mask, such as one produced by
        /// BuildMediaPlanPermissions.
        /// </summary>
        public static PermissionRowViewModel BuildMediaPlanPermissionsRow(PermissionsAction action, MediaPlanPermission permission)
        {
            Predicate<MediaPlanStatus> is_checked = IsChecked(permission);

            return PermissionRowViewModel(action, is_checked);
        }

        /// <summary>
        /// The seven statuses in the order used for row cells, grid columns and each column's
        /// cells, with a new list on every read. Masks are keyed by status value rather than
        /// position, so reordering this list reorders the display without invalidating stored
        /// masks.
        /// </summary>
        public static IEnumerable<MediaPlanStatus> SameMediaPlannerOrderStatuses
        {
            get
            {
                return new List<MediaPlanStatus>
                {
                    MediaPlanStatus.New,
                    MediaPlanStatus.Agreed,
                    MediaPlanStatus.Reserved,
                    MediaPlanStatus.Approved,
                    MediaPlanStatus.OnAir,
                    MediaPlanStatus.Closed,
                    MediaPlanStatus.Blocked
                };
            }
        }
        
        /// <summary>
        /// Starts from 0 and adds bit (1 &lt;&lt; status value) for each checked cell, so an empty
        /// or all-unchecked list yields 0. For example, checked cells whose statuses have
        /// underlying values 0 and 2 give 1 + 4 = 5. The inner Aggregate call resolves to LINQ's
        /// seeded overload rather than this method because it passes a seed and a function.
        /// </summary>
        private static MediaPlanPermission Aggregate(this IEnumerable<PermissionViewModel> permissions)
        {
            return
                (MediaPlanPermission)
                    permissions
                        .Aggregate(0, (total, next) => next.IsChecked ? total + (1 << ((short)next.Status)) : total);
        }

        /// <summary>
        /// Builds one grid column for transitions out of status_source, with one cell per
        /// destination status, enabled by the transition rules and checked by is_checked. The
        /// tooltip template gets the source description as argument 0 and the destination
        /// description as argument 1.
        /// </summary>
        private static PermissionColumnViewModel PermissionColumnViewModel(MediaPlanStatus status_source, Predicate<MediaPlanStatus> is_checked)
        {
            var column = new PermissionColumnViewModel { Status = status_source };

            // ToList forces every cell to be built first, and ForEach then adds them in status
            // order to the column's existing collection.
            SameMediaPlannerOrderStatuses
                .Select(status_destination => new PermissionViewModel
                {
                    Status = status_destination,
                    IsEnabled = IsEnabled(status_source, status_destination),
                    IsChecked = is_checked(status_destination),
                    ToolTip = string.Format(
                        Resources.ChangeStatusTooltipTemplate,
                        status_source.GetDescription(),
                        status_destination.GetDescription())
                })
                .ToList()
                .ForEach(x => column.Permissions.Add(x));

            return column;
        }

        /// <summary>
        /// Builds one row for an action, with one cell per status checked by is_checked and enabled
        /// by the action's own rules. The action's resource name serves as the header and as each
        /// tooltip prefix.
        /// </summary>
        private static PermissionRowViewModel PermissionRowViewModel(PermissionsAction action, Predicate<MediaPlanStatus> is_checked)
        {
            var row = new PermissionRowViewModel { Header = GetNameOfPermissionsAction(action) };

            Predicate<MediaPlanStatus> is_enabled = IsEnabled(action);

            // Both predicates run here, so a status they do not handle throws
            // ArgumentOutOfRangeException while the row is being built.
            SameMediaPlannerOrderStatuses
                .Select(status => new PermissionViewModel
                {
                    Status = status,
                    IsChecked = is_checked(status),
                    IsEnabled = is_enabled(status),
                    ToolTip = GetNameOfPermissionsAction(action) + ": " + status.GetDescription()
                })
                .ToList()
                .ForEach(x => row.Permissions.Add(x));

            return row;
        }

        /// <summary>
        /// Transition rule for one grid cell. Moving to the same status is never allowed, leaving
        /// Blocked is allowed to any other status, and from any other source only Approved, OnAir,
        /// Closed and Blocked can be targets. For example, Approved to Agreed is disabled, Approved
        /// to OnAir is enabled, and Blocked to New is enabled.
        /// </summary>
        private static bool IsEnabled(MediaPlanStatus source, MediaPlanStatus destination)
        {
            if (source == destination)
            {
                return false;
            }
            if (source == MediaPlanStatus.Blocked)
            {
                return true;
            }

            switch (destination)
            {
                case MediaPlanStatus.New:
                case MediaPlanStatus.Agreed:
                case MediaPlanStatus.Reserved:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Reads a stored mask, treating a status as checked when the mask has the flag of the same
        /// name. The switch runs only when the predicate is called, so an unknown status throws at
        /// that point and not when the predicate is made.
        /// </summary>
        private static Predicate<MediaPlanStatus> IsChecked(MediaPlanPermission permission)
        {
            return
                status =>
                {
                    switch (status)
                    {
                        case MediaPlanStatus.New:
                            return permission.HasFlag(MediaPlanPermission.New);
                        case MediaPlanStatus.Agreed:
                            return permission.HasFlag(MediaPlanPermission.Agreed);
                        case MediaPlanStatus.Reserved:
                            return permission.HasFlag(MediaPlanPermission.Reserved);
                        case MediaPlanStatus.Approved:
                            return permission.HasFlag(MediaPlanPermission.Approved);
                        case MediaPlanStatus.OnAir:
                            return permission.HasFlag(MediaPlanPermission.OnAir);
                        case MediaPlanStatus.Blocked:
                            return permission.HasFlag(MediaPlanPermission.Blocked);
                        case MediaPlanStatus.Closed:
                            return permission.HasFlag(MediaPlanPermission.Closed);
                        default:
                            throw new ArgumentOutOfRangeException(nameof(status), status, null);
                    }
                };
        }

        /// <summary>
        /// Built-in default checks per action: CreateMediaPlan is checked for every status but
        /// Closed and Blocked, ModifyMediaPlan for all seven, and ModifyMediaPlanSpots for all but
        /// Closed. An unknown action throws at once, while an unknown status throws only when the
        /// returned predicate runs.
        /// </summary>
        private static Predicate<MediaPlanStatus> IsChecked(PermissionsAction action)
        {
            switch (action)
            {
                case PermissionsAction.CreateMediaPlan:
                    return
                        status =>
                        {
                            switch (status)
                            {
                                case MediaPlanStatus.Closed:
                                case MediaPlanStatus.Blocked:
                                    return false;
                                case MediaPlanStatus.New:
                                case MediaPlanStatus.Agreed:
                                case MediaPlanStatus.Reserved:
                                case MediaPlanStatus.Approved:
                                case MediaPlanStatus.OnAir:
                                    return true;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
                            }
                        };
                case PermissionsAction.ModifyMediaPlan:
                    return
                        status =>
                        {
                            switch (status)
                            {
                                case MediaPlanStatus.New:
                                case MediaPlanStatus.Agreed:
                                case MediaPlanStatus.Reserved:
                                case MediaPlanStatus.Approved:
                                case MediaPlanStatus.OnAir:
                                case MediaPlanStatus.Closed:
                                case MediaPlanStatus.Blocked:
                                    return true;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
                            }
                        };
                case PermissionsAction.ModifyMediaPlanSpots:
                    return
                        status =>
                        {
                            switch (status)
                            {
                                case MediaPlanStatus.New:
                                case MediaPlanStatus.Agreed:
                                case MediaPlanStatus.Reserved:
                                case MediaPlanStatus.Approved:
                                case MediaPlanStatus.OnAir:
                                case MediaPlanStatus.Blocked:
                                    return true;
                                case MediaPlanStatus.Closed:
                                    return false;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
                            }
                        };
                default:
                    throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }

        /// <summary>
        /// Sets which cells of an action's row can be toggled: CreateMediaPlan only at Approved and
        /// OnAir, ModifyMediaPlan at Approved, OnAir, Blocked and Closed, and ModifyMediaPlanSpots
        /// at Reserved, Approved, OnAir and Blocked. The same rules apply to default and stored
        /// rows, so a default CreateMediaPlan row has New checked but locked.
        /// </summary>
        private static Predicate<MediaPlanStatus> IsEnabled(PermissionsAction action)
        {
            switch (action)
            {
                case PermissionsAction.CreateMediaPlan:
                    return
                        status =>
                        {
                            switch (status)
                            {
                                case MediaPlanStatus.New:
                                case MediaPlanStatus.Agreed:
                                case MediaPlanStatus.Reserved:
                                case MediaPlanStatus.Blocked:
                                case MediaPlanStatus.Closed:
                                    return false;
                                case MediaPlanStatus.Approved:
                                case MediaPlanStatus.OnAir:
                                    return true;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
                            }
                        };
                case PermissionsAction.ModifyMediaPlan:
                    return 
                        status =>
                        {
                            switch (status)
                            {
                                case MediaPlanStatus.New:
                                case MediaPlanStatus.Agreed:
                                case MediaPlanStatus.Reserved:
                                    return false;
                                case MediaPlanStatus.Approved:
                                case MediaPlanStatus.OnAir:
                                case MediaPlanStatus.Blocked:
                                case MediaPlanStatus.Closed:
                                    return true;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
                            }
                        };
                case PermissionsAction.ModifyMediaPlanSpots:
                    return
                        status =>
                        {
                            switch (status)
                            {
                                case MediaPlanStatus.New:
                                case MediaPlanStatus.Agreed:
                                case MediaPlanStatus.Closed:
                                    return false;
                                case MediaPlanStatus.Reserved:
                                case MediaPlanStatus.Approved:
                                case MediaPlanStatus.OnAir:
                                case MediaPlanStatus.Blocked:
                                    return true;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
                            }
                        };
                default:
                    throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }

        /// <summary>
        /// Maps an action to its resource string, which is used as the row header and tooltip
        /// prefix; an unknown action throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetNameOfPermissionsAction(PermissionsAction action)
        {
            switch (action)
            {
                case PermissionsAction.CreateMediaPlan:
                    return Resources.CreateMediaPlan;
                case PermissionsAction.ModifyMediaPlan:
                    return Resources.ModifyMediaPlan;
                case PermissionsAction.ModifyMediaPlanSpots:
                    return Resources.ModifyMediaPlanSpots;
                default:
                    throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }
    }
}
