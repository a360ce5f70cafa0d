using UnityEngine;

/// <summary>
/// One recorded tap of a run: when it came, where the runner stood, and the world letter of the
/// map it was on. Written by Recorder as "time,x_y,world".
/// </summary>
public class OperaRecord
{
	public float time;
	public Vector3 position;
	public string world;
}
