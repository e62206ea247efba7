/*
 * A user group whose role is given by a fixed string code supplied at construction. The
 * parameterless and int-only constructors leave that code null, so such a group matches none of
 * the three manager roles.
 */
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Группа пользователей, определяющая права доступа
    /// </summary>
    public class UserGroup : BusinessEntity
    {
        private const string SalesManagersGroupId = "saleman";
        private const string ChiefManagersGroupId = "chifman";
        private const string TrafficManagersGroupId = "trafman";

        private readonly string stringId;
        private string name;

        public UserGroup()
        {
        }

        public UserGroup(int id)
            : this(id, null)
        {
        }

        public UserGroup(int id, string stringId)
            : base(id)
        {
            this.stringId = stringId;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The code comparison is an exact, case-sensitive string match.
        /// </summary>
        public bool IsSaleManagersGroup()
        {
            return stringId == SalesManagersGroupId;
        }

        public bool IsChiefManagersGroup()
        {
            return stringId == ChiefManagersGroupId;
        }

        public bool IsTrafficManagersGroup()
        {
            return stringId == TrafficManagersGroupId;
        }
    }
}
