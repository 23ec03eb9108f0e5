/// <summary>
/// One animation cue: an animationSet index and the timer value that triggers it.
/// </summary>
[System.Serializable]
internal class Animations {
	
	public int animationID;
	
	public float animationTime;
	
	public Animations() {
	}
}
