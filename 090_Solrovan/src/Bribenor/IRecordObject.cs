/*
 * Describes a record: string key-value data, its timestamp, and a flag named StartNewFile.
 */
using System;
using System.Collections.Generic;

namespace Bribenor
{
    internal interface IRecordObject
    {
        Dictionary<string, string> Data { get; }
        DateTime RecordTime { get; }
        bool StartNewFile { get; }
    }
}
