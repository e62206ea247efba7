using System.IO;
using Solrovan.Sys;

namespace Solrovan.FileIO
{
    /// <summary>
    /// File error carrying a numeric code, shown in hex in the message, and the file it concerns.
    /// </summary>
    public class DigiFileException : DigiException
    {
        public uint   ErrorCode;
        public string FileObject = "";

        /// <summary>
        /// For code 0x1F and file "a.wav" the message reads "Error:1F, file:a.wav, " followed by
        /// the description.
        /// </summary>
        public DigiFileException(uint code, string file, string description)
          : base("Error:" + code.ToString("X") + ", file:" + file + ", " + description)
        {
            ErrorCode = code;
            FileObject = file;
        }

        public DigiFileException(uint code, string file)
          : base("Error:" + code.ToString("X") + ", file:" + file)
        {
            ErrorCode = code;
            FileObject = file;
        }

        /// <summary>
        /// FileObject stays "" here because only the code is known.
        /// </summary>
        public DigiFileException(uint code)
          : base("Error:" + code.ToString("X"))
        {
            ErrorCode = code;
        }
        }

    /// <summary>
    /// Directory entry fields; the three times and the size are held as 64-bit integers.
    /// </summary>
    public class FindData
    {
       public FileAttributes dwFileAttributes;
       public long  ftCreationTime;
       public long  ftLastAccessTime;
       public long  ftLastWriteTime;
       public long  FileSize;
       public string FileName;
       public string AlternateFileName;
       public FindData() {}
    }

    /// <summary>
    /// Connection settings for a file system reached over TCP.
    /// </summary>
    public class TcpFsCreateData
    {
        public string RootPath;   //  A network path or local folder "d:\RealMedia".
        public string IP;         //  ALS IP:
        public int    PortNo;     //  ALS port for network file system.
        public uint   Timeout;    //  Transport read/write timeout.
        public string UserId;     // Computer Name: PC Name.
        public string Password;   // User password for a member of group "Users".
        public TcpFsCreateData() {}
    }

}
