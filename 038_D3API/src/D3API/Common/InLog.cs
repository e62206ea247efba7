using System;
using System.Collections.Generic;
using Solrovan.Sys;

namespace D3API.Common {
    /// <summary>
    /// Keeps log entries in memory and writes them to DebugLog in arrival order, when the buffer
    /// fills or on Flush.
    /// </summary>
    public class InLog {
        public struct Item {
            public String ID;
            public String SubID;
            public String Data;
            public EVT_LOG_TYPE EventLogType;
        }

        private int _MaxBufferSize;
        private Queue<Item> _Buffer;

        public InLog (int max_buffer_size) {
            if (max_buffer_size <= 0) {
                throw new Exception ("Buffer size must be greater 0");
            }
            _MaxBufferSize = max_buffer_size;
            // Capacity is preset to the flush threshold so the queue does not need to grow in
            // normal use.
            _Buffer = new Queue<Item>(_MaxBufferSize);
        }

        /// <summary>
        /// Добавляет событие в буфер.
        /// При переполлнении буфера вызывает сброс в журнал событий.
        /// </summary>
        /// <param name="id">
        /// ID</param>
        /// <param name="sub_id">
        /// SubId</param>
        /// <param name="data">
        /// Данные</param>
        /// <param name="event_log_type">
        /// Тип события</param>
        public void Append(String id, String sub_id, String data, EVT_LOG_TYPE event_log_type) {
            lock (_Buffer) {
                _Buffer.Enqueue(new Item() { ID = id, SubID = sub_id, Data = data, EventLogType = event_log_type });
            }
            // Flush runs once the count reaches max_buffer_size, so with 1 every entry is written
            // at once. Anything still buffered is written only by an explicit Flush.
            if (_Buffer.Count >= _MaxBufferSize) {
                Flush();
            }
        }

        /// <summary>
        /// Очищает буфер с записью информации в журнал событий
        /// </summary>
        public void Flush() {
            // This lock is the same one Append takes, so Append calls from other threads wait
            // while the buffer drains.
            lock (_Buffer) {
                while (_Buffer.Count > 0) {
                    Item elem = _Buffer.Dequeue();
                    DebugLog.DoDbgLog(elem.ID, elem.SubID, elem.Data, elem.EventLogType);
                }
            }
        }
    }
}
