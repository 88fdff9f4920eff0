/// <summary>
/// 音声の種類
/// </summary>
public enum MyAudioType
{
	Bgm,
	SE,
}
