/// <summary>
/// The Poison Tutorial's typewriter, whose TypeText Tele stops.
/// </summary>
public class UIMessagePoison : UIText {
}
