/*
 * Deletes files under configured folders once they pass an age limit, then trims what is left to a
 * size cap by deleting the files with the oldest creation times, and can also remove empty
 * subfolders. GetActionsFor exposes DoCleaner as one action whose settings are a
 * FolderCleanerArgs, built by CreateArgs and stored through SaveTo and LoadFrom. DoCleaner first
 * scans every folder with AddFilesRecursive, then hands each file list to CleanFiles, which asks
 * IsDeleteFile about each file and applies the size cap to the files it kept. Subfolders collected
 * during the scan are checked last for emptiness, and all steps write to the shared inLog, flushed
 * when DoCleaner ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;

using Solrovan;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Sys;

using D3API.Common;
using D3API.Common.Plugin;
using D3API.Common.ValueContainer;
using D3API.Common.Action;

using Solrovan.Plugins.ScheduledTasks.Properties;
using NetHelpers.Localized;
using System.ComponentModel;
using System.Windows.Forms;

namespace Solrovan.Plugins.ScheduledTasks
{
  /// <summary>
  /// Solrovan FolderCleaner plugin
  /// </summary>
  [Extender("ScheduledTasks")]
  [LocalizedDisplayName("ComponentTitle", typeof(Resources))]
  [LocalizedDescription("txt_ActionDesctiption", typeof(Resources))]
  [LocalizedCategory("txt_Task_automation", typeof(Resources))]
  [LocalizedHelpURI("HelpUri", typeof(Resources))]
  [ResourceImageAttribute("disk_clean", typeof(Resources))]
  public class FolderCleaner : BasePlugin, IActionExtender
  {
    #region variables

    /// <summary>
    /// Registration log event ID
    /// </summary>
    private string LogEventID = "FolderCleaner";

    /// <summary>
    /// Event ID for per-file and per-folder messages, kept apart from the summary and error
    /// messages logged under LogEventID.
    /// </summary>
    private string LogEventID_Detail = "FolderCleaner.Detail";

    private InLog inLog = new InLog( 10000 );

    #endregion

    #region Base event overrides
    /// <summary>
    /// Actions after component is created (initialized)
    /// </summary>
    protected override void OnCreate()
    {
      base.OnCreate();

      // Registers both event IDs so that entries appended under them in DoCleaner can be logged.
      DebugLog.Register( LogEventID, Resources.txt_LogEventName, true );
      DebugLog.Register( LogEventID_Detail, Resources.txt_LogEventNameDetail, true );
    }

    #endregion

    #region ActionExtender Members
    /// <summary>
    /// Offers the same single action whatever object is passed, wrapping DoCleaner as the work and
    /// CreateArgs as the source of default settings.
    /// </summary>
    public IEnumerable<IAction> GetActionsFor( object any_object )
    {
      return new List<IAction>() 
      {
        new DelegateAction(
          null, 
          DoCleaner, 
          CreateArgs, 
          "FolderCleaner.DoCleaner", 
          Resources.txt_ActionTitle, 
          Resources.txt_ActionDesctiption ) };
    }

    private ICloneable CreateArgs( IAction act )
    {
      return new FolderCleanerArgs();
    }

    /// <summary>
    /// Runs in three phases: scan all folders, delete by age and size, then remove empty subfolders
    /// if DeleteEmptyFolders is set. Progress runs from 0 to the folder count while scanning and is
    /// then reset to run from 0 to the file count.
    /// </summary>
    private void DoCleaner( IAction act, object obj, object param, IProgressCallback cb )
    {
      ProgressCallbackProxy pp = new ProgressCallbackProxy( cb );
      pp.Cancellable = new CancellableImpl();

      FolderCleanerArgs args = (FolderCleanerArgs)param;
      // Filled only when CalcSizeType is 1, giving each folder its own list and so its own size
      // cap.
      Dictionary<FolderParams, List<FileInfo>> filesOfFolders = new Dictionary<FolderParams, List<FileInfo>>();
      List<FileInfo> all_files = new List<FileInfo>();
      // Collects subfolders after their children, so that in the last phase a child is checked
      // before its parent and a parent emptied by that deletion can go in the same run.
      List<DirectoryInfo> cleansubfolders = new List<DirectoryInfo>();

      pp.From = 0.0;
      pp.To = args.Folders.Count;

      try
      {
        foreach( FolderParams fp in args.Folders )
        {
          try
          {
            if( pp.IsCancelled() )
              return;

            string folder = fp.Path;
            // A relative path is taken from the application base directory, not the working
            // directory.
            if( !Path.IsPathRooted( folder ) )
              folder = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, folder );

            folder = Path.GetFullPath( folder );
 

            // With CalcSizeType 0 every folder adds to the one shared list and the size cap
            // applies to their total. With 1 each folder gets a fresh list; with any other value
            // the list is kept nowhere, so those files are never cleaned.
            List<FileInfo> files	= (args.CalcSizeType == 0)? all_files: new List<FileInfo>();

            pp.Title = String.Format( Properties.Resources.txt_Scan, folder );

            AddFilesRecursive(
              true,
              args.CleanOnlySubfolders,
              new DirectoryInfo( folder ), 
              !String.IsNullOrEmpty( args.FilesMask )? args.FilesMask: "*.*",
              ref files,
              ref cleansubfolders,
              pp );

            if( args.CalcSizeType == 1 )
              filesOfFolders.Add( fp, files );

            // Skipped when the scan of this folder throws, since the catch below only logs.
            pp.Position ++;
          }
          catch( Exception ex )
          { inLog.Append( LogEventID, "DoCleaner", ex.ToString(), EVT_LOG_TYPE.ERROR ); }
        }

        long deletedVolume = 0;
        int deletedCount = 0;
        int seq_count = 0;

        pp.Title = Properties.Resources.txt_Clean_files;
        pp.Position = pp.From = 0.0;
        // Sums both sources, because only one of them holds files for a given CalcSizeType.
        pp.To = (double)all_files.Count + filesOfFolders.Sum<KeyValuePair<FolderParams, List<FileInfo>>>( x => x.Value.Count );  

        foreach( FolderParams f in filesOfFolders.Keys )
        {
          CleanFiles( args, f, filesOfFolders[f], ref deletedVolume, ref deletedCount, ref seq_count, pp );

          // CleanFiles returns early on cancel but cannot stop the loop, so the flag is checked
          // again here.
          if( pp.IsCancelled() )
            return;
        }

        // Handles the shared list from CalcSizeType 0; in mode 1 the list is empty and nothing
        // happens.
        CleanFiles( args, null, all_files, ref deletedVolume, ref deletedCount, ref seq_count, pp );  


        if( deletedCount > 0 )
          inLog.Append( LogEventID, "DoCleaner", String.Format( "Deleted {0} files of {1:N0} KBytes.",  deletedCount, deletedVolume / 1024 ), EVT_LOG_TYPE.INFO );
       
        if( !args.DeleteEmptyFolders )
          return;

        int delCount = 0;
        foreach( DirectoryInfo di in cleansubfolders )
        {
          if( pp.IsCancelled() )
            return;

          // Empty folders must pass the same age limit as files, using the same date kind.
          DateTime dtblocal = args.ByDateType == 0? di.LastWriteTime: di.CreationTime;

          if( (DateTime.Now - dtblocal).TotalDays < Convert.ToDouble( args.LimitByDays ) )
            continue;

          try
          {
            // Deletes only folders with no files and no subfolders, so a folder holding kept files
            // survives.
            if( di.GetDirectories().Count() == 0 && di.GetFiles().Count() == 0 )
            {
              try
              {
                di.Delete();
                delCount ++;

                inLog.Append( LogEventID_Detail, "DoCleaner_Detail", String.Format( "Empty sub folder {0} deleted.", di.FullName ), EVT_LOG_TYPE.INFO );
              }
              catch( Exception ex )
              {
                inLog.Append( LogEventID, "DoCleaner", String.Format( "Sub folder {0} delete failed.", di.FullName ), EVT_LOG_TYPE.INFO );
                inLog.Append( LogEventID, "DoCleaner", ex.ToString(), EVT_LOG_TYPE.INFO );
                continue;
              }
            }
          }
          catch( Exception ex )
          {
            inLog.Append( LogEventID, "DoCleaner", String.Format( "Failed to query sub folder {0} contents.", di.FullName ), EVT_LOG_TYPE.INFO );
            inLog.Append( LogEventID, "DoCleaner", ex.ToString(), EVT_LOG_TYPE.INFO );
          }
        }

        if( delCount > 0 )
          inLog.Append( LogEventID, "DoCleaner", String.Format( "Deleted {0} empty sub folders.", delCount ), EVT_LOG_TYPE.INFO );

      }
      finally
      {
        // Runs on every exit, including the cancel returns, so entries appended during the run are
        // flushed.
        inLog.Flush();
      }
    }

    /// <summary>
    /// Recurses into children before reading this folder's own files. Children are always called
    /// with isRoot false, so CleanOnlySubfolders skips only the files directly in the starting
    /// folder. If listing a folder throws, the catch drops that folder's files and keeps it out of
    /// the folder list, while its parent goes on with the rest.
    /// </summary>
    private void AddFilesRecursive( bool isRoot, bool CleanOnlySubfolders, DirectoryInfo diFolder, string filemasks, ref List<FileInfo> files, ref List<DirectoryInfo> folders, ProgressCallbackProxy progress )
    {
      try
      {
        foreach( DirectoryInfo diChild in diFolder.GetDirectories() )
          AddFilesRecursive( false, false, diChild, filemasks, ref files, ref folders, progress );

        if( isRoot && CleanOnlySubfolders)
          return;

        // Commas and semicolons both separate masks, so "*.log, *.tmp" gives two trimmed masks. A
        // file matched by two masks is added twice.
        filemasks = filemasks.Replace( ',', ';' );

        foreach( string mask in filemasks.Split( new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries ) )
        {
          progress.Text = diFolder.FullName + "  " + mask;
          files.AddRange( diFolder.GetFiles(mask.Trim()) );
        }

        // The starting folder is never added, so it is never removed as empty.
        if( !isRoot )
          folders.Add( diFolder );
      }
      catch( IOException ex )
      {
        // IOException logs only its message at INFO level; other errors log the full text as
        // ERROR.
        inLog.Append( LogEventID, "DoCleaner", ex.Message, EVT_LOG_TYPE.INFO );
      }
      catch( Exception ex )
      {
        inLog.Append( LogEventID, "DoCleaner", ex.ToString(), EVT_LOG_TYPE.ERROR );
      }
    } 

    /// <summary>
    /// First deletes files older than LimitByDays through IsDeleteFile, which queues the rest by
    /// creation time and sums their sizes. If LimitByMemory is set, it then deletes the files with
    /// the oldest creation times until the kept total fits. seq_count is shared across calls so
    /// progress keeps rising over all lists.
    /// </summary>
    private void CleanFiles(FolderCleanerArgs args, FolderParams fld, List<FileInfo> files, ref long deletedVolume, ref int deletedCount, ref int seq_count, ProgressCallbackProxy progress )
    {
      long summ_folder_size = 0;
      SortedList<DateTime, Queue<FileInfo>> filesBySize = new SortedList<DateTime, Queue<FileInfo>>(files.Count);
      long localDeletedVolume = 0;
      int localDeletedCount = 0;

      foreach( FileInfo f in files )
      {
        DateTime dtblocal = args.ByDateType == 0? f.LastWriteTime: f.CreationTime;

        IsDeleteFile( args, fld, dtblocal, f, ref filesBySize, ref summ_folder_size, ref localDeletedVolume, ref localDeletedCount );

        seq_count ++;
        // Progress and cancellation are checked once per 100 files, when seq_count reaches 99,
        // 199, 299 and so on.
        if( seq_count % 100 == 99 )
        {
          if( progress.IsCancelled() )
            return;

          progress.Position = seq_count;
          progress.Text     = f.FullName;
        }
      }

      deletedVolume += localDeletedVolume;
      deletedCount += localDeletedCount;

      long LimitByMemory =  args.LimitByMemory;

      if( LimitByMemory == 0 )
        return;

      // LimitByMemory is in megabytes: 500 becomes 524,288,000 bytes.
      LimitByMemory *= 1024 * 1024;

      // i always stays 0, because the decrement below undoes the loop's increment, and the loop
      // ends when the total fits or no queued files remain. Example: cap 1 MB (1,048,576 bytes)
      // and kept files of 600 KB, 600 KB and 600 KB, oldest first, totalling 1,843,200 bytes:
      // deleting the first leaves 1,228,800, still over; deleting the second leaves 614,400 and
      // the loop stops.
      for( int i = 0; i < filesBySize.Count; i++ )
      {
        if( summ_folder_size <= LimitByMemory )
          break;

        DateTime dat = filesBySize.Keys[i];
        Queue<FileInfo> filesCreatedAtDate = filesBySize[dat];
        // Keys are creation times in ascending order, so index 0 is the oldest creation time
        // and the loop takes files from oldest to newest. Files sharing one creation time come out
        // in the order they were queued.
        FileInfo ffff = filesCreatedAtDate.Dequeue();
        if( filesCreatedAtDate.Count == 0 )
          filesBySize.Remove( dat );
        // The file has already been taken from its queue, so if the delete below fails the next
        // pass tries the next oldest file, and its size stays in the total.
        i --;

        try
        {
          // The size is read before deleting, while the file still exists.
          long size = ffff.Length;
          this.DeleteFile( ffff );

          inLog.Append( LogEventID_Detail, "DoCleaner_Detail", 
            String.Format( "File {0} size {1:N0} KBytes is deleted for exceeding the maximum amount of memory {2} > {3}.", 
              ffff.FullName,
              size/1024,
              summ_folder_size,
              LimitByMemory ), EVT_LOG_TYPE.INFO );

          summ_folder_size  -= size;
          deletedVolume     += size;
          deletedCount      ++;
        }
        catch( Exception ex )
        {
          inLog.Append( LogEventID, "DoCleaner", String.Format( "File {0} delete failed.", ffff.FullName ), EVT_LOG_TYPE.INFO );
          inLog.Append( LogEventID, "DoCleaner", ex.ToString(), EVT_LOG_TYPE.INFO );
        }

        // Pauses 10 ms after each delete attempt.
        System.Threading.Thread.Sleep( 10 ); // for waiting delete
      }
    }

    /// <summary>
    /// Delete item test
    /// </summary>
    /// <param name="args">Folder cleaner settings</param>
    /// <param name="fld">Current folder</param>
    /// <param name="dtbtocheck">DateTime for check</param>
    /// <param name="file">Checked file</param>
    /// <param name="filesBySize">Collection of item for delete when size limited.</param>
    /// <param name="summ_folder_size">Summar size of collection items</param>
    /// <returns>True when item is deleted</returns>
    private bool IsDeleteFile( FolderCleanerArgs args, FolderParams fld, DateTime dtbtocheck, FileInfo file, ref SortedList<DateTime, Queue<FileInfo>> filesBySize, ref long summ_folder_size, ref long deletedVolume, ref int deletedCount )
    {
      bool deleted = false;

      long newDelVol = 0;

      try
      {
        double days = (DateTime.Now - dtbtocheck).TotalDays;
        // Example: with LimitByDays 30, a file dated 30.5 days ago is deleted and one dated 29.9
        // days ago is kept. With LimitByDays 0 every file with a past date is deleted.
        if( days >= Convert.ToDouble( args.LimitByDays ) )
        {
          try
          {
            newDelVol = file.Length;
            this.DeleteFile( file );
          }
          catch( Exception ex )
          {
            inLog.Append( LogEventID, "DoCleaner", string.Format( "File {0} delete failed.", file.FullName), EVT_LOG_TYPE.INFO );
            // Rethrowing leaves deleted false, so the finally block queues the file for the size
            // pass instead of counting it as deleted.
            throw ex; // need to be deleted on a newxt iteration
          }

          inLog.Append( LogEventID_Detail, "DoCleaner_Detail", 
            String.Format( "File {0} size {1:N0} KBytes is deleted. Total days {2:N3} >= {3:N3}.", 
              file.FullName,
              newDelVol/1024,
              days,
              Convert.ToDouble( args.LimitByDays ) ), EVT_LOG_TYPE.INFO );

          deleted = true;
        }
      }
      catch( Exception ex )
      {
        inLog.Append( LogEventID, "DoCleaner", ex.ToString(), EVT_LOG_TYPE.ERROR );
      }
      finally
      {
        // Kept files are queued by CreationTime even when ByDateType chose LastWriteTime, so the
        // size pass always deletes oldest-created files first.
        if( !deleted )
        {
          summ_folder_size += file.Length;

          Queue<FileInfo> filesAtDate = null;
          if( filesBySize.ContainsKey( file.CreationTime ) )
            filesAtDate = filesBySize[file.CreationTime];
          else
          {
            filesAtDate = new Queue<FileInfo>();
            filesBySize.Add( file.CreationTime, filesAtDate );
          }

          filesAtDate.Enqueue( file );
        }
        else
        {
          // Counted only after a delete that succeeded.
          deletedVolume += newDelVol;
          deletedCount  ++;
        }
      }

      // Pauses 10 ms for every file checked, deleted or not, so 10,000 files add about 100
      // seconds.
      System.Threading.Thread.Sleep( 10 ); // for waiting delete

      return deleted;
    }

    private void DeleteFile( FileInfo file )
    {
      // FileInfo.Delete throws on a read-only file, so the attribute is cleared first.
      if( file.IsReadOnly )
        file.IsReadOnly = false;

      file.Delete();
    }

    #endregion


    /// <summary>
    /// Links the settings to the FolderCleanerEditor control for editing.
    /// </summary>
    [Editor(typeof(FolderCleanerEditor), typeof(UserControl))]
    public class FolderCleanerArgs : IVCSerializable, IVCDeserializable, ICloneable, IValidable
    {
      public FolderCleanerArgs()
      {
        Folders               = new List<FolderParams>();
        FilesMask             = "*.*";
        LimitByDays           = 30;
        LimitByMemory         = 0;
        ByDateType            = 0;
        CalcSizeType          = 0;
        DeleteEmptyFolders    = true;
        CleanOnlySubfolders   = false;
      }

      public List<FolderParams> Folders {get; set;}
      public string FilesMask {get; set;}
      public int LimitByDays {get; set;}
      /// <summary>
      /// Size cap in megabytes; 0 turns the size pass off.
      /// </summary>
      public long LimitByMemory {get; set;}
      /// <summary>
      /// 0 takes a file's or folder's last write time for the age check; any other value takes its
      /// creation time.
      /// </summary>
      public int ByDateType {get; set;}
      public int CalcSizeType {get; set;}
      public bool DeleteEmptyFolders {get; set;}
      public bool CleanOnlySubfolders { get; set; }

      public string FoldersToCleanExtender {get; set;}

      #region IVCSerializable Members

      public void SaveTo( IValueContainer dst, ISerializeOptions options )
      {
        dst.SetValue( "FoldersToCleanExtender", FoldersToCleanExtender == null? string.Empty: FoldersToCleanExtender );

        // Folders are stored as a count plus keys Folder0, Folder1 and so on, each holding the
        // folder's Path.
        dst.SetValue( "FoldersCount",  Folders.Count );
        for( int i = 0; i < Folders.Count; i ++ )
        {
          FolderParams fp = Folders[i] as FolderParams;
          dst.SetValue( "Folder" + i, fp.ToString() );
        }

        dst.SetValue( "FilesMask"             , FilesMask );
        dst.SetValue( "LimitByDays"           , LimitByDays );
        dst.SetValue( "LimitByMemory"         , LimitByMemory );
        dst.SetValue( "ByDateType"            , ByDateType );
        dst.SetValue( "CalcSizeType"          , CalcSizeType );
        dst.SetValue( "DeleteEmptyFolders"    , DeleteEmptyFolders );
        dst.SetValue( "CleanOnlySubfolders"   , CleanOnlySubfolders );
      }

      public void LoadFrom( IValueContainer src )
      {
        FoldersToCleanExtender = VCLoader.Load( src, "FoldersToCleanExtender", string.Empty );

        int cnt = VCLoader.Load( src, "FoldersCount", 0 );
       
        // Loaded folders are appended, so entries already in the list are kept.
        if( Folders == null )
            Folders = new List<FolderParams>( cnt );
        
        for( int i = 0; i < cnt; i ++ )
        {
          string s = VCLoader.Load( src, "Folder" + i, (string)null );
          // Empty or missing entries are skipped, so fewer folders may load than FoldersCount
          // says.
          if( !String.IsNullOrEmpty( s ) )
            Folders.Add( FolderParams.Parse( s ) );
        }
        
        
        // Defaults match the constructor, so missing keys give the same settings as a new
        // instance.
        FilesMask       = VCLoader.Load( src, "FilesMask", "*.*" );

        LimitByDays     = VCLoader.Load( src, "LimitByDays", 30 );
        LimitByMemory   = VCLoader.Load( src, "LimitByMemory", 0 );
        ByDateType      = VCLoader.Load( src, "ByDateType", 0 );
        CalcSizeType    = VCLoader.Load( src, "CalcSizeType", 0 );
        DeleteEmptyFolders   = VCLoader.Load( src, "DeleteEmptyFolders", true );
        CleanOnlySubfolders   = VCLoader.Load( src, "CleanOnlySubfolders", false);
      }
      #endregion

      #region ICloneable Members
      public object Clone()
      {
        FolderCleanerArgs args = new FolderCleanerArgs()
        {
          FilesMask = FilesMask,
          LimitByDays = LimitByDays,
          LimitByMemory = LimitByMemory,
          ByDateType = ByDateType,
          CalcSizeType = CalcSizeType,
          DeleteEmptyFolders = DeleteEmptyFolders,
          CleanOnlySubfolders = CleanOnlySubfolders,
          FoldersToCleanExtender = FoldersToCleanExtender
        };

        // Each FolderParams is copied too, so editing the clone's folders leaves this instance
        // unchanged.
        foreach(FolderParams fp in Folders )
          args.Folders.Add( (FolderParams)fp.Clone() );
        return args;
      }
      #endregion

      #region IValidable Members

      /// <summary>
      /// Accepts every setting and returns no message.
      /// </summary>
      public bool Validate( out string message )
      {
        message = null;
        return true;
      }

      #endregion
    }

    /// <summary>
    /// Collect params for one folder cleannig
    /// </summary>
    public class FolderParams : ICloneable
    {
      public FolderParams()
      {}

      public FolderParams( FolderParams folderParams )
      {
        Path = folderParams.Path;
      }

      public string Path { get; set; }

      /// <summary>
      /// Two instances are equal when their Path strings give the same hash code; this is what
      /// makes them match as keys in DoCleaner's dictionary.
      /// </summary>
      public override bool Equals(object obj)
      {
        return this.GetHashCode() == obj.GetHashCode();
      }

      public override int GetHashCode()
      {
        return Path.GetHashCode();
      }

      public override string ToString()
      {
        return Path;
      }

      /// <summary>
      /// Returns null for a null or empty string, which LoadFrom avoids by checking first.
      /// </summary>
      public static FolderParams Parse( string value )
      {
        if(String.IsNullOrEmpty( value ))
          return null;
        return new FolderParams()
        {
          Path = value
        };
      }

      #region ICloneable Members
      public object Clone()
      {
        return new FolderParams( this );
      }
      #endregion
    }
  }
}
