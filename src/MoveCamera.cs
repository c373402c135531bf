/*
 * Pans the camera along x by dragging, with throw inertia and elastic edges. TouchStart and
 * TouchEnd bracket a drag. While dragging, FixedUpdate turns the pointer's x movement into a world
 * delta. After release, the delta decays and anything past X_Limites is pulled back.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
	public Transform CameraTransform;
	public Vector2 X_Limites;
	public float convertToWorld;
	public float maxDelta;
	
	private bool Move = false;
	private float OldPoint;
	private float newDelta;
	private float oldDelta;
	private float SavedDelta;

	public void TouchStart()
	{
		OldPoint = Input.mousePosition.x;
		oldDelta = 0;
		Move = true;
	}

	public void TouchEnd()
	{
		SavedDelta = newDelta; 
		// The throw starts at twice the last drag delta, and SavedDelta keeps that delta as the
		// reference for the stop threshold.
		oldDelta = newDelta*2;
		Move = false;
	}

	public void FixedUpdate()
	{
		if (Move) {
			newDelta = Input.mousePosition.x - OldPoint;
			newDelta = newDelta * convertToWorld;
			// Caps each step at ±maxDelta world units, so a fast flick cannot jump the camera.
			if(newDelta>maxDelta){newDelta = maxDelta;}
			if(newDelta < -maxDelta){newDelta = -maxDelta;}
			oldDelta = newDelta;
			OldPoint = Input.mousePosition.x;
		} else {
			// Inertia shrinks by 7% each fixed step until it falls below 1% of the released delta,
			// then stops.
			if(oldDelta>0)
			{
				if(oldDelta > SavedDelta*0.01f)
				{
					oldDelta = oldDelta * 0.93f;
				}
				else { oldDelta = 0; }
			}else
			if(oldDelta < SavedDelta*0.01f)
			{
				oldDelta = oldDelta * 0.93f;
			}
			else { oldDelta = 0; }
			CameraTransform.position = CameraTransform.position + new Vector3(-oldDelta, 0 , 0);
		}
		if (!Move) {
			if (CameraTransform.position.x < X_Limites.x) {
				float offset = X_Limites.x - CameraTransform.position.x;
				// When released past the left limit, the camera moves back by 20% of the overshoot
				// each step. For example, 5 units past moves it 1 unit.
				CameraTransform.position = new Vector3(CameraTransform.position.x + offset * 0.2f,CameraTransform.position.y , CameraTransform.position.z);
			}
			if (CameraTransform.position.x > X_Limites.y) {
				float offset = CameraTransform.position.x - X_Limites.y;
				CameraTransform.position = new Vector3(CameraTransform.position.x - offset * 0.2f,CameraTransform.position.y , CameraTransform.position.z);
			}
		}
		else {
			if(CameraTransform.position.x < X_Limites.x)
			{
				// While dragging past a limit, movement shrinks linearly. At 4 units past, 60% of
				// the delta applies, and at 10 units past it reaches zero.
				newDelta *= (10f - (X_Limites.x - CameraTransform.position.x )) / 10f;
			}
			if(CameraTransform.position.x > X_Limites.y)
			{
				newDelta *= (10f - (CameraTransform.position.x - X_Limites.y )) / 10f;
			}
			CameraTransform.position = CameraTransform.position + new Vector3(-newDelta, 0 , 0);
		}

	}
}
