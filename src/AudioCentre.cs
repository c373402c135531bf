/*
 * Maps a numeric sound index to an audio clip, choosing between a normal and an echo variant by
 * the mode field. Indices 1 and 2 draw a random clip from an array, and indices 3 to 10 return a
 * single assigned clip.
 */
using UnityEngine;

public class AudioCentre : MonoBehaviour
{
	public AudioClip[] CrashPyramides_normal;
	public AudioClip[] CrashPyramides_echo;
	
	public AudioClip[] Explosion_normal;
	public AudioClip[] Explosion_echo;
	
	public AudioClip LosePyramide_normal;
	public AudioClip LosePyramide_echo;
	
	public AudioClip CameraCollision_normal;
	public AudioClip CameraCollision_echo;
	
	public AudioClip TimeIsUp_normal;
	public AudioClip TimeIsUp_echo;
	
	public AudioClip Slab_normal;
	public AudioClip Slab_echo;
	
	public AudioClip CameraCollisionEnd_normal;
	public AudioClip CameraCollisionEnd_echo;
	
	public AudioClip LessTime_normal;
	public AudioClip LessTime_echo;
	
	public AudioClip SlabCube_normal;
	public AudioClip SlabCube_echo;
	
	public AudioClip Pod_normal;
	public AudioClip Pod_echo;
	
	/// <summary>
	/// Holds one of the Mode values; any other value makes ReturnAudioClip return null for every
	/// index.
	/// </summary>
	[HideInInspector] public int mode;

	/// <summary>
	/// The values of mode: Standart gives normal clips, Echo gives echo clips.
	/// </summary>
	public static class Mode
	{
		public const int Standart = 0;
		public const int Echo = 1;
	}

	/// <summary>
	/// Returns null when index is outside 1 to 10; each index block is tested on its own, and at
	/// most one of them can match.
	/// </summary>
	public AudioClip ReturnAudioClip(int index)
	{
		AudioClip sourceclip = null; 
		if(index == 1)
		{
			if (mode == 0)
			{
				// Random.Range with integers excludes its upper bound, so a three-clip array
				// yields index 0, 1 or 2; the array needs at least one clip or the lookup throws.
				sourceclip = CrashPyramides_normal[UnityEngine.Random.Range(0, CrashPyramides_normal.Length)];
			}
			if (mode == 1)
			{
				sourceclip = CrashPyramides_echo[UnityEngine.Random.Range(0, CrashPyramides_echo.Length)];
			}
		}
		if(index == 2)
		{
			if (mode == 0)
			{
				sourceclip = Explosion_normal[UnityEngine.Random.Range(0, Explosion_normal.Length)];
			}
			if (mode == 1)
			{
				sourceclip = Explosion_echo[UnityEngine.Random.Range(0, Explosion_echo.Length)];
			}
		}
		
		// From here on each index maps to one clip pair with no random choice, and an unassigned
		// clip comes back as null.
		if(index == 3)
		{
			if (mode == 0)
			{
				sourceclip = LosePyramide_normal;
			}
			if (mode == 1)
			{
				sourceclip = LosePyramide_echo;
			}
		}
		if(index == 4)
		{
			if (mode == 0)
			{
				sourceclip = CameraCollision_normal;
			}
			if (mode == 1)
			{
				sourceclip = CameraCollision_echo;
			}
		}
		if(index == 5)
		{
			if (mode == 0)
			{
				sourceclip = TimeIsUp_normal;
			}
			if (mode == 1)
			{
				sourceclip = TimeIsUp_echo;
			}
		}
		if(index == 6)
		{
			if (mode == 0)
			{
				sourceclip = Slab_normal;
			}
			if (mode == 1)
			{
				sourceclip = Slab_echo;
			}
		}
		if(index == 7)
		{
			if (mode == 0)
			{
				sourceclip = CameraCollisionEnd_normal;
			}
			if (mode == 1)
			{
				sourceclip = CameraCollisionEnd_echo;
			}
		}
		if(index == 8)
		{
			if (mode == 0)
			{
				sourceclip = LessTime_normal;
			}
			if (mode == 1)
			{
				sourceclip = LessTime_echo;
			}
		}
		if(index == 9)
		{
			if (mode == 0)
			{
				sourceclip = SlabCube_normal;
			}
			if (mode == 1)
			{
				sourceclip = SlabCube_echo;
			}
		}
		if(index == 10)
		{
			if (mode == 0)
			{
				sourceclip =Pod_normal;
			}
			if (mode == 1)
			{
				sourceclip = Pod_echo;
			}
		}
		
		return sourceclip;
	}
}
