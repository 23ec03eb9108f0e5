/// <summary>
/// Genre and tempo of one song, as listed in Resources/MusicInfo.
/// </summary>
[System.Serializable]
public class MusicInfo
{
	public string genre;

	public int bpm;
}
