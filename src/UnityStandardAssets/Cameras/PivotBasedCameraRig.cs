using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    // This script is designed to be placed on the root object of a camera rig,
    // comprising 3 gameobjects, each parented to the next:
    
    // 	Camera Rig
    // 		Pivot
    // 			Camera
    
    public abstract class PivotBasedCameraRig : AbstractTargetFollower
    {
        // This script serves as the base class for scripts which act as
        // cameras, and which rotate around a target.
        
        protected Transform m_Cam;                  // the transform of the camera
        protected Transform m_Pivot;                // the point at which the camera pivots around
        protected Vector3 m_LastTargetPosition;     // the last position of the target

        protected PivotBasedCameraRig() {}



        /// <summary>
        /// Expects the Rig, Pivot, Camera hierarchy. The first child camera's parent becomes the
        /// pivot, and with no child camera this throws.
        /// </summary>
        protected virtual void Awake()
        {
            m_Cam = GetComponentInChildren<Camera>().transform;
            m_Pivot = m_Cam.parent;
        }
    }
}
