/*
 * Holds one imported record of text fields plus a date, with a copy constructor that duplicates
 * every field.
 */
using System;
using Solrovan.Helpers;
using Solrovan.Sys;
using D3API.Properties;

namespace Solrovan.DbImport
{
    public class DbImportItem
    {
        public DbImportItem()
        {

        }

        /// <summary>
        /// string.Copy throws ArgumentNullException on null, so every string property of src must
        /// be set; copying a default-constructed item, whose strings are all null, throws. Each
        /// copied string is a distinct instance equal in value to the source's.
        /// </summary>
        public DbImportItem(DbImportItem src)
        {
            Sender = string.Copy(src.Sender);
            Receiver = string.Copy(src.Receiver);
            Name = string.Copy(src.Name);
            Subject = string.Copy(src.Subject);
            Body = string.Copy(src.Body);
            AgencyName = string.Copy(src.AgencyName);
            AgencyCategory = string.Copy(src.AgencyCategory);
            AgencyService = string.Copy(src.AgencyService);
            AgencyPriority = string.Copy(src.AgencyPriority);
            AgencyTag = string.Copy(src.AgencyTag);
            Field1 = string.Copy(src.Field1);
            Field2 = string.Copy(src.Field2);
            Field3 = string.Copy(src.Field3);
            Field4 = string.Copy(src.Field4);
            Field5 = string.Copy(src.Field5);
            Field6 = string.Copy(src.Field6);
            // DateTime is a value type, so plain assignment already copies it.
            Date = src.Date;
        }

        public string Sender { get; set; }
        public string Receiver { get; set; }
        public string Name { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string AgencyName { get; set; }
        public string AgencyCategory { get; set; }
        public string AgencyService { get; set; }
        public string AgencyPriority { get; set; }
        public string AgencyTag { get; set; }
        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public string Field5 { get; set; }
        public string Field6 { get; set; }
        public DateTime Date { get; set; }
    }
}
