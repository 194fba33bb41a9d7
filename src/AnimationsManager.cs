using UnityEngine;

// Moves an augmentation between the target (3D) and the screen (2D) when the target is found or lost.
public class AnimationsManager : MonoBehaviour {
	
	public void PlayAnimationTo3D(GameObject target) {
		target.animation.Play("To3D");
	}
	
	public void PlayAnimationTo2D(GameObject target) {
		target.animation.Play("To2D");
	}
}
