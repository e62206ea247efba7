/*
 * Wraps a WCF net.tcp channel to the integration service, passing most contract calls straight
 * through, and caches the lists of allowed values for service fields. The cache is a static
 * dictionary shared by every client instance, keyed by endpoint URI, schedule id and field UID, so
 * clients to the same address share entries. GetAvailableFields attaches two delegates to each
 * datasource-constrained variant-item field: one reads values through the cache, the other evicts
 * that field's entry. A filled entry stays until ResetValue or ResetValuesCache removes it.
 */
using D23API.Fields;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;

namespace IntegrationContracts
{
    // кэширование полученных через IntegrationService по WCF данных об доступных значениях служебных полей
    //
    internal class FieldValueCache
    {
        // singltonity: чтобы не вызывать одни и те же запросы у IntegrationService разными клиентами,
        //  сделал кэш статическим.
        static ConcurrentDictionary<string, List<object>> _valueCache = new ConcurrentDictionary<string, List<object>>();

        string _keyPart; //часть ключа, отличающая разные сервисы в общем статическом кэше

        public FieldValueCache(string key_part)
        {
            _keyPart = key_part;
        }

        string GetKey(int d2_schedule_id, string field_id)
        {
            // With key part "X, ", schedule 5 and field "f1", the key is "X,  sch:5 field:f1",
            // with two spaces because the key part ends in a space.
            return _keyPart + " sch:" + d2_schedule_id.ToString() + " field:" + field_id;
        }

        public List<Object> GetValues(int d2_schedule_id, FieldDescription field, Func<int, FieldDescription, List<Object>> factory)
        {
            // Racing threads may each run the factory for the same missing key, but only one list
            // is stored; if the factory throws, nothing is stored.
            return _valueCache.GetOrAdd(GetKey(d2_schedule_id, field.UID), delegate (string vkey)
            {
                return factory(d2_schedule_id, field);
            });
        }

        public void ResetValue(int d2_schedule_id, string field_id)
        {
            List<object> ov;

            // TryRemove on an absent key returns false, so resetting a field that was never cached
            // does nothing.
            _valueCache.TryRemove(GetKey(d2_schedule_id,field_id), out ov);
        }
    }

    /// <summary>
    /// Клиент ID2ScheduleIntegration для TrafficManager. Оборачивает ClientBase{ID2ScheduleIntegration}, реализует ID2ScheduleIntegration
    /// </summary>
    public class D2ScheduleIntegrationClient : System.ServiceModel.ClientBase<ID2ScheduleIntegration>, ID2ScheduleIntegration
    {
        /// <summary>
        /// The four-argument TimeSpan constructor takes days, hours, minutes and seconds, so this
        /// is three minutes.
        /// </summary>
        static TimeSpan ShortTimeout = new TimeSpan(0, 0, 3, 0);
        static TimeSpan LongTimeout = new TimeSpan(0, 0, 3, 0);

        FieldValueCache ValuesCache;

        /// <summary>
        /// Unsecured TCP binding with message, buffer and reader-quota limits near 200 MB and 2 GB.
        /// </summary>
        public D2ScheduleIntegrationClient(string host, int port)
            : base(new NetTcpBinding(SecurityMode.None) { OpenTimeout = LongTimeout, SendTimeout = LongTimeout, ReceiveTimeout = LongTimeout,MaxBufferPoolSize=200000000, MaxReceivedMessageSize=200000000,MaxBufferSize=200000000, ReaderQuotas=new System.Xml.XmlDictionaryReaderQuotas()
            {                 
                MaxArrayLength=2000000000,
                MaxBytesPerRead=2000000000,
                MaxDepth=2000000000,
                MaxNameTableCharCount=2000000000,
                MaxStringContentLength=2000000000
            } }, new EndpointAddress(String.Format("net.tcp://{0}:{1}/D3Services/IntegrationService", host, port)))
        {
            // The key part comes from the endpoint URI, so clients aimed at the same host and port
            // share cached values.
            ValuesCache = new FieldValueCache(Endpoint.ListenUri.ToString()+", ");
        }

        #region IIntegrationService        
        public List<byte[]> GetD2Schedule(int d2_schedule_id, DateTime from, DateTime to)
        {
            return Channel.GetD2Schedule(d2_schedule_id, from, to);
        }
        
        public byte[] GetVariants(int d2_schedule_id, string pos_id, DateTime time, int max_result, List<FieldOperation> filter)
        {
            return Channel.GetVariants(d2_schedule_id, pos_id, time, max_result, filter);
        }

        public void UpdateSchItem(int d2_schedule_id, string pos_id, string id_number, int partition)
        {
            Channel.UpdateSchItem(d2_schedule_id, pos_id, id_number, partition);
        }

        public string AddSchItem(int d2_schedule_id, string pos_id, bool before_or_after, string id_number, int partition)
        {
            return Channel.AddSchItem(d2_schedule_id, pos_id, before_or_after, id_number, partition);
        }

        public void DelSchItem(int d2_schedule_id, string pos_id)
        {
            Channel.DelSchItem(d2_schedule_id, pos_id);
        }

        public List<int> GetIntegratedSchedules()
        {
            return Channel.GetIntegratedSchedules();
        }

        public List<FieldDescription> GetAvailableFields(int d2_schedule_id, FieldPurposes purpose)
        {
            var fields = Channel.GetAvailableFields(d2_schedule_id, purpose);

            //делегаты доступа к значениям доступных заполнителей рекламы в variant item, проинициализированные на этом клиенте
            // в контексте (d2_schedule_id, field).
            //
            if (fields != null && purpose == FieldPurposes.VariantItem)
            {
                foreach (var field in fields)
                {
                    if (field.Options.HasFlag(FieldOptions.DatasourceConstrained))
                    {
                        // Each iteration gets a fresh foreach variable, so every delegate keeps
                        // its own field; the argument o is ignored.
                        field.ValuesEnumerator = delegate (object o)
                        {
                            return this.GetAvailableValues(d2_schedule_id, field);
                        };
                        // Evicts only this schedule and field pair, so the next ValuesEnumerator
                        // call asks the service again.
                        field.ValueCacheReseter = delegate
                        {
                            ValuesCache.ResetValue(d2_schedule_id, field.UID);
                        };
                    }
                }
            }

            // A null result comes back unchanged; fields for other purposes get no delegates.
            return fields;
        }

        public List<object> GetAvailableValues(int d2_schedule_id, FieldDescription field)
        {
            // Every caller gets the same cached list instance, so changing it changes what later
            // callers see.
            return ValuesCache.GetValues(d2_schedule_id, field, RealGetAvailableValues);
        }
        #endregion

        List<object> RealGetAvailableValues(int d2_schedule_id, FieldDescription field)
        {
            // Always goes to the service; only GetOrAdd decides when this runs.
            return Channel.GetAvailableValues(d2_schedule_id, field);
        }

        public void ResetValuesCache(int d2_schedule_id, string field_uid)
        {
            // Same eviction as a field's ValueCacheReseter, for callers that hold only the field
            // UID.
            ValuesCache.ResetValue(d2_schedule_id, field_uid);
        }
    }
}
