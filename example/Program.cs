/// <summary>
/// The host that plays the Unity player's part; it builds no scene yet.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
