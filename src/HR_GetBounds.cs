/*
 * Returns the world-space center of the combined bounds of all renderers under a transform,
 * skipping trail and particle renderers.
 */
using UnityEngine;

public class HR_GetBounds : MonoBehaviour {
    
	public static Vector3 GetBoundsCenter(Transform obj){
        
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        Bounds bounds = new Bounds();
		bool found = false;
		foreach (Renderer renderer in renderers) {
			if (renderer is TrailRenderer || renderer is ParticleSystemRenderer) {
				continue;
			}
			if (!found) {
				found = true;
				bounds = renderer.bounds;
			} else {
				bounds.Encapsulate (renderer.bounds);
			}
		}
		// If no renderer qualifies, this is the default Bounds center, the zero vector.
		return bounds.center;

	}
    
}
