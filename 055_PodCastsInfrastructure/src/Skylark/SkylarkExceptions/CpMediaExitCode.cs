using Solrovan.Helpers;
using PodCasts.Infrastructure.Properties;

namespace PodCasts.Infrastructure.Skylark.SkylarkExceptions
{
    /// <summary>
    /// Cpmedia exit codes
    /// </summary>
    public enum CpMediaExitCode
    {
        /// <summary>
        /// No error
        /// </summary>
        [LocalizedDescription(nameof(Resources.NOERROR), typeof(Resources))]
        NOERROR = 0,

        /// <summary>
        /// Unknown cpmedia error
        /// </summary>
        [LocalizedDescription(nameof(Resources.UNKNOWN), typeof(Resources))]
        UNKNOWN = -1,

        /// <summary>
        /// Unknown mime type
        /// </summary>
        [LocalizedDescription(nameof(Resources.UNK_MIME_TYPE), typeof(Resources))]
        UNK_MIME_TYPE = -2,

        /// <summary>
        /// Unknown argument to cpmedia
        /// </summary>
        [LocalizedDescription(nameof(Resources.UNK_ARGUMENT), typeof(Resources))]
        UNK_ARGUMENT = -3,

        /// <summary>
        /// Source media contains no video
        /// </summary>
        [LocalizedDescription(nameof(Resources.SRC_NOVIDEO), typeof(Resources))]
        SRC_NOVIDEO = -4,

        /// <summary>
        /// Error to get writer
        /// </summary>
        [LocalizedDescription(nameof(Resources.WRITER), typeof(Resources))]
        WRITER = -5,

        /// <summary>
        /// Error to get reader
        /// </summary>
        [LocalizedDescription(nameof(Resources.READ), typeof(Resources))]
        READ = -6,

        /// <summary>
        /// Can't write file
        /// </summary>
        [LocalizedDescription(nameof(Resources.WRITE), typeof(Resources))]
        WRITE = -7,

        /// <summary>
        /// File already exists
        /// </summary>
        [LocalizedDescription(nameof(Resources.EXISTS), typeof(Resources))]
        EXISTS = -8,

        /// <summary>
        /// Source contains no audio stream
        /// </summary>
        [LocalizedDescription(nameof(Resources.SRC_NOAUDIO), typeof(Resources))]
        SRC_NOAUDIO = -9,

        /// <summary>
        /// Media formats incompatible
        /// </summary>
        [LocalizedDescription(nameof(Resources.IMCOMP_FMT), typeof(Resources))]
        IMCOMP_FMT = -10,

        /// <summary>
        /// Source media file has no timecode stamp
        /// </summary>
        [LocalizedDescription(nameof(Resources.SRC_STAMP), typeof(Resources))]
        SRC_STAMP = -11,

        /// <summary>
        /// Operation was cancelled
        /// </summary>
        [LocalizedDescription(nameof(Resources.CANCELLED), typeof(Resources))]
        CANCELLED = -12,

        /// <summary>
        /// This is demo edition
        /// </summary>
        [LocalizedDescription(nameof(Resources.DEMO), typeof(Resources))]
        DEMO = -13,
        
        /// <summary>
        /// Storage is owerflow
        /// </summary>
        [LocalizedDescription(nameof(Resources.SRC_STORAGE), typeof(Resources))]
        SRC_STORAGE = -14,
        
        /// <summary>
        /// Failed to delete original media instance
        /// </summary>
        [LocalizedDescription(nameof(Resources.SRC_DELETE), typeof(Resources))]
        SRC_DELETE = -15,
        
        /// <summary>
        /// Failed to start writing
        /// </summary>
        [LocalizedDescription(nameof(Resources.START_WRITE), typeof(Resources))]
        START_WRITE = -16,
        
        /// <summary>
        /// Client Failed to timecode storage
        /// </summary>
        [LocalizedDescription(nameof(Resources.DST_STAMP_CLNT), typeof(Resources))]
        DST_STAMP_CLNT = -17,
        
        /// <summary>
        /// Resolver Failed to timecode storage
        /// </summary>
        [LocalizedDescription(nameof(Resources.DST_STAMP_RSLV), typeof(Resources))]
        DST_STAMP_RSLV = -18,
        
        /// <summary>
        /// Source media format is not supported
        /// </summary>
        [LocalizedDescription(nameof(Resources.SRC_NOT_SUPP), typeof(Resources))]
        SRC_NOT_SUPP = -19,
        
        /// <summary>
        /// Can't find stream by name
        /// </summary>
        [LocalizedDescription(nameof(Resources.SRC_RESOLVE), typeof(Resources))]
        SRC_RESOLVE = -20,
        
        /// <summary>
        /// Not Online
        /// </summary>
        [LocalizedDescription(nameof(Resources.OFFLINE), typeof(Resources))]
        OFFLINE = -21,
        
        /// <summary>
        /// Failed to open stream
        /// </summary>
        [LocalizedDescription(nameof(Resources.OPEN), typeof(Resources))]
        OPEN = -22,
        
        /// <summary>
        /// Access denied
        /// </summary>
        [LocalizedDescription(nameof(Resources.ACCESS_DENIED), typeof(Resources))]
        ACCESS_DENIED = -23,
        
        /// <summary>
        /// Metadata update
        /// </summary>
        [LocalizedDescription(nameof(Resources.METADATA_UPDATE), typeof(Resources))]
        METADATA_UPDATE = -24,
        
        /// <summary>
        /// Scan cancelled
        /// </summary>
        [LocalizedDescription(nameof(Resources.SCAN_CANCELLED), typeof(Resources))]
        SCAN_CANCELLED = -25,
        
        /// <summary>
        /// Failed to get broadcast profile                
        /// </summary>
        [LocalizedDescription(nameof(Resources.NO_BRV_PROFILE), typeof(Resources))]
        NO_BRV_PROFILE = -26,
        
        /// <summary>
        /// Failed to get archive profile
        /// </summary>
        [LocalizedDescription(nameof(Resources.NO_ARC_PROFILE), typeof(Resources))]
        NO_ARC_PROFILE = -27,
        
        /// <summary>
        /// Failed to marry new off-line media to on-line resource
        /// </summary>
        [LocalizedDescription(nameof(Resources.CANT_ONLINE), typeof(Resources))]
        CANT_ONLINE = -28

    }
}
