using System;
using D3API.Common;
using D3API.Generic;

namespace Solrovan.Plugins
{
    /// <summary>
    /// One player the Player InfoSource publishes: the player's address, the value name on the
    /// value server, the schedule folder its elements are looked up in, and the value server's
    /// address (empty: "ValueServer"). One line of text: the four fields separated by ';' in
    /// that order.
    /// </summary>
    public class SettingItem : ISettingItem
    {
        private string playerAddress;
        private string valueServerAddress;
        public SolrovanModuleId PlayerAddressMID;
        public SolrovanModuleId ValueServerAddressMID;

        public string ValueName { get; set; }
        public string Schedule { get; set; }
        public bool FromVid { get; set; }

        public string PlayerAddress
        {
            get { return playerAddress; }
            set
            {
                playerAddress = value;
                PlayerAddressMID = string.IsNullOrEmpty(value) ? new SolrovanModuleId() : new SolrovanModuleId(value);
            }
        }

        public string ValueServerAddress
        {
            get { return valueServerAddress; }
            set
            {
                valueServerAddress = value;
                ValueServerAddressMID = string.IsNullOrEmpty(value) ? new SolrovanModuleId() : new SolrovanModuleId(value);
            }
        }

        public string GetValueServerEventAddress()
        {
            if (string.IsNullOrEmpty(valueServerAddress))
                return "ValueServer";
            return ValueServerAddressMID.EventAddress;
        }

        public override string ToString()
        {
            return string.Format("{0};{1};{2};{3}", PlayerAddress, ValueName, Schedule, ValueServerAddress);
        }

        public void Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            var p = value.Split(';');
            Array.Resize(ref p, 4);
            PlayerAddress = string.IsNullOrEmpty(p[0]) ? null : p[0];
            ValueName = string.IsNullOrEmpty(p[1]) ? null : p[1];
            Schedule = string.IsNullOrEmpty(p[2]) ? null : p[2];
            ValueServerAddress = string.IsNullOrEmpty(p[3]) ? null : p[3];
        }

        public ISettingItem Clone()
        {
            return new SettingItem
            {
                PlayerAddress = PlayerAddress,
                ValueName = ValueName,
                Schedule = Schedule,
                ValueServerAddress = ValueServerAddress,
                FromVid = FromVid
            };
        }
    }
}
