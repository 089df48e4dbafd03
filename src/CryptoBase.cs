/// <summary>
/// Common byte-array cipher contract, letting callers obtain any implementation through
/// CryptoFactory.
/// </summary>
public abstract class CryptoBase {
    public abstract byte[] Encrypt(byte[] dataBytes);
    public abstract byte[] Decrypt(byte[] dataBytes);
}
