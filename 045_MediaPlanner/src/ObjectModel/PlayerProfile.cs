using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A profile of players (a row of dmdb_PlayerProfiles).
    /// </summary>
    public class PlayerProfile : BusinessEntity
    {
        public PlayerProfile(int id)
            : base(id)
        {
        }

        public int? ApiUserId { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public string PathToRootId { get; set; }
    }
}
