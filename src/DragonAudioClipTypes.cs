
/// <summary>
/// Identifiers for four audio clips: attack, click, damage and destroy.
/// </summary>
public enum DragonAudioClipTypes {
    DragonClipID_Attack,
    DragonClipID_Click,
    DragonClipID_Damage,
    DragonClipID_Destroy,
}
