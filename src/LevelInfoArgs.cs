/// <summary>
/// Holds raw level bytes and a proceed flag; Clear resets both.
/// </summary>
public class LevelInfoArgs {

    public bool proceed;
    public byte[] data;

    public void Clear() {
        proceed = false;
        data = null;
    }
}
