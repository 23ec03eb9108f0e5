/// <summary>
/// One pose cue: the expected input pose ID and its timer value.
/// </summary>
[System.Serializable]
internal class Poses {
	
	public int poseID;
	
	public float timePose;
	
	public Poses() {
	}
}
