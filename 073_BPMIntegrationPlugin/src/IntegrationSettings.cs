/*
 * Holds the service URL, credentials and incremental flag for the integration. The constructor
 * supplies defaults, SaveTo and LoadFrom persist the values to a value container under fixed keys,
 * and Clone copies the object.
 */
using System;
using Solrovan;
using D3API.Common.ValueContainer;
using BPMIntegrationPlugin.Properties;
using NetHelpers.Localized;

namespace BPMIntegrationPlugin
{
    [Solrovan.Requirement("Sort", "No")]
    public class IntegrationSettings : ICloneable, IVCSerializable, IVCDeserializable
    {
        [LocalizedDisplayName("Bpm_Service_Url_Title", typeof(Resources))]
        public string ConnectionString { get; set; }

        [LocalizedDisplayName("Bpm_User_Title", typeof(Resources))]
        public string User { get; set; }

        [LocalizedDisplayName("Bpm_User_Password_Title", typeof(Resources))]
        public string Password { get; set; }

        [LocalizedDisplayName("Incremental_Integration_Title", typeof(Resources))]
        public bool IncrementalIntegration { get; set; }

        public IntegrationSettings()
        {
            ConnectionString = @"http://bpm-server.example:8043";
            User = "Supervisor";
            Password = "Supervisor";
            IncrementalIntegration = true;
        }

        /// <summary>
        /// A shallow copy is enough here: all members are strings or a bool, so changing a property
        /// on the copy does not affect the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
            // These keys must match those read in LoadFrom.
            dst.SetValue(@"ConnectionString", ConnectionString);
            dst.SetValue(@"User", User);
            dst.SetValue(@"Password", Password);
            dst.SetValue(@"IncrementalIntegration", IncrementalIntegration);
        }

        /// <summary>
        /// Each current value is passed as the fallback, so a key missing from the container keeps
        /// the constructor default.
        /// </summary>
        public void LoadFrom(IValueContainer src)
        {
            ConnectionString = src.Load(@"ConnectionString", ConnectionString);
            User = src.Load(@"User", User);
            Password = src.Load(@"Password", Password);
            IncrementalIntegration = src.Load(@"IncrementalIntegration", IncrementalIntegration);
        }
    }
}
