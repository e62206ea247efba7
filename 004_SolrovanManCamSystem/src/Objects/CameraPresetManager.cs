/*
 * Keeps an in-memory, thread-safe list of device presets matched by Id, and a database-backed
 * subclass that mirrors every change into the CAMERA_PRESETS table for one camera. The base class
 * only edits the list. The generic subclass overrides update, remove and clear so they also write
 * rows through DbAccessor, and LoadPresets rebuilds the list from that camera's rows. Presets are
 * matched by Id in memory, but rows are addressed by InternalId (the table's id column), which
 * RowToPreset and the insert path fill in. T is created with Activator.CreateInstance and cast to
 * IDevicePreset, so it needs a parameterless constructor and must implement that interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using D3API.Common.Generic;
using Solrovan.ManCamSystem.Objects.Driver;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects
{
  public abstract class IPresetManager
  {
    /// <summary>
    /// Backing list used by every operation. Presets returns a new List on each call, but the
    /// preset objects in it are the same instances held here.
    /// </summary>
    protected ThreadSafeList<IDevicePreset> _presets= new ThreadSafeList<IDevicePreset>(); 

    /// <summary>
    /// Defaults to Int32.MaxValue and is only reported through MaxAvailablePresets.
    /// </summary>
    protected int maxPresetCount = Int32.MaxValue;

    public IPresetManager()
    {
    }
    

    public virtual Int32 MaxAvailablePresets
    {
      get { return maxPresetCount; }
    }

    public virtual List<IDevicePreset> Presets
    {
      get { return _presets.Collections().ToList(); }
    }

    /// <summary>
    /// Replaces by Id: every entry with the same Id is removed, then the preset is appended.
    /// Duplicates collapse to one, which ends up last in the list.
    /// </summary>
    public virtual void UpdatePreset(IDevicePreset preset)
    {
      RemovePreset(preset);
      _presets.Add(preset);
    }
    
      
    /// <summary>
    /// Returns how many entries were removed, 0 when none matched. The database subclass uses this
    /// count to decide whether to delete a row.
    /// </summary>
    public virtual Int32 RemovePreset(IDevicePreset preset)
    {
      return _presets.RemoveAll(x => x.Id == preset.Id);
    }

    public virtual bool Contains(IDevicePreset preset)
    {
      return _presets.Exists(item => item.Id == preset.Id);
    }

    public virtual void ClearAll()
    {
      _presets.Clear();
    }
  }

  [DataContract(Namespace = "solrovan.ru/camera_device_preset_manager")]
  public class CameraPresetManager <T>: IPresetManager, IDisposable
  {
    private String _cameraId;
    private DbAccessor _dbAccessor;


    /// <summary>
    /// The camera id scopes LoadPresets and is stamped onto every preset built from a row.
    /// </summary>
    public CameraPresetManager(String camera_id)
    {
      _cameraId = camera_id;
      _dbAccessor = new DbAccessor(MdbEngine.GetDbConnectionString(DB_STR_TYPE.DT_CAMERA_CONTROL));
    }
    
    #region Converting

    /// <summary>
    /// Builds a T, restores its settings from the preset_node XML, then sets InternalId from the
    /// row's id, the owning camera and the schedule. The schedule_id unboxing cast throws if the
    /// column holds DBNull or a non-int value.
    /// </summary>
    private IDevicePreset RowToPreset(System.Data.DataRow row)
    {
      IDevicePreset preset = (IDevicePreset)Activator.CreateInstance(typeof(T));
      preset.FromXml((String) row["preset_node"]);
      preset.InternalId = row["id"].ToString();
      preset.CameraId   = _cameraId;
      preset.ScheduleId = (int) row["schedule_id"];
      return preset;
    }

    public Dictionary<string, object> PresetToParams(IDevicePreset preset)
    {
      return new Dictionary<string, object>
      {
        { "schedule_id", preset.ScheduleId },
        { "camera_id", preset.CameraId },
        { "preset_node", preset.ToXml() }
      };
    }

    #endregion
    
    /// <summary>
    /// Clears first so a reload replaces the list instead of appending to it. The camera id is
    /// bound as a parameter.
    /// </summary>
    public void LoadPresets()
    {
      _presets.Clear();
      List<IDevicePreset> list = _dbAccessor.GetAllRows(RowToPreset, "select *from CAMERA_PRESETS where camera_id=@camera_id",
        new Dictionary<string, object> { { "@camera_id", _cameraId } });
      _presets.AddRange(list);
    }

    /// <summary>
    /// If a preset with the same Id exists, the new values are merged into that stored instance and
    /// the merged one is written, so existing references stay valid. Otherwise a row is inserted. A
    /// result of 0 or less (DbAccessor returns 0 on failure) leaves the preset out of the list.
    /// After InternalId is set, the row is rewritten so preset_node is regenerated from the preset
    /// as it now stands.
    /// </summary>
    public override void UpdatePreset(IDevicePreset preset)
    {
      //   update
      IDevicePreset target = _presets.FirstOrDefault(x => x.Id == preset.Id);
      if (target != null)
      {
        target.UpdateBy(preset);
        _dbAccessor.ExecuteUpdateQuery("CAMERA_PRESETS", String.Format("id={0}",target.InternalId), PresetToParams(target));
        return;
      }
      //  insert
      int deviceId = _dbAccessor.ExecuteInsertQuery("CAMERA_PRESETS", PresetToParams(preset));
      if (deviceId <= 0) return;
      
      preset.InternalId = deviceId.ToString();
      _dbAccessor.ExecuteUpdateQuery("CAMERA_PRESETS", String.Format("id={0}",preset.InternalId), PresetToParams(preset));
      
      _presets.Add(preset);
    }

    /// <summary>
    /// Deletes a row only when at least one list entry matched. The delete uses the InternalId of
    /// the preset passed in.
    /// </summary>
    public override Int32 RemovePreset(IDevicePreset preset)
    {
      Int32 result = base.RemovePreset(preset);
      if (result > 0)
      {
        _dbAccessor.ExecuteDeleteQuery("CAMERA_PRESETS", "id = " + preset.InternalId);
      }
      return result;
    }

    /// <summary>
    /// Deletes all listed rows in one statement, then empties the list. For example, InternalIds
    /// "4" and "9" give the filter "id in (4,9)".
    /// </summary>
    public override void ClearAll()
    {
      String[] ids = _presets.Select(x => x.InternalId).ToArray();
      _dbAccessor.ExecuteDeleteQuery("CAMERA_PRESETS", String.Format("id in ({0})", String.Join(",", ids)));
      base.ClearAll();
    }
    
	/// <summary>
	/// Releases the accessor's shared connection.
	/// </summary>
	public void Dispose()
	{
	  _dbAccessor.Dispose();
	}
  }
}
