/*
 * Holds which camera is in use and in which mode, with a copy constructor for duplicating that
 * state.
 */
namespace Solrovan.ManCamSystem.Objects
{
	public class UsingCamera
	{
		public bool AutomaticMode = true;
		public bool RemoteMode 	= true;
		public string ActiveCameraId = string.Empty;
		public string AutoCameraId	= string.Empty;
		public string RealCameraId 		= string.Empty;
		public bool AutoCameraCtrl 		= true;
	
		private string activeSceneId = string.Empty;
	
		public UsingCamera() {}

		/// <summary>
		/// Copies every field except AutoCameraCtrl, which keeps its default of true.
		/// </summary>
		public UsingCamera(UsingCamera usingCamera)
		{
			AutomaticMode = usingCamera.AutomaticMode;
			RemoteMode = usingCamera.RemoteMode;
			ActiveCameraId = usingCamera.ActiveCameraId;
			AutoCameraId = usingCamera.AutoCameraId;
			RealCameraId = usingCamera.RealCameraId;
			ActiveSceneId = usingCamera.ActiveSceneId;
		}

		public string ActiveSceneId 
		{ 
			get { return activeSceneId; }
			set { activeSceneId = value; }
		}
		
		public bool IsEmpty 
		{ 
			// An id of "-1" counts as no camera, the same as an empty id.
			get	{ return string.IsNullOrEmpty(ActiveCameraId) || ActiveCameraId == "-1";	}
		}
	}
}
