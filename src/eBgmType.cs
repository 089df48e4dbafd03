/// <summary>
/// Two modes with implicit values, Stack as 0 and Repalce as 1.
/// </summary>
public enum eBgmType
{
    Stack,
    Repalce
}
